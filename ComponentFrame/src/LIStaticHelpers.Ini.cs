using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LogistikInterface
{
	/// <summary>
	/// The INI getters of the components (components/&lt;comp&gt;.ini), the regex test and the one-time
	/// timer. A getter returns false after showing its message box when a value is invalid or a
	/// mandatory one is missing; a missing optional key leaves the target untouched.
	/// </summary>
	public static partial class LIStaticHelpers
	{
		// Returned by getIniStringItem for a missing key, so that a missing key and an empty value differ.
		private const string INI_KEY_MISSING = "###missing###";

		/// <summary>
		/// Reads the trimmed value; null when the key is missing (or, unless keepEmpty, empty). A
		/// mandatory key without a value shows the box and returns false.
		/// </summary>
		private static bool readIniValueAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, bool keepEmpty, out string value)
		{
			value = getIniStringItem(getCompnentsIniFileNameFullPath(comp), sec, key, INI_KEY_MISSING).Trim();
			if (value.Equals(INI_KEY_MISSING) || (!keepEmpty && value.Length == 0))
			{
				value = null;
			}
			if (value == null && mandatory)
			{
				showIniValueMessageBox("IniValueMissing", comp, sec, key, string.Empty, string.Empty, string.Empty);
				return false;
			}
			return true;
		}

		private static void showIniValueMessageBox(string textKey, string comp, string sec, string key, string value, string extra1, string extra2)
		{
			string text = LIDisplayLanguage.Instance.getTextFromKey(LIMessage.FRAME_COMPONENT_NAME, textKey)
				.Replace("%1", comp).Replace("%2", getCompnentsIniFileNameFullPath(comp)).Replace("%3", sec)
				.Replace("%4", key).Replace("%5", value).Replace("%6", extra1).Replace("%7", extra2);
			showPlainMsgBox(text, appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}

		/// <summary>trueText and falseText are the two values allowed (case ignored).</summary>
		private static bool getBooleanFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, string trueText, string falseText, ref bool target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, mandatory, false, out value))
			{
				return false;
			}
			if (value == null)
			{
				return true;
			}
			if (value.Equals(trueText, StringComparison.OrdinalIgnoreCase) || value.Equals(falseText, StringComparison.OrdinalIgnoreCase))
			{
				target = value.Equals(trueText, StringComparison.OrdinalIgnoreCase);
				return true;
			}
			showIniValueMessageBox("IniValueNotBoolean", comp, sec, key, value, trueText, falseText);
			return false;
		}

		private static bool getIntFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, int min, int max, ref int target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, mandatory, false, out value))
			{
				return false;
			}
			if (value == null)
			{
				return true;
			}
			int number;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= min && number <= max)
			{
				target = number;
				return true;
			}
			showIniValueMessageBox("IniValueNotInteger", comp, sec, key, value, min.ToString(CultureInfo.InvariantCulture), max.ToString(CultureInfo.InvariantCulture));
			return false;
		}

		public static bool getSingleMandatoryBooleanFromIniAndShowMessageBoxes(string comp, string sec, string key, ref bool target)
		{
			return getBooleanFromIniAndShowMessageBoxes(comp, sec, key, true, "True", "False", ref target);
		}

		public static bool getSingleOptionalBooleanFromIniAndShowMessageBoxes(string comp, string sec, string key, ref bool target)
		{
			return getBooleanFromIniAndShowMessageBoxes(comp, sec, key, false, "True", "False", ref target);
		}

		public static bool getSingleMandatoryIntFromIniAndShowMessageBoxes(string comp, string sec, string key, ref int target)
		{
			return getIntFromIniAndShowMessageBoxes(comp, sec, key, true, int.MinValue, int.MaxValue, ref target);
		}

		/// <summary>The range is inclusive.</summary>
		public static bool getSingleMandatoryIntFromIniAndShowMessageBoxes(string comp, string sec, string key, int min, int max, ref int target)
		{
			return getIntFromIniAndShowMessageBoxes(comp, sec, key, true, min, max, ref target);
		}

		/// <summary>The range is inclusive.</summary>
		public static bool getSingleOptionalIntFromIniAndShowMessageBoxes(string comp, string sec, string key, int min, int max, ref int target)
		{
			return getIntFromIniAndShowMessageBoxes(comp, sec, key, false, min, max, ref target);
		}

		/// <summary>A mandatory name of a component that runningMain knows (local or remote form).</summary>
		public static bool getComponentNameFromIniAndShowMessageBoxes(string comp, string sec, string key, ref string target)
		{
			return getComponentNameFromIniAndShowMessageBoxes(comp, sec, key, true, ref target);
		}

		/// <summary>An empty value of an optional key is taken as it is (no component).</summary>
		public static bool getComponentNameFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, ref string target)
		{
			return getComponentNameFromIniAndShowMessageBoxes(comp, sec, key, mandatory, !mandatory, ref target);
		}

		public static bool getNonEmptyStringFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, ref string target)
		{
			return getStringFromIniAndShowMessageBoxes(comp, sec, key, mandatory, false, ref target);
		}

		/// <summary>An empty value is taken as it is.</summary>
		public static bool getStringFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, ref string target)
		{
			return getStringFromIniAndShowMessageBoxes(comp, sec, key, mandatory, true, ref target);
		}

		private static bool getStringFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, bool keepEmpty, ref string target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, mandatory, keepEmpty, out value))
			{
				return false;
			}
			if (value != null)
			{
				target = value;
			}
			return true;
		}

		/// <summary>A non-empty rule that compiles; allowEmpty (always false where called) would accept an empty one.</summary>
		public static bool getMandatoryRegExRuleFromIniAndShowMessageBoxes(string comp, string sec, string key, bool allowEmpty, ref string target)
		{
			return getRegExRuleFromIniAndShowMessageBoxes(comp, sec, key, allowEmpty, false, true, ref target);
		}

		public static bool isRegExMatch(string rule, string input)
		{
			return Regex.IsMatch(input, rule);
		}

		public static bool isRegExMatch(string rule, string input, RegexOptions options)
		{
			return Regex.IsMatch(input, rule, options);
		}

		/// <summary>
		/// After ms milliseconds sends oneTimeTimerTick 1.1 (Information, data object[]{timerName,
		/// counter}) from the frame to the recipient.
		/// </summary>
		public static void startOneTimeTimer(string recipient, int ms, string timerName, int counter)
		{
			System.Threading.Timer timer = null;
			timer = new System.Threading.Timer(delegate
			{
				timer.Dispose();
				LIMainFrame.runningMain.submitMessage(new LIMessage(LIMessage.FRAME_COMPONENT_NAME, new string[] { recipient },
					new LIMessageCommand("oneTimeTimerTick", new LIMessageCommandVersion(1, 1)), LIMessageKind.INFORMATION,
					new object[] { timerName, counter }));
			}, null, ms, System.Threading.Timeout.Infinite);
		}

		public static bool getSingleMandatoryBooleanFromIniAndShowMessageBoxes(string comp, string sec, string key, string trueText, string falseText, ref bool target)
		{
			return getBooleanFromIniAndShowMessageBoxes(comp, sec, key, true, trueText, falseText, ref target);
		}

		public static bool getSingleOptionalBooleanFromIniAndShowMessageBoxes(string comp, string sec, string key, string trueText, string falseText, ref bool target)
		{
			return getBooleanFromIniAndShowMessageBoxes(comp, sec, key, false, trueText, falseText, ref target);
		}

		/// <summary>A number with "." as decimal point; the range is inclusive.</summary>
		public static bool getSingleOptionalDoubleFromIniAndShowMessageBoxes(string comp, string sec, string key, double min, double max, ref double target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, false, false, out value))
			{
				return false;
			}
			if (value == null)
			{
				return true;
			}
			double number;
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= min && number <= max)
			{
				target = number;
				return true;
			}
			showIniValueMessageBox("IniValueNotNumber", comp, sec, key, value, min.ToString(CultureInfo.InvariantCulture), max.ToString(CultureInfo.InvariantCulture));
			return false;
		}

		public static bool getSingleOptionalIntFromIniAndShowMessageBoxes(string comp, string sec, string key, ref int target)
		{
			return getIntFromIniAndShowMessageBoxes(comp, sec, key, false, int.MinValue, int.MaxValue, ref target);
		}

		/// <summary>allowEmpty: an empty value is taken as it is (no component); else it counts as missing.</summary>
		public static bool getComponentNameFromIniAndShowMessageBoxes(string comp, string sec, string key, bool mandatory, bool allowEmpty, ref string target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, mandatory, allowEmpty, out value))
			{
				return false;
			}
			if (value != null && value.Length > 0 && !LIMainFrame.runningMain.isComponentNameValid(value))
			{
				showIniValueMessageBox("IniValueNotComponentName", comp, sec, key, value, string.Empty, string.Empty);
				return false;
			}
			if (value != null)
			{
				target = value;
			}
			return true;
		}

		public static bool getOptionalRegExRuleFromIniAndShowMessageBoxes(string comp, string sec, string key, bool allowEmpty, ref string target)
		{
			return getRegExRuleFromIniAndShowMessageBoxes(comp, sec, key, allowEmpty, false, false, ref target);
		}

		public static bool getOptionalRegExRuleFromIniAndShowMessageBoxes(string comp, string sec, string key, bool allowEmpty, bool keepEmpty, ref string target)
		{
			return getRegExRuleFromIniAndShowMessageBoxes(comp, sec, key, allowEmpty, keepEmpty, false, ref target);
		}

		public static bool getMandatoryRegExRuleFromIniAndShowMessageBoxes(string comp, string sec, string key, bool allowEmpty, bool keepEmpty, ref string target)
		{
			return getRegExRuleFromIniAndShowMessageBoxes(comp, sec, key, allowEmpty, keepEmpty, true, ref target);
		}

		/// <summary>
		/// A rule that compiles. allowEmpty: the key may be missing or empty even when mandatory;
		/// keepEmpty: an empty value sets the target to "" (no rule) instead of leaving it.
		/// </summary>
		public static bool getRegExRuleFromIniAndShowMessageBoxes(string comp, string sec, string key, bool allowEmpty, bool keepEmpty, bool mandatory, ref string target)
		{
			string value;
			if (!readIniValueAndShowMessageBoxes(comp, sec, key, mandatory && !allowEmpty, allowEmpty || keepEmpty, out value))
			{
				return false;
			}
			if (value == null)
			{
				return true;
			}
			try
			{
				new Regex(value);
			}
			catch (ArgumentException e)
			{
				showIniValueMessageBox("IniValueNotRegEx", comp, sec, key, value, e.Message, string.Empty);
				return false;
			}
			target = value;
			return true;
		}
	}
}
