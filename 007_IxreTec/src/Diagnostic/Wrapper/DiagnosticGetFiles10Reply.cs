using System;
using LogistikInterface.LIMessageWrapper;
using LogistikInterface;

namespace IxreTec.Diagnostic.Wrapper
{
    /// <summary>
    /// Wrapper that binds DiagnosticGetFiles10ReplyData to the reply of "diagnosticGetFiles",
    /// version 1.0.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class DiagnosticGetFiles10Reply : ParsedLIMessageInformation<DiagnosticGetFiles10ReplyData>
    {
        public DiagnosticGetFiles10Reply(DiagnosticGetFiles10ReplyData data) : base(DiagnosticGetFiles10ReplyBundle.Command, data) { }
        public DiagnosticGetFiles10Reply(LIMessage msg) : base(DiagnosticGetFiles10ReplyBundle.Command, msg) { }

        /// <summary>
        /// Requires this bundle's command together with the REPLY kind.
        /// </summary>
        public static bool isLIMessage(LIMessage msg) { return msg.command.Equals(DiagnosticGetFiles10ReplyBundle.Command) && msg.kind.Equals(LIMessageKind.REPLY); }
        public override object getLIMessageData()
        {
            // Two fields, so the whole buffer array is the payload.
            Google.ProtocolBuffers.LIOutputStream output = Google.ProtocolBuffers.LIOutputStream.CreateInstance();
            Data.SerializeMessage(output);
            return output.Buffer;
        }
        public override void setLIMessage(LIMessage msg)
        {
            DiagnosticGetFiles10ReplyData.UnserializeMessage(Data, Google.ProtocolBuffers.LIInputStream.CreateInstance(msg, false));
        }

        /// <summary>
        /// A copy of msg whose data is this reply with every file's content replaced by a note of
        /// its length.
        /// </summary>
        public LIMessage shrink(LIMessage msg)
        {
            LIMessage shrunk = msg.cloneExceptDataPointer();
            shrunk.data = new DiagnosticGetFiles10Reply(Data.shrink()).getLIMessageData();
            return shrunk;
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    class DiagnosticGetFiles10ReplyBundle : ParsedInformationBundle<DiagnosticGetFiles10Reply, DiagnosticGetFiles10ReplyData>
    {
        public static readonly LIMessageCommand Command = new LIMessageCommand("diagnosticGetFiles", new LIMessageCommandVersion(1, 0));
    }
}
