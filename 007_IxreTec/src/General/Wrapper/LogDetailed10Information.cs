/*
 * Connects LogDetailed10InformationData to the LI message layer as an INFORMATION message under
 * its bundle's command. The three constructors pass that command to the base class, together with
 * nothing, a data object, or a message. getLIMessageData serializes the current Data, setLIMessage
 * unserializes into it, and isLIMessage recognises incoming messages by command and kind.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogDetailed10Information : ParsedLIMessageInformation<LogDetailed10InformationData>
    {
        public LogDetailed10Information() : base(LogDetailed10InformationBundle.Command) { }
        public LogDetailed10Information(LogDetailed10InformationData data) : base(LogDetailed10InformationBundle.Command, data) { }
        public LogDetailed10Information(LIMessage msg) : base(LogDetailed10InformationBundle.Command, msg) { }

        /// <summary>
        /// The check uses the command object from LogDetailed10InformationBundle, so a change to
        /// that command also changes which messages are recognised.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(LogDetailed10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// Element 0 of the buffer is what this wrapper hands out as the message payload.
		return (output.Buffer) [0];
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// The true argument here matches the other single-Description wrappers;
	// OneTimeTimerTick11Information passes false instead.
	LogDetailed10InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, true ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogDetailed10InformationBundle : ParsedInformationBundle<LogDetailed10Information,LogDetailed10InformationData>
    {
        /// <summary>
        /// The command is built once, with version 1.0, and is reused by every instance.
        /// </summary>
        public static readonly LIMessageCommand Command = new LIMessageCommand("log_detailed",new LIMessageCommandVersion(1,0));
    }
}
