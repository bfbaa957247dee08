/*
 * Wraps LogCustomer10InformationData as an INFORMATION message under the command defined in
 * LogCustomer10InformationBundle. The constructors start from that command and either no data, a
 * given data object, or an incoming LIMessage. getLIMessageData turns Data into stream output, and
 * setLIMessage fills Data from a message. isLIMessage picks out messages with the matching command
 * and kind.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogCustomer10Information : ParsedLIMessageInformation<LogCustomer10InformationData>
    {
        public LogCustomer10Information() : base(LogCustomer10InformationBundle.Command) { }
        public LogCustomer10Information(LogCustomer10InformationData data) : base(LogCustomer10InformationBundle.Command, data) { }
        public LogCustomer10Information(LIMessage msg) : base(LogCustomer10InformationBundle.Command, msg) { }

        /// <summary>
        /// A message matches only when its command equals the bundle's command and its kind is
        /// INFORMATION.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(LogCustomer10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// Data is written to a new output stream, and element 0 of its Buffer becomes the message
		// data.
		return (output.Buffer) [0];
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// Any exception from reading is handled inside UnserializeMessage through ThrowHelper.
	LogCustomer10InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, true ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class LogCustomer10InformationBundle : ParsedInformationBundle<LogCustomer10Information,LogCustomer10InformationData>
    {
        /// <summary>
        /// This static command is shared by the wrapper's constructors and by isLIMessage.
        /// </summary>
        public static readonly LIMessageCommand Command = new LIMessageCommand("log_customer",new LIMessageCommandVersion(1,0));
    }
}
