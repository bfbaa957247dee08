namespace LogistikInterface.LIMessageWrapper
{
	/// <summary>
	/// A typed view of an Information message of one command: Data is the parsed payload. A subclass
	/// turns Data into LIMessage.data (getLIMessageData) and back (setLIMessage).
	/// </summary>
	public abstract class ParsedLIMessageInformation<TData> where TData : new()
	{
		private readonly LIMessageCommand command;

		public TData Data { get; set; }

		protected ParsedLIMessageInformation(LIMessageCommand command)
			: this(command, new TData())
		{
		}

		protected ParsedLIMessageInformation(LIMessageCommand command, TData data)
		{
			this.command = command;
			Data = data;
		}

		protected ParsedLIMessageInformation(LIMessageCommand command, LIMessage msg)
			: this(command)
		{
			setLIMessage(msg);
		}

		public abstract object getLIMessageData();

		public abstract void setLIMessage(LIMessage msg);

		public LIMessage getLIMessage(string sender, string[] recipients)
		{
			return new LIMessage(sender, recipients, command, LIMessageKind.INFORMATION, getLIMessageData());
		}
	}

	/// <summary>Pairs a wrapper with its data type; a subclass holds the command (static Command).</summary>
	public abstract class ParsedInformationBundle<TWrapper, TData>
	{
	}
}
