/*
 * Queues outbound messages and delivers them over TCP to one remote host:port from a background
 * thread started in the constructor. Callers enqueue with addMessageToOutboundQueue, which pulses
 * the worker. The worker empties the queue under the lock, then sends each message outside it,
 * after rewriting sender and recipient names between local and remote forms. Failed sends become
 * an error number, and when a recipient sits at this endpoint, the original sender gets a
 * fire-and-forget report. exitThread sets a volatile flag and pulses so the waiting worker
 * returns.
 */
using LogistikInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace LogistikInterfaceMainMain
{
class LIMainTcpIpSender
{
    /// <summary>
    /// Command name of the failure report sent back to the original sender.
    /// </summary>
    private const String OUTBOUND_FAILURE_INFO_MSG_NAME = "tcpIpMelvaZaFrameworkSendProblemReport";

    /// <summary>
    /// Holds LIMessage objects and also serves as the lock and Monitor object shared by callers and
    /// the worker thread.
    /// </summary>
    private System.Collections.Queue externalMessagesOutboundQueue;
    private String hostCollonPort;
    private String host;
    private Int32 port;
    /// <summary>
    /// Volatile so the unlocked check at the top of the worker loop sees a value set from another
    /// thread.
    /// </summary>
    private volatile bool wasExitReceivedExitThread;

    public LIMainTcpIpSender(String hostCollonPort)
    {
        this.hostCollonPort = hostCollonPort;
        this.host = hostCollonPort.Substring(0, hostCollonPort.LastIndexOf(":"));
        this.port = Convert.ToInt32(hostCollonPort.Substring(hostCollonPort.LastIndexOf(":") + 1));

        // create buffer queue
        this.externalMessagesOutboundQueue = new Queue(10);

        Thread tmpThread;
        // The worker runs as soon as the object is constructed, under the culture from
        // LIStaticHelpers.
        tmpThread = new Thread(this.workingMethodOutboundExternalPassing) { CurrentCulture = LIStaticHelpers.culture };
        tmpThread.SetApartmentState(ApartmentState.STA);
        tmpThread.Start();
    }

    public void exitThread()
    {
        // The flag is set before pulsing, so a worker woken from Wait re-tests its loop condition
        // and sees it.
        wasExitReceivedExitThread = true;
        lock (this.externalMessagesOutboundQueue)
        {
            System.Threading.Monitor.PulseAll(this.externalMessagesOutboundQueue);
        }
    }

    public void addMessageToOutboundQueue(LIMessage msg)
    {
        lock (externalMessagesOutboundQueue)
        {
            this.externalMessagesOutboundQueue.Enqueue(msg);
            // Wakes the worker if it is waiting on an empty queue.
            System.Threading.Monitor.PulseAll(this.externalMessagesOutboundQueue);
        }
    }

    private void workingMethodOutboundExternalPassing()
    {
        Object[] localMessagesWaitingForDispatch;
        String msgAsString;
        int errorNumber;
        while (true)
        {
            if (this.wasExitReceivedExitThread)
            {
                return;
            }
            lock (externalMessagesOutboundQueue)
            {
                // Waits only while the queue is empty and no exit was requested. The loop re-tests
                // after each wake-up.
                while (externalMessagesOutboundQueue.Count == 0 && !wasExitReceivedExitThread)
                {
                    System.Threading.Monitor.Wait(externalMessagesOutboundQueue);
                }

                if (wasExitReceivedExitThread)
                {
                    // Leaves the loop at once, so messages still queued are not sent.
                    break;
                }

                // Snapshot and clear happen together under the lock, so network sends run without
                // blocking producers.
                localMessagesWaitingForDispatch = externalMessagesOutboundQueue.ToArray();
                externalMessagesOutboundQueue.Clear();
            }
            foreach (LIMessage msgToSend in localMessagesWaitingForDispatch)
            {
                try
                {
                    msgAsString = getExternalInternalNameExchangePreparedStringVersionOfMessageForOutbound(msgToSend);

                    LIMainTcpIp.sendOutboundMessage(this.host, this.port, msgAsString);
                }
                catch (Exception e)
                {
                    // A message such as "MELVAZA12" yields error number 12. Other exceptions get
                    // the generic code and are logged.
                    if (e.Message.StartsWith("MELVAZA"))                                  // melvaza-general-exception-protocol from outbound failures - value will be protocol exception no 
                    {
                        errorNumber = Convert.ToInt32(e.Message.Substring("MELVAZA".Length));
                    }
                    else
                    {
                        errorNumber = LIMain.OUTBOUND_FAILURE_INFO_MSG_OTHER_ERROR;
                        LIMainFrame.runningMain.submitMessage(new LIMessage("main_F0E54FF3", new String[0], new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)), LIMessageKind.fire_and_forget, e.Message));
                    }
                    // A report is made only when a recipient is addressed at this endpoint.
                    if (isExternalSocketDirectRecipientOfMessage(msgToSend))                                     // only if sender would have been able to receive messages directly from receiver
                    {
                        sendOutboundErrorInfoMessage(errorNumber, msgToSend.sender, msgToSend.msgId, msgToSend);
                    }
                }
            }
        }
    }

    private bool isExternalSocketDirectRecipientOfMessage (LIMessage msgToSend)
    {
        if (msgToSend.recipients == null)
        {
            return false;
        }
        foreach (String singleRecipient in msgToSend.recipients)
        {
            if (singleRecipient.EndsWith("@" + this.hostCollonPort))
            {
                return true;
            }
        }
        return false;
    }

    private void sendOutboundErrorInfoMessage(Int32 errorStatus, String receiver, Int32 originalMsgId, LIMessage originalLiMessage)
    {
        // No report is produced when the receiver is one of these two names.
        if (!receiver.Equals("main_F0E54FF3") && !receiver.Equals("compframe_34BAFDE2"))
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage("main_F0E54FF3", 
                                                                new String[] { receiver }, 
                                                                LIMainTcpIpSender.OUTBOUND_FAILURE_INFO_MSG_NAME, 
                                                                new LIMessageCommandVersion(1, 0),
                                                                LIMessageKind.fire_and_forget, 
                                                                new Object[] { errorStatus, this.hostCollonPort, originalLiMessage.msgId, originalLiMessage }));
        }
    }

    private String getExternalInternalNameExchangePreparedStringVersionOfMessageForOutbound(LIMessage msg)
    {
        // we don't want to prefer using clone() but want ExchangePreparedStringVersion but without data set ...
        LIMessage localCloneOfMsg = msg.cloneExceptDataPointer();
        // Names are translated on the result of cloneExceptDataPointer, which is then serialized
        // to XML.
        localCloneOfMsg.sender = helperExternalInternalOnSingleItem(localCloneOfMsg.sender);
        for (int i = 0; i < localCloneOfMsg.recipients.Length; i++)
        {
            localCloneOfMsg.recipients[i] = helperExternalInternalOnSingleItem(localCloneOfMsg.recipients[i]);
        }
        if (localCloneOfMsg.ccRecipients != null)
        {
            for (int i = 0; i < localCloneOfMsg.ccRecipients.Length; i++)
            {
                localCloneOfMsg.ccRecipients[i] = helperExternalInternalOnSingleItem(localCloneOfMsg.ccRecipients[i]);
            }
        }

        return localCloneOfMsg.getXmlVersionOfNode();
    }

    private string helperExternalInternalOnSingleItem(string compNameToWorkOn)
    {
        // routine can only be called as LIMain is initialized. therefore LogistikInterfaceMain is set and cast is possible

        if (compNameToWorkOn.EndsWith("@" + this.hostCollonPort))
        {
            return compNameToWorkOn.Substring(0, compNameToWorkOn.Length - this.hostCollonPort.Length - 1);
        }
        if (LIMainFrame.runningMain.isComponentNameLocal(compNameToWorkOn))
        {
            // A local name like "comp" becomes "comp@" plus own IP, a colon and the external
            // listening port.
            return compNameToWorkOn + "@" + ((LIMain)LIMainFrame.runningMain).ownIp + ":" + LIMainTcpIp.externalListeningPort.ToString();
        }
        // Names that are neither at this endpoint nor local pass through unchanged.
        return compNameToWorkOn;
    }
}
}
