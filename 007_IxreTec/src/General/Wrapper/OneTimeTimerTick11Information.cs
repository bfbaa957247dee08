/*
 * Wraps OneTimeTimerTick11InformationData as an INFORMATION message under its bundle's command,
 * which is version 1.1. The constructors pass that command to the base class. getLIMessageData
 * serializes the Name and counter in Data and returns the whole output buffer. setLIMessage reads
 * a message back into Data, and isLIMessage matches messages by command and kind.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class OneTimeTimerTick11Information : ParsedLIMessageInformation<OneTimeTimerTick11InformationData>
    {
        public OneTimeTimerTick11Information() : base(OneTimeTimerTick11InformationBundle.Command) { }
        public OneTimeTimerTick11Information(OneTimeTimerTick11InformationData data) : base(OneTimeTimerTick11InformationBundle.Command, data) { }
        public OneTimeTimerTick11Information(LIMessage msg) : base(OneTimeTimerTick11InformationBundle.Command, msg) { }

        /// <summary>
        /// A message with the same command name but a different version fails the Equals check.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(OneTimeTimerTick11InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
            //return protobuf binary data
		
		Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
		Data.SerializeMessage( output );
		// Unlike the single-Description wrappers, this returns the whole Buffer rather than its
		// element 0.
		return output.Buffer ;
		
        }
        public override void setLIMessage(LIMessage msg)
	{
		
	// This wrapper passes false as the second argument, where the single-Description wrappers pass
	// true.
	OneTimeTimerTick11InformationData.UnserializeMessage( Data, Google.ProtocolBuffers.LIInputStream.CreateInstance( msg, false ) );
	
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class OneTimeTimerTick11InformationBundle : ParsedInformationBundle<OneTimeTimerTick11Information,OneTimeTimerTick11InformationData>
    {
        /// <summary>
        /// The command carries version 1.1, while the other wrappers here use 1.0.
        /// </summary>
        public static readonly LIMessageCommand Command = new LIMessageCommand("oneTimeTimerTick",new LIMessageCommandVersion(1,1));
    }
}
