/*
 * Stand-in for the LI's RS232 component, which is not in this code base (EvvaDor and
 * RalnenorProzess send through it). A plug-in "Rs232" that serves rs232Send 1.0 (data
 * object[]{mode 0 = string / 1 = byte[], bool, payload}): it writes start char, payload, end char
 * to the serial port of its INI and replies 0 (ok), 1 (invalid data) or 2 (port not open) with
 * the request's id. It polls the port and sends each frame found between start and end char as
 * rs232DataReceived 1.0 (data object[]{1, byte[]}) to the recipients of its INI. As every
 * component, it sends nothing before "running": it opens the port only then.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using LogistikInterface;

namespace Rs232
{
	public class Rs232 : LIComponentExtraThread
	{
		private const int REPLY_OK = 0;
		private const int REPLY_INVALID = 1;
		private const int REPLY_PORT_NOT_OPEN = 2;
		private const int REOPEN_INTERVAL_MS = 1000;

		private string iniPortName = string.Empty;
		private int iniBaudRate = 9600;
		private int iniStartChar = 2;
		private int iniEndChar = 13;
		private string iniRecipients = string.Empty;

		private SerialPort port;
		private DateTime nextOpenTry = DateTime.MinValue;
		private volatile bool running;
		private readonly List<byte> received = new List<byte>();

		public Rs232(string internalName)
			: base(internalName)
		{
		}

		public override bool processIniFileAndVerifyAllData()
		{
			return LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), "General", "PortName", true, ref iniPortName)
				&& LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), "General", "BaudRate", 1, int.MaxValue, ref iniBaudRate)
				&& LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), "General", "StartChar", 0, 255, ref iniStartChar)
				&& LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), "General", "EndChar", 0, 255, ref iniEndChar)
				&& LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), "General", "Recipients", true, ref iniRecipients);
		}

		public override void processSingleMessage(LIMessage msg)
		{
			if (msg.command.commandName == "running")
			{
				running = true;
			}
			else if (msg.command.commandName == "rs232Send" && msg.kind == LIMessageKind.Request)
			{
				int status = send(msg.data as object[]);
				msg.recipients = new string[] { msg.sender };
				msg.sender = getInternalName();
				msg.kind = LIMessageKind.Reply;
				msg.data = status;
				LIMainFrame.runningMain.submitMessage(msg);
			}
		}

		private int send(object[] data)
		{
			byte[] payload;
			if (data != null && data.Length == 3 && data[0] is int && (int)data[0] == 1 && data[2] is byte[])
			{
				payload = (byte[])data[2];
			}
			else if (data != null && data.Length == 3 && data[0] is int && (int)data[0] == 0 && data[2] is string)
			{
				payload = System.Text.Encoding.ASCII.GetBytes((string)data[2]);
			}
			else
			{
				return REPLY_INVALID;
			}
			byte[] frame = new byte[payload.Length + 2];
			frame[0] = (byte)iniStartChar;
			payload.CopyTo(frame, 1);
			frame[frame.Length - 1] = (byte)iniEndChar;
			lock (received)
			{
				if (port == null || !port.IsOpen)
				{
					return REPLY_PORT_NOT_OPEN;
				}
				try
				{
					port.Write(frame, 0, frame.Length);
					return REPLY_OK;
				}
				catch (Exception exc)
				{
					closePort(exc);
					return REPLY_PORT_NOT_OPEN;
				}
			}
		}

		/// <summary>Opens the port (again) when it is closed; hands on each complete frame read.</summary>
		public override void extraThreadSingleWorkStepInInfiniteLoop()
		{
			if (!running)
			{
				return;
			}
			List<byte[]> frames = new List<byte[]>();
			lock (received)
			{
				if ((port == null || !port.IsOpen) && DateTime.Now >= nextOpenTry)
				{
					nextOpenTry = DateTime.Now.AddMilliseconds(REOPEN_INTERVAL_MS);
					try
					{
						port = new SerialPort(iniPortName, iniBaudRate);
						port.Open();
						log("log", "Port " + iniPortName + " open.");
					}
					catch (Exception exc)
					{
						closePort(exc);
					}
				}
				if (port == null || !port.IsOpen)
				{
					return;
				}
				try
				{
					while (port.BytesToRead > 0)
					{
						received.Add((byte)port.ReadByte());
					}
				}
				catch (Exception exc)
				{
					closePort(exc);
					return;
				}
				int end;
				while ((end = received.IndexOf((byte)iniEndChar)) >= 0)
				{
					int start = received.LastIndexOf((byte)iniStartChar, end);
					if (start >= 0)
					{
						frames.Add(received.GetRange(start + 1, end - start - 1).ToArray());
					}
					received.RemoveRange(0, end + 1);
				}
			}
			foreach (byte[] frame in frames)
			{
				LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), iniRecipients.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
					"rs232DataReceived", new LIMessageCommandVersion(1, 0), LIMessageKind.Information, new object[] { 1, frame }));
			}
		}

		private void closePort(Exception exc)
		{
			if (port != null && port.IsOpen)
			{
				log("log_error", "Port " + iniPortName + ": " + exc.Message);
			}
			try
			{
				port.Close();
			}
			catch
			{
			}
			port = null;
		}

		private void log(string command, string text)
		{
			LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), new string[0], command, new LIMessageCommandVersion(1, 0), LIMessageKind.Information, text));
		}

		protected override void extraThreadCleanupWorkstep()
		{
			lock (received)
			{
				if (port != null)
				{
					port.Close();
				}
			}
		}

		protected override void performCleanupBeforeExit()
		{
		}

		public override LIMessageCommand[] getRequestMessageCommandsServiced()
		{
			return new LIMessageCommand[] { new LIMessageCommand("rs232Send", new LIMessageCommandVersion(1, 0)) };
		}

		public override IxreTecerviceAssertion[] getAssertionList()
		{
			return new IxreTecerviceAssertion[0];
		}

		public override string getComponentName()
		{
			return "Rs232";
		}

		public override string getComponentVersion()
		{
			return "1.0";
		}

		public override string getTranslationListResourceLocation()
		{
			return "Rs232.Resources.Translations.csv";
		}
	}
}
