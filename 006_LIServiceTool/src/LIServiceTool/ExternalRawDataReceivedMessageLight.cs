using System;

namespace LIServiceTool {
	
	class ExternalRawDataReceivedMessageLight {
		
		private readonly string _ip;
		private readonly int _port;
		private readonly string _senderPart2;
		private readonly string _recipientPart6;
		private string msgPart1 = "<LogistikInterface_Message command_name=\"externalLinkRawDataReceived\" command_mainversion=\"1\" command_subversion=\"0\" kind=\"Information\" sender=\"";
		private string msgPart3 = "\" message_id=\"";
		private string msgPart5 = "\"><recipient name=\"";
		private string msgPart7 = "\"/><data><object_array><int>0</int><string>";
		private string msgPart9 = "</string></object_array></data></LogistikInterface_Message>";
		/// <summary>
		/// Static and never incremented, so every message carries message_id 1000000.
		/// </summary>
		private static int messageID_Part4 = 1000000;
		private string msg_Part8;

		public ExternalRawDataReceivedMessageLight(string senderPart2, string recipientPart6, string msgPart8, string ip, int port) {
			_senderPart2 = senderPart2;
			_recipientPart6 = recipientPart6;
			msg_Part8 = msgPart8;
			_port = port;
			_ip = ip;
		}

		public void Submit() {
			try {
				// Parse throws on a malformed address; that is shown below like any send
				// failure.
				LogistikInterfaceMainMain.LIMainTcpIp.sendOutboundMessage(System.Net.IPAddress.Parse(_ip), _port, ToString());
			} catch (Exception exception) {
				// local exceptions with connecting to the port should not break the program!
				// do not exit()! They are shown instead.
				System.Windows.Forms.MessageBox.Show(exception.Message, _senderPart2);
			}
		}

		public override string ToString() {
			// Values are XML-escaped before being concatenated into the message.
			return msgPart1 + System.Security.SecurityElement.Escape(_senderPart2) + msgPart3 + messageID_Part4 + msgPart5 + System.Security.SecurityElement.Escape(_recipientPart6) + msgPart7 + System.Security.SecurityElement.Escape(msg_Part8) + msgPart9;
		}
	}
}
