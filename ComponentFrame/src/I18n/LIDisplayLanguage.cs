using System;
using System.Collections.Generic;
using System.IO;
using ComponentFrame.I18n;

namespace LogistikInterface
{
	/// <summary>
	/// The texts of every component in the current language. Each component provides its
	/// translation list (format: see ComponentFrame.I18n.LanguageProvider) under its internal
	/// name; setLanguageKey switches the language and raises LanguageChanged, on which the host
	/// makes every component provide its texts again.
	/// </summary>
	public class LIDisplayLanguage
	{
		public const string FRAME_TRANSLATIONLIST_RESOURCE_LOCATION = ComponentFrame.FrameComponent.TRANSLATIONLIST_RESOURCE_LOCATION;
		private const string TEXT_NOT_FOUND = "#err key not found: %1#";

		public delegate void LanguageChangedEventHandler(object sender, LanguageChangedEventArgs args);

		public class LanguageChangedEventArgs : EventArgs
		{
			public string languageKey;

			public LanguageChangedEventArgs(string languageKey)
			{
				this.languageKey = languageKey;
			}
		}

		private static readonly LIDisplayLanguage instance = new LIDisplayLanguage();

		private string languageKey = "DE";
		private Dictionary<string, Dictionary<string, string>> textsByComponent = new Dictionary<string, Dictionary<string, string>>();

		public event LanguageChangedEventHandler LanguageChanged;

		private LIDisplayLanguage()
		{
		}

		public static LIDisplayLanguage Instance
		{
			get { return instance; }
		}

		public string getCurrentlyLoadedLanguageKey()
		{
			return languageKey;
		}

		/// <summary>
		/// Sets the language, loads the frame's own texts and raises LanguageChanged (also when
		/// the key is the same, so the first call loads everything).
		/// </summary>
		public void setLanguageKey(string newLanguageKey)
		{
			languageKey = newLanguageKey.Trim().ToUpper();
			using (Stream stream = typeof(LIDisplayLanguage).Assembly.GetManifestResourceStream(FRAME_TRANSLATIONLIST_RESOURCE_LOCATION))
			{
				provideTextsForComponent(LIMessage.FRAME_COMPONENT_NAME, stream);
			}
			LanguageChangedEventHandler handler = LanguageChanged;
			if (handler != null)
			{
				handler(this, new LanguageChangedEventArgs(languageKey));
			}
		}

		public void provideTextsForComponent(string componentName, Stream csv)
		{
			if (csv == null)
			{
				throw new ArgumentNullException("csv", "No translation list for " + componentName);
			}
			Dictionary<string, string> texts = LanguageProvider.readTexts(csv, languageKey);
			lock (textsByComponent)
			{
				textsByComponent[componentName] = texts;
			}
		}

		public string getTextFromKey(string componentName, string key)
		{
			Dictionary<string, string> texts;
			string text;
			lock (textsByComponent)
			{
				if (textsByComponent.TryGetValue(componentName, out texts) && texts.TryGetValue(key, out text))
				{
					return text;
				}
			}
			return TEXT_NOT_FOUND.Replace("%1", componentName + "/" + key);
		}
	}
}
