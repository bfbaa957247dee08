/*
 * Defines the message kinds and the command identity of a message. LIMessageCommand and its
 * version compare by value, so two separately built commands with the same name and version are
 * equal and hash alike.
 */
namespace LogistikInterface
{
	/// <summary>
	/// Three kinds; every other name is an alias of one of them.
	/// </summary>
	public enum LIMessageKind
	{
		/// <summary>
		/// Aliases share the value of their kind, so both the switch in LIMessage.getKindName and
		/// Enum.Parse on XML input resolve them; a message read with kind COMMAND is written back
		/// as Request.
		/// </summary>
		Request = 0,
		REQUEST = Request,
		COMMAND = Request,
		NONE = Request,
		Standard = Request,

		Reply = 1,
		REPLY = Reply,

		Information = 2,
		INFORMATION = Information,
		INFO = Information,
		COMPONENT = Information,
		NORMAL = Information,
		General = Information,
		fire_and_forget = Information,
		krReport = Information
	}

	public class LIMessageCommandVersion
	{
		public int mainVersion;
		public int subVersion;

		public LIMessageCommandVersion(int mainVersion, int subVersion)
		{
			this.mainVersion = mainVersion;
			this.subVersion = subVersion;
		}

		public override bool Equals(object obj)
		{
			LIMessageCommandVersion other = obj as LIMessageCommandVersion;
			return other != null && other.mainVersion == mainVersion && other.subVersion == subVersion;
		}

		public override int GetHashCode()
		{
			// Multiplication binds before ^, so version 1.0 hashes to 397 and version 1.1 to 396.
			return mainVersion * 397 ^ subVersion;
		}

		public override string ToString()
		{
			return mainVersion + "." + subVersion;
		}
	}

	public class LIMessageCommand
	{
		public string commandName;
		public LIMessageCommandVersion commandVersion;

		public LIMessageCommand(string commandName, LIMessageCommandVersion commandVersion)
		{
			this.commandName = commandName;
			this.commandVersion = commandVersion;
		}

		public override bool Equals(object obj)
		{
			LIMessageCommand other = obj as LIMessageCommand;
			// object.Equals treats two null versions as equal and otherwise calls
			// LIMessageCommandVersion.Equals.
			return other != null && string.Equals(other.commandName, commandName) && object.Equals(other.commandVersion, commandVersion);
		}

		public override int GetHashCode()
		{
			return (commandName == null ? 0 : commandName.GetHashCode()) ^ (commandVersion == null ? 0 : commandVersion.GetHashCode());
		}

		public override string ToString()
		{
			// Prints as "oneTimeTimerTick v1.1"; a null version leaves only the name followed by "
			// v".
			return commandName + " v" + commandVersion;
		}
	}
}
