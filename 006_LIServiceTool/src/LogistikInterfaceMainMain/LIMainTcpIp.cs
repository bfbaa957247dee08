/*
 * Sends one text payload to a TCP host as a framed telegram, then waits for a one-byte status
 * reply. Connects are retried until a shared millisecond budget runs out. An unreachable host or a
 * non-zero reply raises an exception with "JHLI" plus a numeric code, and the finally block shuts
 * down and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LogistikInterfaceMainMain {
	public class LIMainTcpIp {

		private LIMainTcpIp() {
		}

		public static int externalListeningMaxMsMsgSendReply = 1000;
		public static int externalListeningMaxMsMsgSendConnect = 1000;
		private const int OUTBOUND_FAILURE_INFO_MSG_HOST_NOT_AVAILABLE = 100;
		
		private const byte TELEGRAM_VERSION = 2;
		private const byte TELEGRAM_USER_LINK_IDENTIFIER = 0xB7;
		
		private const byte TELEGRAM_SPEC_REPLY_VAL_OK = 0;
		private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_TEL_VERSION = 1;
		private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_SND_RCV_ID = 2;
		private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_CHECKSUM = 3;
		private const byte TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV = 4;
		private const byte TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR = 99;

		public static void sendOutboundMessage (IPAddress ip, int port, string payload) {

			TcpClient tcpClient = null;

			try {
				tcpClient = new TcpClient();
				DateTime dtStart = DateTime.Now;
				bool connectionEstablished = false;
				while (connectionEstablished == false) {
					try {
						try {

							// Connection establishment stuff from
							// https://stackoverflow.com/questions/25684331/tcpclient-connect-with-timeout
							IAsyncResult result = tcpClient.BeginConnect(ip, port, null, null);
							using (result.AsyncWaitHandle) {
								// Each wait gets only what is left of the connect budget, so all
								// attempts share one deadline: after 400 ms of failed tries, the
								// next waits at most 600 ms.
								if (!result.AsyncWaitHandle.WaitOne(externalListeningMaxMsMsgSendConnect - (int)DateTime.Now.Subtract(dtStart).TotalMilliseconds, false)) {
									tcpClient.Close();
									throw new TimeoutException();
								}
								tcpClient.EndConnect(result);
							}
						}
						catch (SocketException socketException) {
							// 10035 is the Winsock would-block code; the socket then gets 100 ms
							// (100000 µs) to become writable before the attempt fails.
							if (socketException.ErrorCode == 10035) {
								if (!tcpClient.Client.Poll(100000, SelectMode.SelectWrite)) {
									tcpClient.Close();
									throw new Exception("The host failed to connect");
								}
							}
							else {
								tcpClient.Close();
								throw;
							}
						}
						
						connectionEstablished = true;
					}
					catch {
						connectionEstablished = false;
					}
					if (!connectionEstablished) {
						// Past the budget the loop gives up; otherwise a new client replaces the
						// closed one, since a closed TcpClient cannot connect again.
						if (DateTime.Now.Subtract(dtStart).TotalMilliseconds >= externalListeningMaxMsMsgSendConnect) break;
						tcpClient.Close();
						tcpClient = new TcpClient();
					}
				}

				if (!connectionEstablished) throw new Exception("JHLI" + OUTBOUND_FAILURE_INFO_MSG_HOST_NOT_AVAILABLE);
				
				var payloadBytes = Encoding.UTF8.GetBytes(payload);
				var netStream = tcpClient.GetStream();
				// Version, link byte, four length bytes in machine byte order, then UTF-8;
				// little-endian "abc" goes out as 02 B7 03 00 00 00 61 62 63.
				netStream.WriteByte(TELEGRAM_VERSION);
				netStream.WriteByte(TELEGRAM_USER_LINK_IDENTIFIER);
				netStream.Write(BitConverter.GetBytes(payloadBytes.Length), 0, sizeof(Int32));
				netStream.Write(payloadBytes, 0, payloadBytes.Length);

				dtStart = DateTime.Now;

				var reply = new byte[] { TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR }; // 99 = other exception / error
				netStream.ReadTimeout = externalListeningMaxMsMsgSendReply - (int)DateTime.Now.Subtract(dtStart).TotalMilliseconds;
				if (netStream.Read(reply, 0, 1) == 0) throw new Exception("End of stream");
				// Only 0 passes; any other byte, listed or not, throws, e.g. 3 gives "JHLI3".
				switch (reply[0]) {
					case TELEGRAM_SPEC_REPLY_VAL_OK: break;
					case TELEGRAM_SPEC_REPLY_VAL_WRONG_TEL_VERSION:
					case TELEGRAM_SPEC_REPLY_VAL_WRONG_SND_RCV_ID:
					case TELEGRAM_SPEC_REPLY_VAL_WRONG_CHECKSUM:
					case TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV:
					default:
						throw new Exception("JHLI" + reply[0]);
				}
			}
			finally {
				try {
					if (tcpClient != null) {
						tcpClient.Client.Shutdown(SocketShutdown.Both);
						tcpClient.Close();
					}
				}
				catch { }
				tcpClient = null;
			}
		}
	}
}
