/*
 * Holds each status and help code's text in two static dictionaries, one per language, shared by
 * every instance; an instance stores only the current language. getEntry picks the dictionary by
 * that language and looks the code up. transformToGerman and transformToEnglish go the other way:
 * they search the source dictionary for a text equal to the given one and return the other
 * dictionary's text under the same code. Calling setCurrentLanguage alone re-labels nothing; texts
 * already on screen need a transform or a fresh getEntry.
 */
using System.Collections.Generic;

namespace InstantFileWriter
{
    /// <summary>
    /// Status and help texts of the form in German and English.
    /// </summary>
    public class Languages
    {
        /// <summary>
        /// Every ErrorAndStatus code has an entry here and in english. A new code needs both, since
        /// the indexers in getEntry and transform throw KeyNotFoundException for a missing key.
        /// MESSAGE_DIRECT_BROWSE_FILE and MESSAGE_FILE_BROWSE_FILE share one text in both
        /// dictionaries.
        /// </summary>
        private static readonly Dictionary<ErrorAndStatus, string> german = new Dictionary<ErrorAndStatus, string>
        {
            { ErrorAndStatus.OPEN_FILE_ERROR, "Datei konnte nicht geöffnet werden." },
            { ErrorAndStatus.LOAD_EXAMPLES_SUCCESSFUL, "Beispiele erfolgreich geladen." },
            { ErrorAndStatus.LOAD_EXAMPLES_ERROR, "Beispiele konnten nicht geladen werden." },
            { ErrorAndStatus.CONTENT_EMPTY, "Kein Inhalt vorhanden." },
            { ErrorAndStatus.SUCCESSFULLY_SAVED, "Datei erfolgreich gespeichert." },
            { ErrorAndStatus.SUCCESSFULLY_SAVED_WITH_DIR, "Verzeichnis erstellt und Datei gespeichert." },
            { ErrorAndStatus.FILE_WRITE_ERROR, "Datei konnte nicht geschrieben werden." },
            { ErrorAndStatus.NO_READ, "Datei ist leer." },
            { ErrorAndStatus.READ_EXAMPLE_ERROR, "Beispiel konnte nicht gelesen werden." },
            { ErrorAndStatus.PATH_ERROR, "Ungültiger Pfad." },
            { ErrorAndStatus.MAX_FILE_NUMBER_REACHED, "Höchste Dateinummer erreicht." },
            { ErrorAndStatus.FILE_NAME_ERROR, "Ungültiger Dateiname." },
            { ErrorAndStatus.NO_VALID_EXAMPLE, "Kein gültiges Beispiel gewählt." },
            { ErrorAndStatus.UNEXPECTED_ERROR, "Unerwarteter Fehler." },
            { ErrorAndStatus.MESSAGE_DIRECT_BROWSE_FILE, "Pfad der Ausgabedatei. \"...\" wählt ein Verzeichnis; der Pfad braucht danach noch einen Dateinamen mit Endung." },
            { ErrorAndStatus.MESSAGE_DIRECT_GENERATE_FILE_NAME, "Hängt an den Dateinamen die erste freie Nummer an, z.B. transfer0001.txt." },
            { ErrorAndStatus.MESSAGE_DIRECT_SAVE_BUTTON, "\"Speichern\" schreibt den Inhalt in die Ausgabedatei, \"Speichern unter...\" in eine Datei nach Wahl." },
            { ErrorAndStatus.MESSAGE_FILE_BROWSE_EXAMPLE, "\"...\" wählt das Verzeichnis der Beispieldateien; ein gewähltes Beispiel wird als Inhalt geladen." },
            { ErrorAndStatus.MESSAGE_FILE_BROWSE_FILE, "Pfad der Ausgabedatei. \"...\" wählt ein Verzeichnis; der Pfad braucht danach noch einen Dateinamen mit Endung." },
            { ErrorAndStatus.MESSAGE_FILE_SAVE_BUTTON, "\"Speichern\" schreibt den Inhalt in die Ausgabedatei, \"Speichern unter...\" in eine Datei nach Wahl, \"Ersetzen\" überschreibt das gewählte Beispiel." },
            { ErrorAndStatus.MESSAGE_PROGRAM_HELP, "Hilfe" }
        };

        /// <summary>
        /// Mirrors german key for key; transform relies on that, because it reads the target
        /// dictionary with a key found in the source.
        /// </summary>
        private static readonly Dictionary<ErrorAndStatus, string> english = new Dictionary<ErrorAndStatus, string>
        {
            { ErrorAndStatus.OPEN_FILE_ERROR, "File could not be opened." },
            { ErrorAndStatus.LOAD_EXAMPLES_SUCCESSFUL, "Examples loaded successfully." },
            { ErrorAndStatus.LOAD_EXAMPLES_ERROR, "Examples could not be loaded." },
            { ErrorAndStatus.CONTENT_EMPTY, "No content." },
            { ErrorAndStatus.SUCCESSFULLY_SAVED, "File saved successfully." },
            { ErrorAndStatus.SUCCESSFULLY_SAVED_WITH_DIR, "Directory created and file saved." },
            { ErrorAndStatus.FILE_WRITE_ERROR, "File could not be written." },
            { ErrorAndStatus.NO_READ, "File is empty." },
            { ErrorAndStatus.READ_EXAMPLE_ERROR, "Example could not be read." },
            { ErrorAndStatus.PATH_ERROR, "Invalid path." },
            { ErrorAndStatus.MAX_FILE_NUMBER_REACHED, "Highest file number reached." },
            { ErrorAndStatus.FILE_NAME_ERROR, "Invalid file name." },
            { ErrorAndStatus.NO_VALID_EXAMPLE, "No valid example chosen." },
            { ErrorAndStatus.UNEXPECTED_ERROR, "Unexpected error." },
            { ErrorAndStatus.MESSAGE_DIRECT_BROWSE_FILE, "Path of the output file. \"...\" chooses a directory; the path then still needs a file name with extension." },
            { ErrorAndStatus.MESSAGE_DIRECT_GENERATE_FILE_NAME, "Appends the first free number to the file name, e.g. transfer0001.txt." },
            { ErrorAndStatus.MESSAGE_DIRECT_SAVE_BUTTON, "\"Save\" writes the content to the output file, \"Save as...\" to a file of your choice." },
            { ErrorAndStatus.MESSAGE_FILE_BROWSE_EXAMPLE, "\"...\" chooses the directory of the example files; a chosen example is loaded as content." },
            { ErrorAndStatus.MESSAGE_FILE_BROWSE_FILE, "Path of the output file. \"...\" chooses a directory; the path then still needs a file name with extension." },
            { ErrorAndStatus.MESSAGE_FILE_SAVE_BUTTON, "\"Save\" writes the content to the output file, \"Save as...\" to a file of your choice, \"Replace\" overwrites the chosen example." },
            { ErrorAndStatus.MESSAGE_PROGRAM_HELP, "Help" }
        };

        /// <summary>
        /// The only per-instance state; getEntry reads it on each call.
        /// </summary>
        private GlobalLanguage currentLanguage;

        public Languages(GlobalLanguage language)
        {
            currentLanguage = language;
        }

        public GlobalLanguage getCurrentLanguage()
        {
            return currentLanguage;
        }

        /// <summary>
        /// Changes only what later getEntry calls return.
        /// </summary>
        public void setCurrentLanguage(GlobalLanguage language)
        {
            currentLanguage = language;
        }

        /// <summary>
        /// Returns the text of the code in the current language
        /// </summary>
        public string getEntry(ErrorAndStatus errorAndStatusCode)
        {
            // Only DE selects German; EN, and any other value the enum could hold, fall back to
            // English.
            if (currentLanguage.Equals(GlobalLanguage.DE))
                return german[errorAndStatusCode];
            return english[errorAndStatusCode];
        }

        /// <summary>
        /// Returns the German text of a shown English text; any other text is returned unchanged
        /// </summary>
        public string transformToGerman(string text)
        {
            // Example: "Help" matches MESSAGE_PROGRAM_HELP in english, so "Hilfe" is returned.
            // "Hilfe" itself is not an English text and comes back unchanged.
            return transform(text, english, german);
        }

        /// <summary>
        /// Returns the English text of a shown German text; any other text is returned unchanged
        /// </summary>
        public string transformToEnglish(string text)
        {
            return transform(text, german, english);
        }

        /// <summary>
        /// Walks every entry of from with an exact, case-sensitive string match and returns the
        /// first hit's text in to. A text with anything added, such as a path after a status,
        /// matches nothing. For the two browse help codes that share one text, either match gives
        /// the same result, so enumeration order doesn't matter. A null text matches no entry and
        /// is returned as null.
        /// </summary>
        private string transform(string text, Dictionary<ErrorAndStatus, string> from, Dictionary<ErrorAndStatus, string> to)
        {
            foreach (KeyValuePair<ErrorAndStatus, string> entry in from)
            {
                if (entry.Value.Equals(text))
                    return to[entry.Key];
            }
            // No match: the text is not one of from's texts, so it stays as given.
            return text;
        }
    }
}
