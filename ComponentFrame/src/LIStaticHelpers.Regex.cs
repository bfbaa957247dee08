using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LogistikInterface
{
	/// <summary>
	/// The regex group helpers of the plug-ins: a rule's named groups that matched a text become a
	/// dictionary (group name, value), dictionaries are merged, and templates with &lt;group&gt;
	/// placeholders are filled from them.
	/// </summary>
	public static partial class LIStaticHelpers
	{
		/// <summary>
		/// A numbered family of groups, e.g. x1..x5: prefix_text "x", minValue 1, maxValue 5. The
		/// search ends after stopCheckingAfterThisAmountOfNoMatches numbers in a row without a
		/// matching group.
		/// </summary>
		public struct RegexGroupMultipleValue
		{
			public int minValue;
			public int maxValue;
			public string prefix_text;
			public int stopCheckingAfterThisAmountOfNoMatches;
		}

		/// <summary>
		/// Matches the rule against the data and returns the values of the named groups asked for:
		/// the mandatory ones (an ArgumentException if one did not match), the optional and the
		/// numbered ones that matched. Null when the rule does not match at all.
		/// </summary>
		public static Dictionary<string, string> matchRegexRuleAndSortGroupValuesToDictionary(string regexRule, string data,
			string[] mandatoryGroups, string[] optionalGroups, RegexGroupMultipleValue[] multipleValueGroups)
		{
			Match match = Regex.Match(data, regexRule);
			if (!match.Success)
			{
				return null;
			}
			Dictionary<string, string> groups = new Dictionary<string, string>();
			foreach (string name in mandatoryGroups)
			{
				if (!match.Groups[name].Success)
				{
					throw new ArgumentException("The group " + name + " of " + regexRule + " did not match " + data);
				}
				groups[name] = match.Groups[name].Value;
			}
			foreach (string name in optionalGroups)
			{
				if (match.Groups[name].Success)
				{
					groups[name] = match.Groups[name].Value;
				}
			}
			foreach (RegexGroupMultipleValue multipleValue in multipleValueGroups)
			{
				int noMatches = 0;
				for (int i = multipleValue.minValue; i <= multipleValue.maxValue && noMatches < multipleValue.stopCheckingAfterThisAmountOfNoMatches; i++)
				{
					Group group = match.Groups[multipleValue.prefix_text + i];
					if (group.Success)
					{
						groups[multipleValue.prefix_text + i] = group.Value;
						noMatches = 0;
					}
					else
					{
						noMatches++;
					}
				}
			}
			return groups;
		}

		/// <summary>
		/// A new dictionary with the entries of all given ones; for a key in several, the first
		/// dictionary that holds it wins. Null dictionaries count as empty.
		/// </summary>
		public static Dictionary<TKey, TValue> mergeDictionaries<TKey, TValue>(Dictionary<TKey, TValue> first, params Dictionary<TKey, TValue>[] others)
		{
			Dictionary<TKey, TValue> merged = first == null ? new Dictionary<TKey, TValue>() : new Dictionary<TKey, TValue>(first);
			foreach (Dictionary<TKey, TValue> other in others)
			{
				if (other == null)
				{
					continue;
				}
				foreach (KeyValuePair<TKey, TValue> entry in other)
				{
					if (!merged.ContainsKey(entry.Key))
					{
						merged.Add(entry.Key, entry.Value);
					}
				}
			}
			return merged;
		}

		public static string replaceGroupNamesToDictionaryValues(string template, Dictionary<string, string> values)
		{
			return replaceGroupNamesToDictionaryValues(template, values, new RegexGroupMultipleValue[0]);
		}

		/// <summary>
		/// Replaces each &lt;name&gt; in the template by the value of that name. A name of a numbered
		/// family (e.g. x3 of x1..x5) that has no value becomes empty; any other name without a value
		/// throws an ArgumentException.
		/// </summary>
		public static string replaceGroupNamesToDictionaryValues(string template, Dictionary<string, string> values, RegexGroupMultipleValue[] multipleValueGroups)
		{
			return Regex.Replace(template, "<(\\w+)>", delegate(Match placeholder)
			{
				string name = placeholder.Groups[1].Value;
				string value;
				if (values != null && values.TryGetValue(name, out value))
				{
					return value;
				}
				foreach (RegexGroupMultipleValue multipleValue in multipleValueGroups)
				{
					int number;
					if (multipleValue.prefix_text != null && name.StartsWith(multipleValue.prefix_text) &&
						int.TryParse(name.Substring(multipleValue.prefix_text.Length), out number) &&
						number >= multipleValue.minValue && number <= multipleValue.maxValue)
					{
						return string.Empty;
					}
				}
				throw new ArgumentException("The group " + name + " of " + template + " has no value");
			});
		}
	}
}
