// Stand-in for the partner components that 003 RalnenorProzess talks to and that are not in this
// code base: the storage-location converter, the on-screen display (OSD), the WMS reply link, the
// WMS colour codes, the SICK auto-ID reader and the CE counter. One LI plug-in serves all their
// commands; requests are answered with the request's id.
using System;
using System.IO;
using System.Text;
using LogistikInterface;

namespace PartnerStandIn
{
	public class PartnerStandInComponent : LIComponentSingle
	{
		private string replyFile;
		private string osdFile;
		private int ceCounter;

		public PartnerStandInComponent(string internalName)
			: base(internalName)
		{
		}

		public override bool processIniFileAndVerifyAllData()
		{
			string ini = LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName());
			replyFile = LIStaticHelpers.getIniStringItem(ini, "Files", "ReplyFile", "replies.txt");
			osdFile = LIStaticHelpers.getIniStringItem(ini, "Files", "OsdFile", "osd.txt");
			return true;
		}

		public override void processSingleMessage(LIMessage msg)
		{
			switch (msg.command.commandName)
			{
				case "performStorageLocationTransformation":
					// the converter: the locations come back as they are, {action, loc, turn, offset}
					object[] job = msg.data as object[];
					reply(msg, job != null && job.Length == 4 ? (object)job : "Invalid data: 4 elements expected");
					break;
				case "wmsSendReply":
					// 1.0: the text; 1.1: {addressee, text}
					object[] addressed = msg.data as object[];
					append(replyFile, addressed != null ? addressed[0] + ": " + addressed[1] : Convert.ToString(msg.data));
					reply(msg, 0);
					break;
				case "osdDisplayMsg":
					// {type, style, duration ms (0 clears), priority, delayed, duplicate, exclusive, text}
					object[] osd = (object[])msg.data;
					if (!0.Equals(osd[2]))
					{
						append(osdFile, Convert.ToString(osd[7]));
					}
					break;
				case "wmsGetColorCodeKbwText":
					reply(msg, LIStaticHelpers.getIniStringItem(LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), "Colors", (string)msg.data, string.Empty));
					break;
				case "sickSendCommand":
					reply(msg, 0);
					break;
				case "ceCounterUpdate":
					// 0 counts one up, 1 one down
					ceCounter += 0.Equals(msg.data) ? 1 : -1;
					LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), new string[0], "log",
						new LIMessageCommandVersion(1, 0), LIMessageKind.Information, "CE counter " + ceCounter));
					break;
			}
		}

		private void reply(LIMessage request, object data)
		{
			LIMessage answer = request.cloneExceptDataPointer();
			answer.sender = getInternalName();
			answer.recipients = new string[] { request.sender };
			answer.ccRecipients = null;
			answer.kind = LIMessageKind.Reply;
			answer.data = data;
			LIMainFrame.runningMain.submitMessage(answer);
		}

		private static void append(string file, string line)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(folder);
			File.AppendAllText(file, line + Environment.NewLine, new UTF8Encoding(false));
		}

		public override LIMessageCommand[] getRequestMessageCommandsServiced()
		{
			LIMessageCommandVersion v10 = new LIMessageCommandVersion(1, 0);
			return new LIMessageCommand[] {
				new LIMessageCommand("performStorageLocationTransformation", v10),
				new LIMessageCommand("wmsSendReply", v10),
				new LIMessageCommand("wmsSendReply", new LIMessageCommandVersion(1, 1)),
				new LIMessageCommand("osdDisplayMsg", v10),
				new LIMessageCommand("wmsGetColorCodeKbwText", v10),
				new LIMessageCommand("sickSendCommand", v10),
				new LIMessageCommand("ceCounterUpdate", v10)
			};
		}

		public override IxreTecerviceAssertion[] getAssertionList() { return new IxreTecerviceAssertion[0]; }
		public override string getComponentName() { return "PartnerStandIn"; }
		public override string getComponentVersion() { return "1.0"; }
		public override string getTranslationListResourceLocation() { return "PartnerStandIn.Resources.Translations.csv"; }
		protected override void performCleanupBeforeExit() { }
	}
}
