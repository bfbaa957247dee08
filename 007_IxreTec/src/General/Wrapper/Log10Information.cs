/*
 * Wraps Log10InformationData as an INFORMATION message whose command is the one held by
 * Log10InformationBundle. Each constructor passes that command to the base class. getLIMessageData
 * serializes the base class's Data, and setLIMessage reads a message back into that same Data in
 * place. isLIMessage matches an incoming message on both command and kind.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class Log10Information : ParsedLIMessageInformation<Log10InformationData>
    {
        public Log10Information() : base(Log10InformationBundle.Command) { }
        public Log10Information(Log10InformationData data) : base(Log10InformationBundle.Command, data) { }
        public Log10Information(LIMessage msg) : base(Log10InformationBundle.Command, msg) { }

        /// <summary>
        /// Both the command, with its version, and the kind must match; the same command under
        /// another kind does not match.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(Log10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// Only element 0 of the output buffer is returned, not the whole buffer.
		return (output.Buffer) [0];
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// The message is read into the existing Data object, not a new one, so anything holding a
	// reference to Data sees the new Description.
	Log10InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, true ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class Log10InformationBundle : ParsedInformationBundle<Log10Information,Log10InformationData>
    {
        public static readonly LIMessageCommand Command = new LIMessageCommand("log",new LIMessageCommandVersion(1,0));
    }
}
