/*
 * Keeps a list of blacklist rules, stores it as an XML file, and decides whether a message is
 * blacklisted by matching it against those rules. Blacklist holds the rules in a private list
 * addressed by index and mirrors them into a public array only around XML serialization, so save
 * must run before serializing and load after deserializing. BlacklistManager owns the file name
 * and one Blacklist, loads and saves it, and walks the rules in order until one matches a
 * message's sender, recipients, command and data. Rule data is kept as a tree of typed XML
 * elements, which the static helpers build from TreeNode Tag values and turn back into objects for
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MessageBlacklist;

namespace MessageBlacklist
{
	[XmlRoot("Blacklist")]
	public class Blacklist
	{
		/// <summary>
		/// XmlSerializer writes only public fields, so this array is the on-disk form of the rules;
		/// save fills it and load reads it, and outside those calls it is not kept in step with the
		/// list.
		/// </summary>
		[XmlArray("BlacklistEntrys")]
		[XmlArrayItem("BlacklistItem", typeof(BlacklistItem))]
		public BlacklistItem[] blacklistItemsArray;

		/// <summary>
		/// Working set of rules; an item's id is its index here, so deleting a rule shifts the ids
		/// of all later rules down by one.
		/// </summary>
		List<BlacklistItem> blacklistItems;

		public Blacklist()
		{
			blacklistItems = new List<BlacklistItem>(30);
		}
		public void save()
		{
			// Rebuilds the array from the list so the serializer writes the current rules in list
			// order.
			blacklistItemsArray = new BlacklistItem[blacklistItems.Count];
			blacklistItems.CopyTo(blacklistItemsArray);
		}
		public void load()
		{
			// Clears first so that a repeated load replaces the rules rather than appending to
			// them; blacklistItemsArray must be non-null here.
			blacklistItems.Clear();
			foreach (BlacklistItem blacklistItem in blacklistItemsArray)
			{
				blacklistItems.Add(blacklistItem);
			}
		}
		public void finishLoadSave()
		{
			blacklistItemsArray = null;
		}

		/* saves an item to the list and returns its id */
		public int addBlacklistItem(BlacklistItem item)
		{
			// The new id is the last index, e.g. 2 when the list held two rules before the call.
			blacklistItems.Add(item);
			return blacklistItems.Count - 1;
		}
		public int addBlacklistItem()
		{
			// Empty sender and recipient with both ignore flags set, no commands, and null but
			// ignored data make a rule that checkIfIsBlacklisted matches for every message until
			// it is edited.
			blacklistItems.Add(new BlacklistItem("", "", true, "", true, new string[0], new string[0],
				null, true));
			return blacklistItems.Count - 1;
		}
		public int copyBlacklistItem(int id)
		{
			BlacklistItem item = getBlacklistItem(id);
			// The copy shares the original's command arrays and data node instead of duplicating
			// them, so changing an element of one of these arrays changes both rules.
			blacklistItems.Add(new BlacklistItem(item.name, item.sender, item.senderIgnore,
				item.receipt, item.receiptIgnore, item.commandList, item.addCmds, item.data,
				item.dataIgnore));
			return blacklistItems.Count - 1;
		}
		public void delBlacklistItem(int id)
		{
			// Ids above id each drop by one afterwards; an out-of-range id throws
			// ArgumentOutOfRangeException.
			blacklistItems.RemoveAt(id);
		}
		public void replaceBlacklistItem(int id, BlacklistItem item)
		{
			blacklistItems[id] = item;
		}
		public BlacklistItem getBlacklistItem(int id)
		{
			return blacklistItems[id];
		}
		public void swapBlacklistItems(int id_1, int id_2)
		{
			// Swapping changes which rule checkIfIsBlacklisted tests first, since rules are tested
			// in list order.
			BlacklistItem item = getBlacklistItem(id_1);
			blacklistItems[id_1] = blacklistItems[id_2];
			blacklistItems[id_2] = item;
		}
		public int getBlacklistCount()
		{
			return blacklistItems.Count;
		}
		public List<BlacklistItem> getList()
		{
			// Returns the live list, so changes made by the caller affect the rules directly.
			return blacklistItems;
		}
	}

	/// <summary>
	/// One rule: each ...Ignore flag turns its criterion off; the flags are written as XML
	/// attributes and the values as child elements.
	/// </summary>
	public class BlacklistItem
	{
		[XmlElement("Name")]
		public string name;
		[XmlElement("Sender")]
		public string sender;
		[XmlAttribute("SenderIgnore", DataType = "boolean")]
		public bool senderIgnore;
		[XmlElement("Receipt")]
		public string receipt;
		[XmlAttribute("ReceiptIgnore", DataType = "boolean")]
		public bool receiptIgnore;
		[XmlArray("CommandList")]
		[XmlArrayItem("Command")]
		public string[] commandList;
		[XmlArray("AddCmds")]
		[XmlArrayItem("Command")]
		public string[] addCmds;
		/// <summary>
		/// Typed XML tree as built by recursiveGetDataXml; compared with the message data only when
		/// dataIgnore is false.
		/// </summary>
		[XmlElement("Data")]
		public XmlNode data;
		[XmlAttribute("DataIgnore", DataType = "boolean")]
		public bool dataIgnore;

		/// <summary>
		/// XmlSerializer needs a parameterless constructor to create items while reading.
		/// </summary>
		public BlacklistItem() { }

		public BlacklistItem(string name, string sender, bool senderIgnore, string receipt, bool receiptIgnore, string[] commandList, string[] addCmds, XmlNode data, bool dataIgnore)
		{
			this.name = name;
			this.sender = sender;
			this.senderIgnore = senderIgnore;
			this.receipt = receipt;
			this.receiptIgnore = receiptIgnore;
			this.commandList = commandList;
			this.addCmds = addCmds;
			this.data = data;
			this.dataIgnore = dataIgnore;
		}
	}

	public class BlacklistManager
	{
		private string xmlFileName;

		/// <summary>
		/// Null until loadBlacklist runs; saveBlacklist and checkIfIsBlacklisted both need it to be
		/// set.
		/// </summary>
		public Blacklist blacklist;

		public BlacklistManager()
		{
			// A relative name, so the file is resolved against the process's current directory.
			xmlFileName = "BlacklistFileManager.blf";
		}
		public BlacklistManager(string fileName)
		{
			xmlFileName = fileName;
		}
		public bool loadBlacklist()
		{
			try
			{
				FileStream file = File.Open(xmlFileName, FileMode.Open, FileAccess.Read);
				XmlSerializer serializer = new XmlSerializer(typeof(Blacklist));
				blacklist = (Blacklist)serializer.Deserialize(file);
				file.Close();
				// Copies the deserialized array into the working list; without this the list stays
				// empty, because the serializer fills only the public array.
				blacklist.load();
			}
			catch (FileNotFoundException)
			{
				// A missing file is not an error: the manager starts with an empty blacklist and
				// reports success.
				blacklist = new Blacklist();
				return true;
			}
			catch (Exception ex)
			{
				// Any other failure is shown to the user and reported as false.
				LogistikInterface.LIStaticHelpers.showPlainMsgBox("An IO-Error occured: " +
					ex.ToString());
				return false;
			}
			return true;
		}
		public bool saveBlacklist()
		{
			try
			{
				// Must run before Serialize, which writes the public array and not the private
				// list.
				blacklist.save();
				// FileMode.Create replaces the content of any existing file.
				FileStream file = File.Open(xmlFileName, FileMode.Create, FileAccess.Write);
				XmlSerializer serializer = new XmlSerializer(typeof(Blacklist));
				serializer.Serialize(file, blacklist);
				file.Close();
				blacklist.finishLoadSave();
			}
			catch (Exception ex)
			{
				LogistikInterface.LIStaticHelpers.showPlainMsgBox("An IO-Error occured: " +
					ex.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Tests rules in list order and returns true at the first rule whose every non-ignored
		/// criterion matches; a failing criterion moves on to the next rule via continue.
		/// </summary>
		public bool checkIfIsBlacklisted(LogistikInterface.LIMessage msg)
		{
			foreach (BlacklistItem listItem in blacklist.getList())
			{
				// The sender matches if it is equal, or if it is the rule's sender followed by '@'
				// and anything, e.g. rule 'unit' matches 'unit' and 'unit@host' but not 'unit2'.
				if (listItem.senderIgnore || msg.sender.Equals(listItem.sender) ||
					msg.sender.StartsWith(listItem.sender + "@"))
				{
					if (!listItem.receiptIgnore)
					{
						// At least one recipient must match in the same way; a message without a
						// recipients list fails this criterion.
						bool meetsRecipients = false;
						if (msg.recipients != null)
						{
							foreach (string recipient in msg.recipients)
							{
								if (recipient.Equals(listItem.receipt) ||
									recipient.StartsWith(listItem.receipt + "@"))
								{
									meetsRecipients = true;
									break;
								}
							}
						}
						if (!meetsRecipients) continue;
					}

					// Joins commandList and addCmds, e.g. {a} and {b,c} give {a,b,c}; when addCmds
					// is empty, commandList is used as it is.
					string[] cmds;
					if (listItem.addCmds.Length == 0)
					{
						cmds = listItem.commandList;
					}
					else
					{
						cmds = new string[listItem.commandList.Length + listItem.addCmds.Length];
						listItem.commandList.CopyTo(cmds, 0);
						listItem.addCmds.CopyTo(cmds, listItem.commandList.Length);
					}
					// An empty combined list means the rule accepts any command.
					if (cmds.Length != 0)
					{
						bool commandIsContained = false;
						foreach (string command in cmds)
						{
							// The entry 'individual_' acts as a prefix that matches any command
							// name starting with it, e.g. 'individual_move'; every other entry
							// needs an exact match.
							if ((command.Equals("individual_") && msg.command.commandName.StartsWith("individual_")) ||
								command.Equals(msg.command.commandName))
							{
								commandIsContained = true;
								break;
							}
						}
						if (!commandIsContained) continue;
					}

					if (!listItem.dataIgnore)
					{
						// When data is to be checked but none is stored, the rule is skipped.
						if (listItem.data == null) continue;
						try
						{
							// The stored node is parsed again into its own document, and its first
							// child is converted to a typed object tree for comparison.
							XmlDocument docTmp = new XmlDocument();
							docTmp.LoadXml(listItem.data.OuterXml);
							object dataObj;
							if (docTmp.FirstChild != null)
								dataObj = recursiveGetDataObjectFromXml(docTmp.FirstChild);
							else continue;
							// Returns normally on a match and throws on a mismatch; the catch
							// below turns every exception, including conversion or regex errors,
							// into skipping this rule.
							checkIfDataMatchesRecursive(dataObj, msg.data);
						}
						catch
						{
							continue;
						}
					}
	
					// Reached only when the sender, recipient, command and data checks have each
					// passed or been ignored.
					return true;
				}
			}
			return false;
		}
		/* goes recursive through the object to find a match
			throws an exception if there is no matching and is catched in the
			checkIfIsBlacklisted-method */
		private void checkIfDataMatchesRecursive(object dataToMatch, object dataInMsg)
		{
			// Both null counts as a match; a null on only one side throws from GetType and so
			// counts as a mismatch.
			if (dataToMatch == null && dataInMsg == null)
			{
				return;
			}
			// Types must be identical, e.g. an int pattern never matches a long value, unless the
			// pattern is a Wildcard, which then accepts any non-null value.
			if (dataToMatch.GetType() != dataInMsg.GetType() && dataToMatch.GetType() != typeof(Wildcard))
			{
				throw new Exception();
			}
			// Arrays of the same type are compared element by element through the object[]
			// overload; value-type arrays are first boxed into object arrays by toObjectArray.
			if (dataToMatch.GetType().IsArray)
			{
				if (dataToMatch.GetType() == typeof(string[]))
				{
					string[] toMatch = (string[])dataToMatch;
					string[] inMsg = (string[])dataInMsg;
					// string[] converts to object[] by array covariance, so no copy is made and
					// the call resolves to the array overload.
					checkIfDataMatchesRecursive(toMatch as object[], inMsg as object[]);
				}
				else if (dataToMatch.GetType() == typeof(int[]))
				{
					int[] toMatch = (int[])dataToMatch;
					int[] inMsg = (int[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(uint[]))
				{
					uint[] toMatch = (uint[])dataToMatch;
					uint[] inMsg = (uint[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(bool[]))
				{
					bool[] toMatch = (bool[])dataToMatch;
					bool[] inMsg = (bool[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(byte[]))
				{
					byte[] toMatch = (byte[])dataToMatch;
					byte[] inMsg = (byte[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(float[]))
				{
					float[] toMatch = (float[])dataToMatch;
					float[] inMsg = (float[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(double[]))
				{
					double[] toMatch = (double[])dataToMatch;
					double[] inMsg = (double[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(long[]))
				{
					long[] toMatch = (long[])dataToMatch;
					long[] inMsg = (long[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(ulong[]))
				{
					ulong[] toMatch = (ulong[])dataToMatch;
					ulong[] inMsg = (ulong[])dataInMsg;
					checkIfDataMatchesRecursive(toObjectArray(toMatch), toObjectArray(inMsg));
				}
				else if (dataToMatch.GetType() == typeof(object[]))
				{
					object[] toMatch = (object[])dataToMatch;
					object[] inMsg = (object[])dataInMsg;
					checkIfDataMatchesRecursive(toMatch, inMsg);
				}
			}
			else
			{
				// A non-array value passes when Equals holds; otherwise a string pattern is tried
				// as a regular expression, and a Wildcard passes.
				if (!dataInMsg.Equals(dataToMatch))
				{
					if (dataToMatch.GetType() == typeof(string))
					{
						// IsMatch searches anywhere in the value unless the pattern is anchored,
						// e.g. 'ab' matches 'xaby'; an invalid pattern throws and so counts as a
						// mismatch.
						Regex regEx = new Regex((string)dataToMatch);
						if (!regEx.IsMatch((string)dataInMsg))
						{
							throw new Exception();
						}
					}
					else if (dataToMatch.GetType() != typeof(Wildcard))
					{
						throw new Exception();
					}
				}
			}
		}
		/// <summary>
		/// Compares only the first dataToMatch.Length elements, so a longer message array still
		/// matches, e.g. pattern {1,2} matches {1,2,3} but not {1}.
		/// </summary>
		private void checkIfDataMatchesRecursive(object[] dataToMatch, object[] dataInMsg)
		{
			if (dataInMsg.Length < dataToMatch.Length)
			{
				throw new Exception();
			}
			for (int i = 0; i < dataToMatch.Length; ++i)
			{
				checkIfDataMatchesRecursive(dataToMatch[i], dataInMsg[i]);
			}
		}
		/// <summary>
		/// Array.Copy boxes each value-type element into the object array, so the element-wise
		/// Equals compares values.
		/// </summary>
		private static object[] toObjectArray(Array array)
		{
			object[] result = new object[array.Length];
			Array.Copy(array, result, array.Length);
			return result;
		}

		/* returns an XML-node which represents all the data in the object: */
		public static XmlNode recursiveGetDataXml(object obj, XmlDocument doc)
		{
			if (obj == null) return null;
			XmlNode el;

			// The collection's nodes are appended directly to the document, which allows only one
			// document element, so a collection with more than one node throws on the second
			// append.
			if (obj.GetType() == typeof(TreeNodeCollection))
			{
				foreach (TreeNode node in (TreeNodeCollection)obj)
				{
					doc.AppendChild(recursiveGetDataXml(node, doc));
				}
				return doc;
			}

			else if (obj.GetType() == typeof(TreeNode))
			{
				// A tree node becomes the element for its Tag, with its child nodes' elements
				// nested inside; array and object_array contents are stored this way.
				el = recursiveGetDataXml(((TreeNode)obj).Tag, doc);
				foreach (TreeNode node in ((TreeNode)obj).Nodes)
				{
					el.AppendChild(recursiveGetDataXml(node, doc));
				}
				return el;
			}

			// for wildcards:
			else if (obj.GetType() == typeof(Wildcard))
			{
				el = doc.CreateElement("wildcard");
				return el;
			}

			else if (obj.GetType() == typeof(string))
			{
				el = doc.CreateElement("string");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(int))
			{
				el = doc.CreateElement("int");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(uint))
			{
				el = doc.CreateElement("uint");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(byte))
			{
				el = doc.CreateElement("byte");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(bool))
			{
				el = doc.CreateElement("bool");
				// Written in lower case; the reader compares without regard to case, so 'True'
				// also reads back as true.
				el.InnerText = ((bool)obj) ? "true" : "false";
				return el;
			}
			else if (obj.GetType() == typeof(float))
			{
				el = doc.CreateElement("float");
				// float and double text uses the current culture's number format, and Convert
				// reads it back with the current culture too.
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(double))
			{
				el = doc.CreateElement("double");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(long))
			{
				el = doc.CreateElement("long");
				el.InnerText = obj.ToString();
				return el;
			}
			else if (obj.GetType() == typeof(ulong))
			{
				el = doc.CreateElement("ulong");
				el.InnerText = obj.ToString();
				return el;
			}

			//these are only the types you can set in the messageblacklist-gui:
			else if (obj.GetType() == typeof(string[]))
			{
				// Array elements carry no values of their own; their content comes only from child
				// tree nodes appended by the TreeNode branch.
				el = doc.CreateElement("string_array");
				return el;
			}
			else if (obj.GetType() == typeof(int[]))
			{
				el = doc.CreateElement("int_array");
				return el;
			}
			else if (obj.GetType() == typeof(uint[]))
			{
				el = doc.CreateElement("uint_array");
				return el;
			}
			else if (obj.GetType() == typeof(bool[]))
			{
				el = doc.CreateElement("bool_array");
				return el;
			}
			else if (obj.GetType() == typeof(byte[]))
			{
				el = doc.CreateElement("byte_array");
				return el;
			}
			else if (obj.GetType() == typeof(float[]))
			{
				el = doc.CreateElement("float_array");
				return el;
			}
			else if (obj.GetType() == typeof(double[]))
			{
				el = doc.CreateElement("double_array");
				return el;
			}
			else if (obj.GetType() == typeof(long[]))
			{
				el = doc.CreateElement("long_array");
				return el;
			}
			else if (obj.GetType() == typeof(ulong[]))
			{
				el = doc.CreateElement("ulong_array");
				return el;
			}
			else if (obj.GetType() == typeof(object[]))
			{
				el = doc.CreateElement("object_array");
				return el;
			}
			// Any other type is stored as its ToString text under unknown_object, which
			// recursiveGetDataObjectFromXml reads back as null.
			el = doc.CreateElement("unknown_object");
			el.InnerText = obj.ToString();
			return el;
		}
		/* returns a data-object, which contains the complete xml-tree of dataEl recursively; */
		public static object recursiveGetDataObjectFromXml(XmlNode dataEl)
		{
			// Dispatches on the element name; any name not listed, including unknown_object,
			// returns null.
			switch (dataEl.Name)
			{
				case "wildcard": return new Wildcard();
				// Any text other than 'true' in some casing reads as false, e.g. '1' gives false.
				case "bool": return (dataEl.InnerText.ToLower().Equals("true"));
				// Non-numeric text throws FormatException and out-of-range text throws
				// OverflowException, e.g. '300' for a byte.
				case "int": return Convert.ToInt32(dataEl.InnerText);
				case "uint": return Convert.ToUInt32(dataEl.InnerText);
				case "byte": return Convert.ToByte(dataEl.InnerText);
				case "float": return Convert.ToSingle(dataEl.InnerText);
				case "double": return Convert.ToDouble(dataEl.InnerText);
				case "string": return dataEl.InnerText;
				case "long": return Convert.ToInt64(dataEl.InnerText);
				case "ulong": return Convert.ToUInt64(dataEl.InnerText);
				case "object_array":
					{
						// Each child node is cast to XmlElement, so a text or comment child throws
						// InvalidCastException.
						object[] array = new object[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							// Elements keep their own types, so nested arrays of any supported
							// kind can appear here.
							array[i] = recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "string_array":
					{
						string[] array = new string[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							// A child that converts to a non-string throws on the cast, while an
							// unknown child element becomes a null entry.
							array[i] = (string)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "byte_array":
					{
						byte[] array = new byte[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (byte)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "int_array":
					{
						int[] array = new int[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							// The unboxing cast needs the exact element type, e.g. an int_array
							// holding a long element throws InvalidCastException.
							array[i] = (int)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "uint_array":
					{
						uint[] array = new uint[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (uint)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "bool_array":
					{
						bool[] array = new bool[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (bool)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "float_array":
					{
						float[] array = new float[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (float)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "double_array":
					{
						double[] array = new double[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (double)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "long_array":
					{
						long[] array = new long[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (long)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				case "ulong_array":
					{
						ulong[] array = new ulong[dataEl.ChildNodes.Count];
						for (int i = 0; i < dataEl.ChildNodes.Count; ++i)
						{
							array[i] = (ulong)recursiveGetDataObjectFromXml((XmlElement)dataEl.ChildNodes[i]);
						}
						return array;
					}
				default: return null;
			}
		}
	}
}
