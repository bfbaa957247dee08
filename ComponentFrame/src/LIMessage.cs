/*
 * Holds one component message and converts it to and from XML. The constructors stamp each message
 * with an id built from static state that all instances and threads share (TerminalId and
 * msgCounter). getXmlVersionOfNode writes the header as attributes and recipient elements, and
 * hands the payload to getDataXml, which recurses through arrays and nested messages.
 * getLIMessageFromXml reverses this through getMessageFromElement and getDataObjectFromXml. Any
 * data element name the writer produces must therefore also be handled by the reader.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Xml;

namespace LogistikInterface
{
	/// <summary>
	/// A message between components. Its id is set when it is created (terminal id in the top
	/// byte, so ids stay unique across instances); clones, and so replies built from a request,
	/// keep it. On the wire it is the XML element LogistikInterface_Message.
	/// </summary>
	public class LIMessage
	{
		public const string EXIT_COMMAND_NAME = "exit";
		public const string FRAME_COMPONENT_NAME = ComponentFrame.FrameComponent.INTERNAL_NAME;

		private const string XML_MESSAGE = "LogistikInterface_Message";
		private const string XML_RECIPIENT = "recipient";
		private const string XML_CC_RECIPIENT = "cc_recipient";
		private const string XML_DATA = "data";
		private const string XML_NULL = "null";

		/// <summary>
		/// Read in each constructor call, so messages created before it is assigned carry 0 in
		/// their top byte.
		/// </summary>
		public static byte TerminalId;
		/// <summary>
		/// Interlocked.Increment gives concurrent constructions distinct counter values.
		/// </summary>
		private static int msgCounter;

		public string sender;
		public string[] recipients;
		public string[] ccRecipients;
		public LIMessageCommand command;
		public LIMessageKind kind;
		public object data;
		public int msgId;

		/// <summary>
		/// ccRecipients stays null here; getMessageFromElement starts from this message and
		/// overwrites every field, including the id drawn for it.
		/// </summary>
		public LIMessage()
			: this(string.Empty, new string[0], new LIMessageCommand(string.Empty, new LIMessageCommandVersion(1, 0)), LIMessageKind.Information, null)
		{
		}

		public LIMessage(string sender, string[] recipients, string commandName, LIMessageCommandVersion commandVersion, LIMessageKind kind, object data)
			: this(sender, recipients, new LIMessageCommand(commandName, commandVersion), kind, data)
		{
		}

		public LIMessage(string sender, string[] recipients, LIMessageCommand command, LIMessageKind kind, object data)
		{
			this.sender = sender;
			this.recipients = recipients;
			this.command = command;
			this.kind = kind;
			this.data = data;
			// The top 8 bits hold the terminal and the low 24 bits the counter: TerminalId 3 with
			// counter 5 gives 0x03000005 = 50331653. The mask makes the low part restart at 0
			// after 16777215 increments, and a TerminalId of 128 or more sets the sign bit, giving
			// a negative id.
			this.msgId = (TerminalId << 24) | (Interlocked.Increment(ref msgCounter) & 0xFFFFFF);
		}

		public static LIMessage getExitMessage()
		{
			// isExitMessage recognizes this message by command name alone, so its version and kind
			// are never checked.
			return new LIMessage(FRAME_COMPONENT_NAME, new string[0], EXIT_COMMAND_NAME, new LIMessageCommandVersion(1, 0), LIMessageKind.Information, null);
		}

		public bool isExitMessage()
		{
			return command != null && EXIT_COMMAND_NAME.Equals(command.commandName);
		}

		/// <summary>
		/// New arrays and a new command, the same id and the same data object.
		/// </summary>
		public LIMessage cloneExceptDataPointer()
		{
			// MemberwiseClone copies sender, kind, msgId and the data reference; the following
			// lines replace only the arrays and command, so changing them on the clone leaves the
			// original untouched.
			LIMessage clone = (LIMessage)MemberwiseClone();
			clone.recipients = recipients == null ? null : (string[])recipients.Clone();
			clone.ccRecipients = ccRecipients == null ? null : (string[])ccRecipients.Clone();
			clone.command = command == null ? null : new LIMessageCommand(command.commandName, command.commandVersion == null ? null :
				new LIMessageCommandVersion(command.commandVersion.mainVersion, command.commandVersion.subVersion));
			return clone;
		}

		public override string ToString()
		{
			// string.Join needs an object[], and an int[] cannot be cast to one, so arrays go
			// through toObjectArray first: int[]{1,2} prints as "1,2". Other data is formatted
			// invariant, so 1.5 prints as "1.5" in any culture.
			return command + " (" + getKindName(kind) + ", id " + msgId + ") from " + sender + " to " +
				(recipients == null ? "" : string.Join(",", recipients)) + ": " + (data is Array ? string.Join(",", (object[])toObjectArray((Array)data)) : Convert.ToString(data, CultureInfo.InvariantCulture));
		}

		private static object[] toObjectArray(Array array)
		{
			object[] result = new object[array.Length];
			// Array.Copy boxes value-type elements into the object array.
			Array.Copy(array, result, array.Length);
			return result;
		}

		#region XML
		public string getXmlVersionOfNode()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(getXmlElement(doc));
			return doc.OuterXml;
		}

		/// <summary>
		/// The data alone, as the single child of the data element in getXmlVersionOfNode.
		/// </summary>
		public string getXmlVersionOfData()
		{
			return getDataXml(data, new XmlDocument()).OuterXml;
		}

		private XmlElement getXmlElement(XmlDocument doc)
		{
			// command and its commandVersion are dereferenced without checks, so both must be set
			// before serializing.
			XmlElement el = doc.CreateElement(XML_MESSAGE);
			el.SetAttribute("command_name", command.commandName);
			el.SetAttribute("command_mainversion", command.commandVersion.mainVersion.ToString(CultureInfo.InvariantCulture));
			el.SetAttribute("command_subversion", command.commandVersion.subVersion.ToString(CultureInfo.InvariantCulture));
			el.SetAttribute("kind", getKindName(kind));
			el.SetAttribute("sender", sender);
			el.SetAttribute("message_id", msgId.ToString(CultureInfo.InvariantCulture));
			// A null list writes no elements, and getNames reads that back as an empty array
			// rather than null.
			appendNames(doc, el, XML_RECIPIENT, recipients);
			appendNames(doc, el, XML_CC_RECIPIENT, ccRecipients);
			XmlElement dataEl = doc.CreateElement(XML_DATA);
			dataEl.AppendChild(getDataXml(data, doc));
			el.AppendChild(dataEl);
			return el;
		}

		private static void appendNames(XmlDocument doc, XmlElement el, string elementName, string[] names)
		{
			if (names == null)
			{
				return;
			}
			foreach (string name in names)
			{
				XmlElement nameEl = doc.CreateElement(elementName);
				nameEl.SetAttribute("name", name);
				el.AppendChild(nameEl);
			}
		}

		public static string getKindName(LIMessageKind kind)
		{
			switch (kind)
			{
				case LIMessageKind.Request: return "Request";
				case LIMessageKind.Reply: return "Reply";
				default: return "Information";
			}
		}

		/// <summary>
		/// Data vocabulary of the message blacklist (string, int, ..., their _array forms and
		/// object_array), plus null and a nested message. Numbers are written invariant.
		/// </summary>
		private static XmlElement getDataXml(object obj, XmlDocument doc)
		{
			if (obj == null)
			{
				return doc.CreateElement(XML_NULL);
			}
			// A nested message is written as a full message element, which getDataObjectFromXml
			// reads back through getMessageFromElement.
			if (obj is LIMessage)
			{
				return ((LIMessage)obj).getXmlElement(doc);
			}
			XmlElement el;
			if (obj is Array)
			{
				// The element type picks the name: int[] becomes int_array, while object[] or an
				// array of an unlisted type becomes object_array, whose children are named by
				// their own runtime types, so object[]{"a", 1} holds a string and an int element.
				string elementName = getDataElementName(obj.GetType().GetElementType());
				if (elementName == null)
				{
					elementName = "object";
				}
				el = doc.CreateElement(elementName + "_array");
				foreach (object item in (Array)obj)
				{
					el.AppendChild(getDataXml(item, doc));
				}
				return el;
			}
			string name = getDataElementName(obj.GetType());
			if (name == null)
			{
				// Unlisted types keep only their ToString text, and reading turns unknown_object
				// back into null.
				el = doc.CreateElement("unknown_object");
				el.InnerText = obj.ToString();
				return el;
			}
			el = doc.CreateElement(name);
			// Convert.ToString would write "True", so bool is written in lowercase; the reader
			// lowercases before comparing and accepts either form.
			el.InnerText = obj is bool ? (((bool)obj) ? "true" : "false") : Convert.ToString(obj, CultureInfo.InvariantCulture);
			return el;
		}

		private static string getDataElementName(Type type)
		{
			if (type == typeof(string)) return "string";
			if (type == typeof(int)) return "int";
			if (type == typeof(uint)) return "uint";
			if (type == typeof(byte)) return "byte";
			if (type == typeof(bool)) return "bool";
			if (type == typeof(float)) return "float";
			if (type == typeof(double)) return "double";
			if (type == typeof(long)) return "long";
			if (type == typeof(ulong)) return "ulong";
			return null;
		}

		private static object getDataObjectFromXml(XmlElement el)
		{
			string text = el.InnerText;
			switch (el.Name)
			{
				case XML_NULL: return null;
				case XML_MESSAGE: return getMessageFromElement(el);
				case "string": return text;
				case "bool": return text.ToLower().Equals("true");
				case "int": return int.Parse(text, CultureInfo.InvariantCulture);
				case "uint": return uint.Parse(text, CultureInfo.InvariantCulture);
				case "byte": return byte.Parse(text, CultureInfo.InvariantCulture);
				case "float": return float.Parse(text, CultureInfo.InvariantCulture);
				case "double": return double.Parse(text, CultureInfo.InvariantCulture);
				case "long": return long.Parse(text, CultureInfo.InvariantCulture);
				case "ulong": return ulong.Parse(text, CultureInfo.InvariantCulture);
			}
			// Any name not matched above that does not end in _array yields null instead of an
			// error.
			if (!el.Name.EndsWith("_array"))
			{
				// unknown_object and unknown names
				return null;
			}
			// An _array name not listed below, such as object_array, produces an object[]. Listed
			// names produce a typed array, so int_array reads back as int[] and SetValue unboxes
			// each int child.
			Type elementType = typeof(object);
			switch (el.Name)
			{
				case "string_array": elementType = typeof(string); break;
				case "int_array": elementType = typeof(int); break;
				case "uint_array": elementType = typeof(uint); break;
				case "byte_array": elementType = typeof(byte); break;
				case "bool_array": elementType = typeof(bool); break;
				case "float_array": elementType = typeof(float); break;
				case "double_array": elementType = typeof(double); break;
				case "long_array": elementType = typeof(long); break;
				case "ulong_array": elementType = typeof(ulong); break;
			}
			// SelectNodes("*") takes only child elements, skipping text and comments, so the array
			// length equals the number of child elements.
			XmlNodeList children = el.SelectNodes("*");
			Array array = Array.CreateInstance(elementType, children.Count);
			for (int i = 0; i < children.Count; i++)
			{
				array.SetValue(getDataObjectFromXml((XmlElement)children[i]), i);
			}
			return array;
		}

		/// <summary>
		/// Null when the text is no valid message.
		/// </summary>
		public static LIMessage getLIMessageFromXml(string xml)
		{
			try
			{
				// Any failure below, including a parse error in a nested message or a data value,
				// ends in the catch and returns null.
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				if (doc.DocumentElement.Name != XML_MESSAGE)
				{
					return null;
				}
				return getMessageFromElement(doc.DocumentElement);
			}
			catch
			{
				return null;
			}
		}

		private static LIMessage getMessageFromElement(XmlElement el)
		{
			LIMessage msg = new LIMessage();
			// GetAttribute returns "" for a missing attribute and int.Parse("") throws, so a
			// message without version attributes is rejected.
			msg.command = new LIMessageCommand(el.GetAttribute("command_name"), new LIMessageCommandVersion(
				int.Parse(el.GetAttribute("command_mainversion"), CultureInfo.InvariantCulture),
				int.Parse(el.GetAttribute("command_subversion"), CultureInfo.InvariantCulture)));
			// Case is ignored and every LIMessageKind alias is accepted, so "info" and
			// "INFORMATION" both give Information.
			msg.kind = (LIMessageKind)Enum.Parse(typeof(LIMessageKind), el.GetAttribute("kind"), true);
			msg.sender = el.GetAttribute("sender");
			// The id from the XML replaces the one the constructor drew, so a received message
			// keeps the sender's id.
			msg.msgId = int.Parse(el.GetAttribute("message_id"), CultureInfo.InvariantCulture);
			msg.recipients = getNames(el, XML_RECIPIENT);
			msg.ccRecipients = getNames(el, XML_CC_RECIPIENT);
			XmlElement dataEl = el[XML_DATA];
			// Only the first child element of data is read; a missing or empty data element gives
			// null data.
			XmlElement valueEl = dataEl == null ? null : (XmlElement)dataEl.SelectSingleNode("*");
			msg.data = valueEl == null ? null : getDataObjectFromXml(valueEl);
			return msg;
		}

		private static string[] getNames(XmlElement el, string elementName)
		{
			// A bare name selects direct children only, so recipients of a nested message in data
			// are not picked up here.
			XmlNodeList nodes = el.SelectNodes(elementName);
			string[] names = new string[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
			{
				names[i] = ((XmlElement)nodes[i]).GetAttribute("name");
			}
			return names;
		}
		#endregion
	}
}
