/*
 * Carries XML text messages over TCP in both directions, framed by a six-byte header and answered
 * by a single reply byte. sendOutboundMessage connects within a time budget, retrying as needed,
 * writes the header and the UTF-8 payload, then waits for the reply byte and throws unless it
 * reports success. workingMethodInboundExternalPassing binds a listener on externalListeningPort
 * and serves one connection at a time. For each connection it reads and checks the same frame,
 * passes the text to the running LIMain and writes back a reply byte. The four public static
 * settings start at -1 and must be assigned before either method is used; both loops poll
 * main.wasExitReceivedExitAllThreads to stop.
 */
using LogistikInterface;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace LogistikInterfaceMainMain
{
public class LIMainTcpIp
{
    /// <summary>
    /// Port the inbound listener binds on every interface; the sender side takes its port as a
    /// parameter instead.
    /// </summary>
    public static int externalListeningPort = -1;
    /// <summary>
    /// Total milliseconds allowed to receive the header and payload of one inbound telegram,
    /// counted from the moment the connection is accepted.
    /// </summary>
    public static int externalListeningMaxMsMsgReceive = -1;
    /// <summary>
    /// Milliseconds the sender waits for the receiver's one-byte reply after the payload has been
    /// written.
    /// </summary>
    public static int externalListeningMaxMsMsgSendReply = -1;
    /// <summary>
    /// Total milliseconds shared by all connect attempts of one send; while it stays at -1 or 0 the
    /// connect loop never runs and the send fails at once with the host-not-available code.
    /// </summary>
    public static int externalListeningMaxMsMsgSendConnect = -1;

    private const int INBOUND_THREAD_SLEEPING_MS_SHORT = 20;
    private const int INBOUND_THREAD_SLEEPING_MS_LONG = 100;
    /// <summary>
    /// Cap on the first payload buffer, so a large declared length does not reserve all of its
    /// memory before any bytes arrive.
    /// </summary>
    private const int INBOUND_BUFFER_BYTES_INITIAL = 65536;
    /// <summary>
    /// Code appended to the exception text when no connection could be made; it differs from every
    /// reply-byte value, so callers can tell it apart from a receiver's answer.
    /// </summary>
    private const int OUTBOUND_FAILURE_INFO_MSG_HOST_NOT_AVAILABLE = 100;

    /// <summary>
    /// The decoded payload must begin and end with exactly these strings, so leading or trailing
    /// whitespace makes it rejected.
    /// </summary>
    private const string INBOUND_MSG_START = "<LogistikInterface_Message";
    private const string INBOUND_MSG_END = "</LogistikInterface_Message>";

    private const byte TELEGRAM_VERSION = 2;
    private const byte TELEGRAM_USER_LINK_IDENTIFIER = 183;
    /// <summary>
    /// Reply byte values, shared by both directions: the receiver writes one of them, and the
    /// sender treats anything other than 0 as failure.
    /// </summary>
    private const byte TELEGRAM_SPEC_REPLY_VAL_OK = 0;
    private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_TEL_VERSION = 1;
    private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_SND_RCV_ID = 2;
    private const byte TELEGRAM_SPEC_REPLY_VAL_WRONG_CHECKSUM = 3;
    private const byte TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV = 4;
    private const byte TELEGRAM_SPEC_REPLY_VAL_PAYLOAD_NOT_OK = 5;
    private const byte TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR = 99;

    /// <summary>
    /// Private constructor, since every member is static.
    /// </summary>
    private LIMainTcpIp()
    {
    }

    /// <summary>
    /// Opens a connection, sends one framed payload and returns normally only if the receiver
    /// answers with the OK byte. Every failure is thrown as an exception, and the finally block
    /// always tears the socket down.
    /// </summary>
    public static void sendOutboundMessage(String host, Int32 port, String payload)
    {
        TcpClient client = null;
        try
        {
            client = new TcpClient();
            // Linger on with timeout zero makes Close reset the connection immediately instead of
            // leaving it to drain.
            client.LingerState = new LingerOption(true, 0);

            bool connected = false;

            DateTime startTime;
            startTime = DateTime.Now;
            // Retries until connected or the connect budget is used up; every attempt waits only
            // for the time still remaining.
            while (connected == false && DateTime.Now.Subtract(startTime).TotalMilliseconds < LIMainTcpIp.externalListeningMaxMsMsgSendConnect)
            {
                try
                {
                    try
                    {
                        IAsyncResult ar = client.BeginConnect(host, port, null, null);
                        System.Threading.WaitHandle connTimeOutWaitHandle = ar.AsyncWaitHandle;
                        try
                        {
                            // The wait gets the remaining budget. Example: with 3000 ms configured
                            // and a first attempt refused after 200 ms, the second attempt waits
                            // at most about 2800 ms.
                            if (!connTimeOutWaitHandle.WaitOne(LIMainTcpIp.externalListeningMaxMsMsgSendConnect - (Int32)DateTime.Now.Subtract(startTime).TotalMilliseconds, false))
                            {
                                client.Close();
                                throw new TimeoutException();
                            }
                            client.EndConnect(ar);
                        }
                        finally
                        {
                            connTimeOutWaitHandle.Close();
                        }
                    }
                    catch (SocketException e)
                    {
                        // Per the comment below, 10035 means the connect is still in progress; the
                        // socket gets a 100 ms write poll, and if it becomes writable the attempt
                        // counts as connected.
                        if (e.ErrorCode == 10035)
                        {
                            // "would block" - asynchron not ready yet - wait 100 msec, try again

                            if (!client.Client.Poll(100000, SelectMode.SelectWrite))
                            {
                                client.Close();
                                throw new Exception("The host failed to connect");
                            }
                        }
                        else
                        {
                            client.Close();
                            throw;
                        }
                    }
                    // Reached after EndConnect succeeds or after the would-block poll reports the
                    // socket writable.
                    connected = true;
                }
                catch
                {
                    // Any failed attempt discards the client and builds a fresh one with the same
                    // linger setting, because a closed TcpClient cannot be connected again.
                    connected = false;
                    try
                    {
                        client.Close();
                    }
                    catch
                    {
                    }
                    client = new TcpClient();
                    client.LingerState = new LingerOption(true, 0);
                }
                if (!connected)
                {
                    // Leaves the loop here rather than starting another attempt with no time left.
                    if (DateTime.Now.Subtract(startTime).TotalMilliseconds >= LIMainTcpIp.externalListeningMaxMsMsgSendConnect)
                    {
                        break;
                    }
                }
            }
            if (!connected)
            {
                throw new Exception("MELVAZA" + OUTBOUND_FAILURE_INFO_MSG_HOST_NOT_AVAILABLE.ToString());
            }

            byte[] payloadBytes = System.Text.Encoding.UTF8.GetBytes(payload);
            NetworkStream networkStream = client.GetStream();
            // Header layout matches the inbound parser: version byte, link identifier byte, then
            // the payload length as four bytes and the UTF-8 payload. Example: "abc" becomes 2,
            // 183, the length 3 written by BitConverter, then the three bytes.
            networkStream.WriteByte(TELEGRAM_VERSION);
            networkStream.WriteByte(TELEGRAM_USER_LINK_IDENTIFIER);
            networkStream.Write(BitConverter.GetBytes(payloadBytes.Length), 0, 4);
            networkStream.Write(payloadBytes, 0, payloadBytes.Length);

            // The clock restarts here, so the reply timeout is close to the full
            // externalListeningMaxMsMsgSendReply no matter how long connecting took.
            startTime = DateTime.Now;
            // Pre-filled with the other-error value, although the zero-byte read below throws
            // before the switch is reached.
            byte[] specReplyByte = new byte[1] { TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR };
            networkStream.ReadTimeout = LIMainTcpIp.externalListeningMaxMsMsgSendReply - (Int32)DateTime.Now.Subtract(startTime).TotalMilliseconds;
            if (networkStream.Read(specReplyByte, 0, 1) == 0)
            {
                throw new Exception("End of stream");
            }
            // Only 0 returns normally; every listed code and any unknown byte throws with the
            // byte's value appended to the message text.
            switch (specReplyByte[0])
            {
                case TELEGRAM_SPEC_REPLY_VAL_OK:
                    break;

                case TELEGRAM_SPEC_REPLY_VAL_WRONG_TEL_VERSION:
                case TELEGRAM_SPEC_REPLY_VAL_WRONG_SND_RCV_ID:
                case TELEGRAM_SPEC_REPLY_VAL_WRONG_CHECKSUM:
                case TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV:
                case TELEGRAM_SPEC_REPLY_VAL_PAYLOAD_NOT_OK:
                case TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR:
                default:
                    throw new Exception("MELVAZA" + specReplyByte[0].ToString());
            }
        }
        finally
        {
            // Shutdown, Disconnect and Close run in order; any of them may throw on a socket that
            // was never connected, so failures are swallowed.
            try
            {
                if (client != null)
                {
                    client.Client.Shutdown(SocketShutdown.Both);
                    client.Client.Disconnect(false);
                    client.Close();
                }
            }
            catch
            {
            }
            client = null;
        }
    }

    /// <summary>
    /// Blocking loop that serves inbound telegrams one at a time. It returns when the exit flag is
    /// seen, or at once if the port cannot be bound and external listening is mandatory.
    /// </summary>
    public static void workingMethodInboundExternalPassing()
    {
        var main = (LIMain)LIMainFrame.runningMain;

        System.Net.Sockets.TcpListener listener = null;
        // Makes sure a run of consecutive bind failures logs only one error instead of one every
        // 100 ms.
        bool bufferLastTimeFailure = false;

        // If the exit flag is set before a bind succeeds, listener stays null and the main loop
        // below stops on its first pass.
        while (listener == null && !main.wasExitReceivedExitAllThreads)
        {
            try
            {
                listener = new TcpListener(IPAddress.Any, externalListeningPort);
                listener.Start();
                if (main.isDetailedLoggingActive())
                {
                    main.submitMessage(new LIMessage("main_F0E54FF3", new string[0], new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)), LIMessageKind.fire_and_forget, "Main created general listener on port: " + externalListeningPort.ToString()));
                }
            }
            catch
            {
                if (!bufferLastTimeFailure)
                {
                    main.submitMessage(new LIMessage("main_F0E54FF3", new string[0], new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)), LIMessageKind.fire_and_forget, "Main could not create general listener on port: " + externalListeningPort.ToString()));
                    bufferLastTimeFailure = true;
                }
                listener = null;
                // A mandatory port that cannot be bound shows a warning, asks the whole
                // application to exit and ends this method without retrying.
                if (main.isExternalListeningMandatory)
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "PortNotAvailableError").Replace("%1", externalListeningPort.ToString()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    main.submitMessage(LIMessage.getExitMessage());
                    return;
                }
                Thread.Sleep(INBOUND_THREAD_SLEEPING_MS_LONG);
            }
        }

        System.Net.Sockets.TcpClient tcpClient = null;
        System.Net.Sockets.NetworkStream networkStream = null;
        
        String xmlString = String.Empty;
        DateTime startTime;
        Int32 noOfBytes;
        Int32 readBytes;
        byte[] dataIn = null;

        while (true)
        {
            // The try around Stop also absorbs the case where listener was never created.
            if (main.wasExitReceivedExitAllThreads == true)
            {
                try
                {
                    listener.Stop();
                }
                catch
                {
                }
                listener = null;
                break;
            }
            try
            {
                // Pending does not block, so the loop can notice the exit flag every 20 ms while
                // idle instead of waiting inside AcceptTcpClient.
                if (listener.Pending())
                {
                    tcpClient = listener.AcceptTcpClient();
                    startTime = DateTime.Now;

                    try
                    {
                        tcpClient.Client.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
                        networkStream = tcpClient.GetStream();

                        // TCP-based protocol version 2:
                        // 1st byte: telegram version (always: 2)
                        // 2nd byte: user link identifier, current version uses decimal value 183 
                        // 3rd byte: length of payload LSB 
                        // 4th byte: length of payload 
                        // 5th byte: length of payload 
                        // 6th byte: length of payload MSB 
                        // 7th byte +: payload (in xml text format encoded in UTF-8)
                        //
                        // control datagram from receiver to sender with one byte representing the spec-reply value

                        byte[] dataInSizeHeader = new byte[6];
                        noOfBytes = 0;
                        // Read may return fewer bytes than requested, so it is repeated until all
                        // six header bytes are in, the receive budget is spent, or exit is
                        // requested.
                        while ((noOfBytes < dataInSizeHeader.Length) && (DateTime.Now.Subtract(startTime).TotalMilliseconds < LIMainTcpIp.externalListeningMaxMsMsgReceive) && (main.wasExitReceivedExitAllThreads == false))
                        {
                            // Each read gets only the time left from the shared budget; a read
                            // that times out throws and ends in the catch below, which answers
                            // with the other-error byte.
                            networkStream.ReadTimeout = LIMainTcpIp.externalListeningMaxMsMsgReceive - (Int32)DateTime.Now.Subtract(startTime).TotalMilliseconds;
                            readBytes = networkStream.Read(dataInSizeHeader, noOfBytes, dataInSizeHeader.Length - noOfBytes);
                            if (readBytes == -1)
                            {
                                // no data available yet
                                System.Threading.Thread.Sleep(INBOUND_THREAD_SLEEPING_MS_SHORT);
                            }
                            else if (readBytes == 0)
                            {
                                throw new Exception("End of stream while reading header");
                            }
                            else
                            {
                                noOfBytes += readBytes;
                            }
                        }
                        // Leaving the outer loop here still runs the finally block, which closes
                        // this connection.
                        if (main.wasExitReceivedExitAllThreads)
                        {
                            break;
                        }
                        // Each validation failure writes its specific reply byte before throwing.
                        // The catch then tries to add the other-error byte, but the sender reads
                        // only the first byte.
                        if (noOfBytes != dataInSizeHeader.Length)
                        {
                            networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV);
                            throw new Exception("Timeout while reading header");
                        }
                        if (dataInSizeHeader[0] != TELEGRAM_VERSION)
                        {
                            networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_WRONG_TEL_VERSION);
                            throw new Exception("Header version invalid");
                        }
                        if (dataInSizeHeader[1] != TELEGRAM_USER_LINK_IDENTIFIER)
                        {
                            networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_WRONG_SND_RCV_ID);
                            throw new Exception("Link ident invalid");
                        }

                        // Payload length is read from header bytes 2 to 5 with BitConverter. A
                        // negative value makes the array allocation below throw, which ends in the
                        // other-error reply.
                        Int32 noOfBytesTotalPayload = BitConverter.ToInt32(dataInSizeHeader, 2);
                        // The buffer grows with the bytes that arrive, not at once to the length
                        // that the sender declares.
                        dataIn = new byte[Math.Min(noOfBytesTotalPayload, INBOUND_BUFFER_BYTES_INITIAL)];
                        xmlString = String.Empty;
                        noOfBytes = 0;
                        // The length 0 skips this loop and leaves an empty buffer, which decodes
                        // to an empty string and is answered with the payload-not-OK byte.
                        while ((noOfBytes < noOfBytesTotalPayload) && (DateTime.Now.Subtract(startTime).TotalMilliseconds < LIMainTcpIp.externalListeningMaxMsMsgReceive) && (main.wasExitReceivedExitAllThreads == false))
                        {
                            // The buffer doubles each time it fills, capped at the declared
                            // length. Example: a 200000-byte payload grows from 65536 to 131072
                            // and then to 200000.
                            if (noOfBytes == dataIn.Length)
                            {
                                Array.Resize(ref dataIn, (Int32)Math.Min(2L * dataIn.Length, noOfBytesTotalPayload));
                            }
                            networkStream.ReadTimeout = LIMainTcpIp.externalListeningMaxMsMsgReceive - (Int32)DateTime.Now.Subtract(startTime).TotalMilliseconds;
                            readBytes = networkStream.Read(dataIn, noOfBytes, dataIn.Length - noOfBytes);
                            if (readBytes == -1)
                            {
                                // no data available yet
                                System.Threading.Thread.Sleep(INBOUND_THREAD_SLEEPING_MS_SHORT);
                            }
                            else if (readBytes == 0)
                            {
                                throw new Exception("End of stream while reading data");
                            }
                            else
                            {
                                noOfBytes += readBytes;
                            }
                        }
                        if (main.wasExitReceivedExitAllThreads)
                        {
                            break;
                        }
                        // Once all bytes are in, the buffer length equals the declared payload
                        // length, so decoding the whole buffer below covers exactly the payload.
                        if (noOfBytes != noOfBytesTotalPayload)
                        {
                            networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_TIMEOUT_TEL_RCV);
                            throw new Exception("Timeout while reading data");
                        }
                        else
                        {
                            // data received -> process 
                            xmlString = System.Text.Encoding.UTF8.GetString(dataIn, 0, dataIn.Length);
                            // The && short-circuits, so processReceivedInboundTelegram runs only
                            // for text with the expected start and end tags, and its result alone
                            // decides between OK and payload-not-OK.
                            if ((!xmlString.Equals(String.Empty)) &&
                                xmlString.StartsWith(INBOUND_MSG_START) &&
                                xmlString.EndsWith(INBOUND_MSG_END) &&
                                main.processReceivedInboundTelegram(xmlString))
                            {
                                networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_OK);
                            }
                            else
                            {
                                networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_PAYLOAD_NOT_OK);
                            }
                        }
                    }
                    catch
                    {
                        // Any exception in the telegram handling, including one thrown after a
                        // specific reply was written, gets a best-effort other-error byte.
                        try
                        {
                            networkStream.WriteByte(TELEGRAM_SPEC_REPLY_VAL_OTHER_ERROR);
                        }
                        catch
                        {
                        }
                    }
                    finally
                    {
                        // Zero linger resets the connection right away, so the next pending client
                        // can be accepted without waiting for this one to close gracefully.
                        if (tcpClient != null)
                        {
                            try
                            {
                                tcpClient.Client.LingerState = new LingerOption(true, 0);
                                tcpClient.Client.Close();
                                tcpClient.Close();
                            }
                            catch
                            {
                            }
                        }
                        tcpClient = null;
                        dataIn = null;
                    }
                }
                else
                {
                    // no connection pending (waiting for client to connect)
                    System.Threading.Thread.Sleep(INBOUND_THREAD_SLEEPING_MS_SHORT);
                }
            }
            catch
            {
                // A failure of Pending or AcceptTcpClient is taken as a broken listener: a new one
                // is bound, retrying every 100 ms and logging one error per run of failures.
                // Unlike the first bind, this retry does not exit the application when listening
                // is mandatory.
                listener = null;
                bufferLastTimeFailure = false;
                while (listener == null && !main.wasExitReceivedExitAllThreads)
                {
                    try
                    {
                        listener = new TcpListener(IPAddress.Any, externalListeningPort);
                        listener.Start();
                        if (main.isDetailedLoggingActive())
                        {
                            main.submitMessage(new LIMessage("main_F0E54FF3", new string[0], new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)), LIMessageKind.fire_and_forget, "Main re-created general listener on port: " + externalListeningPort.ToString()));
                        }
                    }
                    catch
                    {
                        if (!bufferLastTimeFailure)
                        {
                            main.submitMessage(new LIMessage("main_F0E54FF3", new string[0], new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)), LIMessageKind.fire_and_forget, "Main could not re-create general listener on port: " + externalListeningPort.ToString()));
                            bufferLastTimeFailure = true;
                        }
                        listener = null;
                        // wait a while for OS to free port when trying to reaccess tcp socket
                        Thread.Sleep(INBOUND_THREAD_SLEEPING_MS_LONG);
                    }
                }
            }
        }
    }
}
}
