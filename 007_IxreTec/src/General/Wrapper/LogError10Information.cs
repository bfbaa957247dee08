/*
 * Wraps LogError10InformationData as an INFORMATION message under the command held by
 * LogError10InformationBundle. The constructors hand that command to the base class. isLIMessage
 * tests a message's command and kind. getLIMessageData serializes the wrapped Data to a fresh
 * output stream, and setLIMessage reads a message back into the same Data instance.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogError10Information : ParsedLIMessageInformation<LogError10InformationData>
    {
        public LogError10Information() : base(LogError10InformationBundle.Command) { }
        public LogError10Information(LogError10InformationData data) : base(LogError10InformationBundle.Command, data) { }
        public LogError10Information(LIMessage msg) : base(LogError10InformationBundle.Command, msg) { }

        /// <summary>
        /// Both the command and the INFORMATION kind must match; either one alone is not enough.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(LogError10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// A new output stream is used for each call, and only element 0 of its Buffer is returned.
		return (output.Buffer) [0];
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// Data is updated in place through the static overload that takes an existing instance.
	LogError10InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, true ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogError10InformationBundle : ParsedInformationBundle<LogError10Information,LogError10InformationData>
    {
        public static readonly LIMessageCommand Command = new LIMessageCommand("log_error",new LIMessageCommandVersion(1,0));
    }
}
