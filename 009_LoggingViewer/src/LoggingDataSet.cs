/*
 * Loads a Logging SQLite file into a typed DataSet for the viewer. ReadLog opens the file
 * read-only, selects every row of view_message and adds it to the matching table. Before adding a
 * row, it turns the timestamp text into a DateTime and the XML in the data column into objects
 * through getDataObject. The SELECT must list its columns in the order the table constructor adds
 * them, because rows are added from the raw value array by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;

using LogistikInterface.LIMessage;
using Mono.Data.Sqlite;

namespace LoggingViewer
{
    /// <summary>
    /// The messages of a log that the Logging plug-in writes: its view view_message, with each
    /// message's data rebuilt from its XML form.
    /// </summary>
    public class LoggingDataSet : DataSet
    {
        /// <summary>
        /// The element names of the message data's XML form and their types; "X_array" holds an
        /// array of X.
        /// </summary>
        private static readonly Dictionary<string, Type> dataTypes = new Dictionary<string, Type>
        {
            { "string", typeof(string) }, { "int", typeof(int) }, { "uint", typeof(uint) },
            { "byte", typeof(byte) }, { "bool", typeof(bool) }, { "float", typeof(float) },
            { "double", typeof(double) }, { "long", typeof(long) }, { "ulong", typeof(ulong) }
        };

        public view_messageDataTable view_message { get; private set; }

        public LoggingDataSet()
        {
            DataSetName = "LoggingDataSet";
            view_message = new view_messageDataTable();
            Tables.Add(view_message);
        }

        /// <summary>
        /// Reads all messages of the log file (SQLite) into view_message.
        /// </summary>
        public void ReadLog(string fileName)
        {
            // FailIfMissing makes a missing file an error instead of creating an empty database,
            // and ReadOnly keeps the viewer from changing the log.
            var connectionString = new SqliteConnectionStringBuilder { DataSource = fileName, ReadOnly = true, FailIfMissing = true };
            using (var connection = new SqliteConnection(connectionString.ToString()))
            using (var command = new SqliteCommand("SELECT id, timestamp, sender, recipients, command_name, command_version, kind, message_id, data FROM view_message", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // Index 1 is timestamp and index 8 is data, following the SELECT order.
                        // The text must match the pattern exactly, down to milliseconds, or
                        // ParseExact throws; a DBNull value is left as it is.
                        if (values[1] is string)
                            values[1] = DateTime.ParseExact((string)values[1], "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        if (values[8] is string)
                        {
                            // Preserving whitespace keeps a string value that is only spaces,
                            // which would otherwise be dropped from InnerText.
                            var document = new XmlDocument() { PreserveWhitespace = true };
                            document.LoadXml((string)values[8]);
                            values[8] = getDataObject(document.DocumentElement);
                        }
                        // Rows.Add converts each value to its column type by position.
                        view_message.Rows.Add(values);
                    }
                }
            }
        }

        /// <summary>
        /// An element of another name (unknown_object, a nested message) becomes an UnknownObject.
        /// </summary>
        private static object getDataObject(XmlElement element)
        {
            Type type;
            if (element.Name == "null")
                return null;
            if (dataTypes.TryGetValue(element.Name, out type))
                return Convert.ChangeType(element.InnerText, type, CultureInfo.InvariantCulture);
            if (!element.Name.EndsWith("_array"))
                return new UnknownObject(element.Name == "unknown_object" ? element.InnerText : element.OuterXml);

            // 'int_array' strips to 'int' and gives an int[]; a prefix missing from the table
            // gives object[].
            if (!dataTypes.TryGetValue(element.Name.Substring(0, element.Name.Length - "_array".Length), out type))
                type = typeof(object);
            // '*' selects child elements only, which skips the whitespace text nodes kept by
            // PreserveWhitespace.
            var children = element.SelectNodes("*");
            var array = Array.CreateInstance(type, children.Count);
            for (int i = 0; i < children.Count; i++)
                array.SetValue(getDataObject((XmlElement)children[i]), i);
            return array;
        }

        public class view_messageDataTable : DataTable
        {
            public view_messageDataTable()
                : base("view_message")
            {
                Columns.Add("id", typeof(long));
                Columns.Add("timestamp", typeof(DateTime));
                Columns.Add("sender", typeof(string));
                Columns.Add("recipients", typeof(string));
                Columns.Add("command_name", typeof(string));
                Columns.Add("command_version", typeof(string));
                Columns.Add("kind", typeof(string));
                Columns.Add("message_id", typeof(long));
                // Typed object so it can hold the rebuilt values, arrays and UnknownObject
                // instances.
                Columns.Add("data", typeof(object));
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes the rows the table creates instances of
            /// view_messageRow.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(view_messageRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new view_messageRow(builder);
            }
        }

        public class view_messageRow : DataRow
        {
            internal view_messageRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
