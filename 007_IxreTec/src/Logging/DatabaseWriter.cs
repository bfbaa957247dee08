using System.Globalization;
using System.IO;
using LogistikInterface;
using Mono.Data.Sqlite;

namespace Logging
{
    /// <summary>
    /// Writes the logged messages into the SQLite file started from a template (plain SQLite, see
    /// Resources/template.sql), one row each, inside the transactions Logging opens and closes.
    /// </summary>
    internal class DatabaseWriter
    {
        private const string TIMESTAMP_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        private const string INSERT_MESSAGE = "INSERT INTO message (timestamp, sender, recipients, command_name, command_version, kind, message_id, data) " +
            "VALUES (@timestamp, @sender, @recipients, @command_name, @command_version, @kind, @message_id, @data)";

        private SqliteConnection connection;
        private SqliteTransaction transaction;

        /// <summary>
        /// The file is a fresh copy of the template, which holds the layout as SQL text: it is
        /// emptied and the layout created in it.
        /// </summary>
        public void openDatabaseConnection(string file)
        {
            string layout = File.ReadAllText(file);
            File.WriteAllBytes(file, new byte[0]);
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ConnectionString);
            connection.Open();
            using (SqliteCommand command = new SqliteCommand(layout, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public void StartTransaction()
        {
            transaction = connection.BeginTransaction();
        }

        /// <summary>Throws when the commit fails; the transaction then stays for the rollback.</summary>
        public void CommitTransaction()
        {
            transaction.Commit();
        }

        public void RollbackTransaction()
        {
            transaction.Rollback();
        }

        public void closeDatabaseConnection()
        {
            connection.Close();
        }

        public void writeLIMessage(Logging.LogEntry entry)
        {
            LIMessage msg = entry.msg;
            using (SqliteCommand command = new SqliteCommand(INSERT_MESSAGE, connection, transaction))
            {
                command.Parameters.AddWithValue("@timestamp", entry.timestamp.ToString(TIMESTAMP_FORMAT, CultureInfo.InvariantCulture));
                command.Parameters.AddWithValue("@sender", msg.sender);
                command.Parameters.AddWithValue("@recipients", msg.recipients == null ? string.Empty : string.Join(",", msg.recipients));
                command.Parameters.AddWithValue("@command_name", msg.command.commandName);
                command.Parameters.AddWithValue("@command_version", msg.command.commandVersion.ToString());
                command.Parameters.AddWithValue("@kind", LIMessage.getKindName(msg.kind));
                command.Parameters.AddWithValue("@message_id", msg.msgId);
                command.Parameters.AddWithValue("@data", msg.getXmlVersionOfData());
                command.ExecuteNonQuery();
            }
        }
    }
}
