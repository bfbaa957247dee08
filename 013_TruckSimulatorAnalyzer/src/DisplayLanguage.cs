using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace TruckSimulatorAnalyzer {

  /// <summary>
  /// Singleton zur dynamischen Bereitstellung der Ausgabesprache
  /// </summary>
  public sealed class DisplayLanguage {
    // Consts
    private const string KEY_NOT_FOUND = "#err key not found#";

    // Klassenvariabeln
    private string currentlyLoadedLanguageKey = "";
    /// <summary>
    /// getLanguageKeyCollection returns this same list instance, so any change made through it is
    /// seen by every caller.
    /// </summary>
    private readonly IList supportedLanguages = new List<string>() { "DE", "EN", "FR" };

    // Wird von außen per Instance angesprochen
    public static readonly DisplayLanguage Instance = new DisplayLanguage();

    /// <summary>
    /// Privater Konstruktur um extern Zugriff zu verhindern
    /// </summary>
    private DisplayLanguage() {
    }


    /// <summary>
    /// Setzt den zu ladenden Sprachkey
    /// </summary>
    public void setLanguageKey(string key) {
      // A null key throws here. Matching is case-sensitive, so "en" falls through to German.
      currentlyLoadedLanguageKey = key.Trim();
    }

    //######################################################################

    /// <summary>
    /// Liefert die unterstützen Sprachkeys 
    /// </summary>
    public IList getLanguageKeyCollection() {
      return supportedLanguages;
    }

    //######################################################################

    /// <summary>
    /// Liefert zum Key den Wert aus der ausgewählten Sprache
    /// </summary>
    public string getTextFromKey(string key) {
      string dataOut;
      try {
        ResourceManager resmgr;
        // Any key other than exactly "EN" or "FR" loads German, including "DE", an empty key and
        // unknown codes.
        switch (currentlyLoadedLanguageKey) {
          case "EN":
            resmgr = new ResourceManager("Translations_EN", Assembly.GetExecutingAssembly());
            break;

          case "FR":
            resmgr = new ResourceManager("Translations_FR", Assembly.GetExecutingAssembly());
            break;

          default:
            resmgr = new ResourceManager("Translations_DE", Assembly.GetExecutingAssembly());
            break;
        }
        // GetString returns null for an unknown key. repairString then throws, and the catch turns
        // that into the marker text.
        dataOut = repairString(resmgr.GetString(key));
      } catch {
        // Every failure, including a missing resource set, becomes this marker rather than an
        // exception.
        dataOut = KEY_NOT_FOUND;
      }

      return dataOut;
    }


    /// <summary>
    /// Wandelt gelesene ressourcen in die Originale um.
    /// Spezielle Zeichen in den Texten wurden in der Ressource durch Ersatzzeichen 
    /// wie "\n" usw. ersetzt und werden hier zurück getauscht.
    /// </summary>
    /// <param name="data">zu korrigierenden Daten</param>
    /// <returns>korrigierte Daten</returns>
    private string repairString(string data) {
      // \ darf nicht durch "" ersetzt werden
      data = data.Replace(@"\\", "%8975r4290%");

      // Man muss Umlaute leider manuell einfügen
      data = data.Replace(@"\r", "\r");
      // Because "\\" was swapped for the placeholder first, a resource text "\\n" ends up as a
      // backslash followed by "n", not a line break.
      data = data.Replace(@"\n", "\n");

      data = data.Replace(@"\a", "ä");
      data = data.Replace(@"\A", "Ä");
      data = data.Replace(@"\o", "ö");
      data = data.Replace(@"\O", "Ö");
      data = data.Replace(@"\u", "ü");
      data = data.Replace(@"\U", "Ü");
      data = data.Replace(@"\s", "ß");
      // Both "\e" and "\>e" produce è.
      data = data.Replace(@"\e", "è");

      // "<" marks the acute accent and ">" the grave one, e.g. "\<e" gives é. No escape here
      // starts with a single-letter escape, so the order has no effect.
      data = data.Replace(@"\<a", "á");
      data = data.Replace(@"\>a", "à");
      data = data.Replace(@"\<A", "Á");
      data = data.Replace(@"\>A", "À");
      data = data.Replace(@"\<e", "é");
      data = data.Replace(@"\>e", "è");
      data = data.Replace(@"\<E", "É");
      data = data.Replace(@"\>E", "È");
      data = data.Replace(@"\<o", "ó");
      data = data.Replace(@"\>o", "ò");
      data = data.Replace(@"\<O", "Ó");
      data = data.Replace(@"\>O", "Ò");
      data = data.Replace(@"\<u", "ú");
      data = data.Replace(@"\>u", "ù");
      data = data.Replace(@"\<U", "Ú");
      data = data.Replace(@"\>U", "Ù");

      // \ darf nicht durch "" ersetzt werden
      data = data.Replace("%8975r4290%", @"\");

      // Unknown escapes such as "\x" are left unchanged.
      return data;
    }

  }
}
