/*
 * Wraps the field-less Running10InformationData as an INFORMATION message under the command held
 * by Running10InformationBundle. The constructors pass that command to the base class, and
 * isLIMessage matches on command and kind. The data type has no fields, so getLIMessageData
 * returns null and setLIMessage leaves Data unchanged.
 */
using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.General.Wrapper
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class Running10Information : ParsedLIMessageInformation<Running10InformationData>
    {
        public Running10Information() : base(Running10InformationBundle.Command) { }
        public Running10Information(Running10InformationData data) : base(Running10InformationBundle.Command, data) { }
        public Running10Information(LIMessage msg) : base(Running10InformationBundle.Command, msg) { }

        /// <summary>
        /// Recognition depends only on command and kind, since the message carries no content to
        /// check.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(Running10InformationBundle.Command) && msg.kind.Equals(LIMessageKind.INFORMATION); }
        public override object getLIMessageData()
        {
// There are no fields to serialize, so this wrapper produces no payload.
return null;
		
        }
        public override void setLIMessage(LIMessage msg)
	{
}
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class Running10InformationBundle : ParsedInformationBundle<Running10Information,Running10InformationData>
    {
        /// <summary>
        /// The command is built once with version 1.0 and is shared by all instances.
        /// </summary>
        public static readonly LIMessageCommand Command = new LIMessageCommand("running",new LIMessageCommandVersion(1,0));
    }
}
