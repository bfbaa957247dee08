/*
 * Wraps LogWarning10InformationData as an INFORMATION message under the command defined in
 * LogWarning10InformationBundle. The constructors pass that command, plus any given data or
 * message, to the base class. getLIMessageData serializes Data into a new output stream.
 * setLIMessage reads a message back into the existing Data. isLIMessage accepts only messages with
 * the matching command and kind.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogWarning10Information : ParsedLIMessageInformation<LogWarning10InformationData>
    {
        public LogWarning10Information() : base(LogWarning10InformationBundle.Command) { }
        public LogWarning10Information(LogWarning10InformationData data) : base(LogWarning10InformationBundle.Command, data) { }
        public LogWarning10Information(LIMessage msg) : base(LogWarning10InformationBundle.Command, msg) { }

        /// <summary>
        /// The command comparison includes the version held in the bundle's LIMessageCommand.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(LogWarning10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// The result is only element 0 of the output buffer, as in the other single-Description
		// wrappers.
		return (output.Buffer) [0];
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// Data is filled in place, so it must already exist when this runs.
	LogWarning10InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, true ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogWarning10InformationBundle : ParsedInformationBundle<LogWarning10Information,LogWarning10InformationData>
    {
        /// <summary>
        /// This one static command names the message both when it is built and when it is
        /// recognised.
        /// </summary>
        public static readonly LIMessageCommand Command = new LIMessageCommand("log_warning",new LIMessageCommandVersion(1,0));
    }
}
