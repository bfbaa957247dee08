namespace EvvaDor
{
	/// <summary>
	/// Wraps the serial state machine. It adds and checks the XOR checksum, sorts truck telegrams
	/// into replies and information, and keeps one pending command plus at most one overwrite
	/// command.
	/// </summary>
	public class SM_Wrapper_Serial
	{
		public bool iniUseChecksum;
		public byte iniMessageStartFlag;
	
		// iniRs232Component
		public string iniRs232Component = string.Empty;

		// ------------------------
		// Rs232 handler
		// ------------------------

		#region Rs232 handler

		// Statemachine trigger signals
		private const int TRIGGER_WAKE_UP = 14;
		/// <summary>
		/// These signal numbers must match the ones the serial state machine expects.
		/// </summary>
		private const int TRIGGER_RS232SEND_SUCCESS = 15;
		private const int TRIGGER_RS232SEND_ERROR = 16;
		private const int TRIGGER_RECEIVE_TRUCK_REPLY = 17;
		private const int TRIGGER_REQUEST_TRUCK_RESEND = 18;
		private const int TRIGGER_WAIT_FOR_NDI_REPLY = 19;
		private const int TRIGGER_RESET_TO_IDLE = 20;
		private const int TRIGGER_RECEIVE_TRUCK_INFORMATION = 21;

		// Statemachine
		private LogistikInterface.Statemachines.LIStateFramework stateFramework;
		private LogistikInterface.Statemachines.SM_Serial sm;

		// Save data to send to truck
		private byte[] toSend;
		private byte[] toSendOverwritePosition;
		private byte[] lastReceivedTruckReply;
		private byte[] lastReceivedTruckInfo;

		// InternalName
		private string internalName;

		// Sending timeout max value
		private int sendingTimeoutInMilliSec;

		// Message spec settings
		private int MESSAGE_SPEC_RS232_REPLY_SUCCESS;
		/// <summary>
		/// MESSAGE_SPEC_RS232_REPLY_SUCCESS is never assigned, so it keeps the default 0.
		/// </summary>
		private int MESSAGE_SPEC_RS232_REPLY_INVALID = 1;
		private int MESSAGE_SPEC_RS232_REPLY_PORT_NOT_OPEN = 2;
		private int MESSAGE_SPEC_RS232_REPLY_OTHER_ERROR = 99;

		// Message ids
		private int openRS232SendRequestLIMsgID = -1;

		// Command number for repeated reply
		private int MESSAGE_SPEC_TRUCK_COMMAND_REPEAT_REPLY = 24;

		/**
		 * Constructor
		 */
		public SM_Wrapper_Serial(int sendingTimeoutInMilliSec, LogistikInterface.Statemachines.LIStateFramework stateFramework, LogistikInterface.Statemachines.TimerEventHandler timerEventHandler)
		{
			// save state framework
			this.stateFramework = stateFramework;

			// Create statemachine
			this.sm = new LogistikInterface.Statemachines.SM_Serial();

			// Set timeout
			this.sendingTimeoutInMilliSec = sendingTimeoutInMilliSec;
			// A timeout of zero or below becomes int.MaxValue for the state machine.
			// sm_checkSendingTimeout also returns early in that case, so no timeout is ever
			// reported.
			this.sm.internalVariables.sendingTimeout = sendingTimeoutInMilliSec <= 0 ? int.MaxValue : sendingTimeoutInMilliSec;

			// Add event handler
			this.sm.sendOutToPort += new LogistikInterface.Statemachines.ActionEventHandler(sm_sendOutToPort);
			this.sm.processRS232Error += new LogistikInterface.Statemachines.ActionEventHandler(sm_processRS232Error);

			this.sm.triggerReplyInMainSM += new LogistikInterface.Statemachines.ActionEventHandler(sm_triggerReplyInMainSM);
			this.sm.triggerInformationInMainSM += new LogistikInterface.Statemachines.ActionEventHandler(sm_triggerInformationInMainSM);
			this.sm.setOverwriteActive += new LogistikInterface.Statemachines.ActionEventHandler(sm_setOverwriteActive);
			this.sm.resetStatemachine += new LogistikInterface.Statemachines.ActionEventHandler(sm_resetStatemachine);
			this.sm.logMissingRS232SendReply += new LogistikInterface.Statemachines.ActionEventHandler(sm_logMissingRS232SendReply);
			this.sm.logUnexpectedReplyReceival += new LogistikInterface.Statemachines.ActionEventHandler(sm_logUnexpectedReplyReceival);
			this.sm.sendOutTruckRepeatAnswerToPort += new LogistikInterface.Statemachines.ActionEventHandler(sm_sendOutTruckRepeatAnswerToPort);

			// Handle sending timeout
			this.sm.checkSendingTimeout += new LogistikInterface.Statemachines.ActionEventHandler(sm_checkSendingTimeout);

			// Handle timer events
			this.sm.TimerEvent += timerEventHandler;

			// Start statemachine, add to list
			this.stateFramework.addStatemachine(this.sm);
		}

		private void sm_sendOutToPort(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Reset the sm, if we detect that no data/invalid data is present (just playing safe)
			if (toSend == null || toSend.Length == 0)
			{
				sm_resetStatemachine(sm, null);
				return;
			}

			// Send to truck
			sendMessageToTruck(toSend);
		}

		private void sm_processRS232Error(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			try
			{
				if (param != null)
				{
					// The cast throws if param is not a boxed int. The catch turns that into a
					// detailed log entry.
					int error = (int)param;

					submitErrorLog("The rs232Send reply had a problem and sent us: " + error.ToString());
				}
			}
			catch
			{
				submitDetailedLog("Error at RS232 ERROR processing. Could not cast the given parameter.");
			}
		}

		private void sm_triggerReplyInMainSM(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Reset sent data
			toSend = null;

			// Check if we have a received reply to send out
			if (lastReceivedTruckReply == null || lastReceivedTruckReply.Length == 0)
			{
				submitErrorLog("Serial-Satemachine triggered handle to sendReply out, but lastReceivedTruckReply is not set.");
				return;
			}

			// Sanity check
			if (ReceivedTruckReply == null)
			{
				return;
			}

			// The first byte is the command number, and the whole telegram is passed along with
			// it.
			ReceivedTruckReply(lastReceivedTruckReply[0], lastReceivedTruckReply);
		}

		private void sm_triggerInformationInMainSM(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Check if we have a received reply to send out
			if (lastReceivedTruckInfo == null || lastReceivedTruckInfo.Length == 0)
			{
				submitErrorLog("Serial-Satemachine triggered handle to sendInformation out, but lastReceivedTruckInfo is not set.");
				return;
			}

			// Sanity check
			if (ReceivedTruckInformation == null)
			{
				return;
			}

			ReceivedTruckInformation(lastReceivedTruckInfo[0], lastReceivedTruckInfo);
		}

		private void sm_setOverwriteActive(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// When an overwrite is waiting, the old reply belongs to the replaced command and is
			// dropped. The overwrite then becomes the command to send, or null if there was none.
			if (toSendOverwritePosition != null)
			{
				lastReceivedTruckReply = null;
			}

			toSend = toSendOverwritePosition;
			toSendOverwritePosition = null;
		}

		private void sm_resetStatemachine(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Reset statemachine if it was running
			if (sm != null && sm.isRunning())
			{
				// Reset local variables
				resetStatemachineVariables();

				sm.stop();
				sm.start();
			}
		}

		private void sm_logMissingRS232SendReply(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			submitErrorLog("Error - We are missing the RS232Send-reply. Will now go to general RS232-error state.");
		}

		private void sm_logUnexpectedReplyReceival(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			string reply;

			if (lastReceivedTruckReply == null || lastReceivedTruckReply.Length == 0)
			{
				reply = "[null]";
			}
			else
			{
				reply = lastReceivedTruckReply[0].ToString();
			}

			submitDetailedLog("An unexpected reply was received in idle mode. Reply was: " + reply);
		}

		private void sm_sendOutTruckRepeatAnswerToPort(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			sendCommandNumberMessageToTruck(MESSAGE_SPEC_TRUCK_COMMAND_REPEAT_REPLY);
		}

		private void sm_checkSendingTimeout(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// With timeouts turned off, this callback does nothing.
			if (sendingTimeoutInMilliSec <= 0)
			{
				return;
			}

			// Found timeout
			submitErrorLog("Timeout while sending.");

			// Signal main-sm
			OnSendingTimeout();

			// Reset and go to idle mode
			resetStatemachineVariables();
			sm.trigger(TRIGGER_RESET_TO_IDLE);
		}

		/**
		 * Used from main-sm for sending short commands
		 */
		public void rs232_StartSendingShortCommandToTruck(int cmd)
		{
			// Convert to array of bytes
			byte[] arr = new byte[] { System.Convert.ToByte(cmd) };

			// Short commands go through the same busy and overwrite logic as long ones.
			// Convert.ToByte throws for values outside 0 to 255.
			rs232_StartSendingLongCommandToTruck(arr);
		}

		/**
		 * Use to send a destination to the truck and give txt input / confirm txt input
		 */
		public void rs232_StartSendingNavigationDisplayIcon(byte[] data)
		{
			// Check if truck is busy
			if (sm.internalVariables.truckBusy == 1)
			{
				submitLog("Skipping navigationDisplayIcon because truck is busy.");
				return;
			}

			// Sent directly, not stored in toSend; the machine waits in the navigation display
			// exchange, which returns to idle on the reply, an error or a timeout.
			sendMessageToTruck(data);
			sm.trigger(TRIGGER_WAIT_FOR_NDI_REPLY);
		}

		/**
		 * Used from main-sm to communicate to serial sm
		 */
		public void rs232_StartSendingLongCommandToTruck(byte[] data)
		{
			// Check if ignorable
			if (data == null || data.Length == 0)
			{
				return;
			}

			// Save
			sm.internalVariables.aborted = 0;
			if (sm.internalVariables.truckBusy == 0)
			{
				// Save data
				toSend = data;

				// Release overwrite
				sm.trigger(TRIGGER_WAKE_UP);
			}
			else
			{
				// If the same command is sent while we are busy, mark it as not an overwrite
				// (a new repeating client request was sent)
				if (toSend != null && System.Linq.Enumerable.SequenceEqual(toSend, data))
				{
					// Reset
					toSendOverwritePosition = null;
					sm.internalVariables.overwrite = 0;
				}
				else
				{
					// Save data as overwite
					toSendOverwritePosition = data;
					// Only one overwrite is kept. A later different command replaces the earlier
					// one.
					sm.internalVariables.overwrite = 1;
				}
			}
		}

		/**
		 * Used from main-sm
		 */
		public void rs232_AbortSendingCommand()
		{
			sm.internalVariables.aborted = 1;
		}

		/**
		 * Raw serial data processing
		 */
		public void processReceivedSerialInput(byte[] data)
		{
			// Check if ignorable
			if (data == null || data.Length == 0)
			{
				return;
			}

			// In checksum mode the last byte is the checksum over all the bytes before it. At
			// least one payload byte is needed, so the minimum length is 2.
			if (iniUseChecksum)
			{
				// Treat last byte as crc value
				if (data.Length < 2)
				{
					submitErrorLog("Received truck data with payload length < 2 in checksum mode, which is not enough data. Requesting truck to resend.");
					sm.trigger(TRIGGER_REQUEST_TRUCK_RESEND);
					return;
				}

				// Read checksum
				byte checksum = data[data.Length - 1];
				// The checksum byte is still part of data. It is left in the telegram that is
				// stored and passed on.
				byte calculatedChecksum = getXorCRC(data, data.Length - 1);

				// Check sum
				if (calculatedChecksum != checksum)
				{
					submitDetailedLog("Had a bad crc check, request a resend of the telegram.");
					sm.trigger(TRIGGER_REQUEST_TRUCK_RESEND);
					return;
				}
			}

			// Save datatype
			sm.internalVariables.lastReceivedTruckAnswer = data[0];

			// Check if information or reply
			int firstDataByte = data[0];
			switch (firstDataByte)
			{
				// Information
				case 21: // ready to work
				case 28: // enlight with location number
				case 36: // emergency stop version number
				case 38: // block terminal speed variants count
				case 39: // longer start press
				case 41: // load was lifted off the shelf
				case 43: // collection position
				case 44: // location number confirmation off
				case 45: // meter count request
				case 46: // drop location occupied sensor check
				case 51: // request for a meter pusher check
				case 98: // truck is jammed
					{
						// Save last message
						this.lastReceivedTruckInfo = data;

						// Trigger main sm
						sm.trigger(TRIGGER_RECEIVE_TRUCK_INFORMATION);
					}
					break;

				// There are cases where truck information is handled like a reply -> depend on busy state of the truck (=while sending)
				case 20: // position request truck to server
				case 48: // automatic position recognition
					{
						// Codes 20 and 48 count as information when the truck is idle and as a
						// reply while a send is in progress. Any other truckBusy value drops them.
						if (sm.internalVariables.truckBusy == 0)
						{
							// Save last message
							this.lastReceivedTruckInfo = data;

							// Trigger main sm
							sm.trigger(TRIGGER_RECEIVE_TRUCK_INFORMATION);
						}
						else if (sm.internalVariables.truckBusy == 1)
						{
							// Save as reply when truck is busy
							this.lastReceivedTruckReply = data;

							// Trigger main sm
							sm.trigger(TRIGGER_RECEIVE_TRUCK_REPLY);
						}
					}
					break;

				// Replies
				case 22: // accept new order and carry out
				case 23: // busy
				case 24: // repeat receipt request
				case 25: // reserved
				case 26: // unknown command
				case 27: // Only permitted in the protected zone
				case 29: // open positioning system
				case 30: // switching off the positioning system
				case 31: // completion of "deleting arrival of destination"
				case 32: // arrival at collection point completed
				case 33: // move the load up and pull the fork arm back
				case 34: // lift then move back
				case 35: // pulling the fork arm back only
				case 37: // Emergency stop confirmation
				case 40: // need long start press
				case 42: // open deposit point order accepted
				case 47: // start aborted
				case 49: // confirm text-input
				case 50: // confirm error code
				case 52: // freight is not detected on the forks
				case 53: // Freight detected after confirmation
				case 54: // jumper is moved
				case 55: // truck loaded navigation
				case 56: // truck loads akiem
				case 57: // returning the meter pusher
				case 59: // Meter Pusher Error (missing hydr. or pneumatic)
				case 99: // error at rs232 reply
				case 60: // Brake failure
					{
						// Save last message
						this.lastReceivedTruckReply = data;

						// Trigger main sm
						sm.trigger(TRIGGER_RECEIVE_TRUCK_REPLY);
					}
					break;

				default:
					submitErrorLog("There is no such Reply/Information defined.");
					break;
			}
		}

		/**
		 * Raw serial data processing
		 */
		public void processRS232SendReply(int status, int messageID)
		{
			// Check that the response is to our request
			if (messageID != this.openRS232SendRequestLIMsgID)
			{
				return;
			}

			// Check whether our connect request worked
			if (status == MESSAGE_SPEC_RS232_REPLY_SUCCESS)
			{
				sm.trigger(TRIGGER_RS232SEND_SUCCESS);
			}
			else if (status == MESSAGE_SPEC_RS232_REPLY_INVALID || status == MESSAGE_SPEC_RS232_REPLY_PORT_NOT_OPEN || status == MESSAGE_SPEC_RS232_REPLY_OTHER_ERROR)
			{
				// The status goes along as the signal parameter. sm_processRS232Error later casts
				// it back to int.
				sm.triggerSignal(TRIGGER_RS232SEND_ERROR, status, false);
			}
			else
			{
				submitDetailedLog("Something went wrong at the RS232 Request-Reply action. Unknown Replycode: " + status.ToString());
			}
		}
		#endregion Rs232 handler

		// ------------------------
		// Reply / Information interface
		// ------------------------

		#region Reply and information events to main sm

		/**
		 * Events for processing replies / information received by truck
		 */
		public delegate void ReceivedTruckInformationEvent(int commandNumber, byte[] data);
		public event ReceivedTruckInformationEvent ReceivedTruckInformation;

		public delegate void ReceivedTruckReplyEvent(int commandNumber, byte[] data);
		public event ReceivedTruckReplyEvent ReceivedTruckReply;

		// Get
		public int lastReceivedTruckAnswer
		{
			get
			{
				return sm.internalVariables.lastReceivedTruckAnswer;
			}
		}
		#endregion Reply and information events to main sm

		/**
		 * Sending timeout
		 */
		public delegate void SendingTimeoutEvent();
		public event SendingTimeoutEvent SendingTimeout;

		/**
		 * Name available as info for outer components
		 */
		public string InternalName
		{
			get
			{
				return internalName;
			}
			set
			{
				internalName = value;
			}
		}

		#region Connection to truck

		/**
		 * Send message to truck through com port
		 */
		private void sendCommandNumberMessageToTruck(int cmdNumber)
		{
			sendMessageToTruck(new byte[] {System.Convert.ToByte(cmdNumber)});
		}

		/**
		 * Rs232 message action for outgoing data
		 */
		private void sendMessageToTruck(byte[] text)
		{
			// Check if execution required
			if (text == null || text.Length == 0)
			{
				return;
			}

			// Add checksum
			if (iniUseChecksum)
			{
				// Calculate xcr checksum for rs232 with start-byte and payload (do not include it as payload is constant)
				byte crc = getXorCRC(text, text.Length);

				// Get new array
				byte[] newText = new byte[text.Length + 1];

				// Copy payload
				text.CopyTo(newText, 0);

				// Add checksum
				newText[newText.Length - 1] = crc;

				// Set to original text
				text = newText;
			}

			LogistikInterface.LIMessage m = new LogistikInterface.LIMessage(
				internalName,
				new string[] { iniRs232Component },
				"rs232Send",
				new LogistikInterface.LIMessageCommandVersion(1, 0),
				LogistikInterface.LIMessageKind.REQUEST,
				new object[] { 1, true, text });
			// The id is stored before the message is submitted, so processRS232SendReply can match
			// a reply that comes back right away.
			this.openRS232SendRequestLIMsgID = m.msgId;
			LogistikInterface.LIMainFrame.runningMain.submitMessage(m);
		}

		/**
		 * Calculate xor for fzg-protocoll
		 */
		private byte getXorCRC(byte[] data, int length)
		{
			// Set start value
			byte xor = this.iniMessageStartFlag;

			// Calculate crc
			for (int i = 0; i < length; i++)
			{
				unchecked // Make sure we don't fail with overflows
				{
					// The product is an int. The % 256 keeps the low byte, so the byte cast does
					// not lose anything more.
					xor = (byte)(xor ^ ((i + 2) * data[i]) % 256);
				}
			}

			return xor;
		}
		#endregion Connection to truck

		#region Logging

		// submitLog
		private void submitLog(object data)
		{
			LogistikInterface.LIMainFrame.runningMain.submitMessage(new LogistikInterface.LIMessage(
				internalName, new string[] { },
				new LogistikInterface.LIMessageCommand("log", new LogistikInterface.LIMessageCommandVersion(1, 0)),
				LogistikInterface.LIMessageKind.INFO,
				data));
		}

		// submitDetailedLog
		private void submitDetailedLog(object data)
		{
			// useless to construct LIMessage if this information is not used
			if (!LogistikInterface.LIMainFrame.runningMain.isDetailedLoggingActive())
				return;

			LogistikInterface.LIMainFrame.runningMain.submitMessage(new LogistikInterface.LIMessage(
				internalName, new string[] { },
				new LogistikInterface.LIMessageCommand("log_detailed", new LogistikInterface.LIMessageCommandVersion(1, 0)),
				LogistikInterface.LIMessageKind.INFO,
				data));
		}

		// submitErrorLog
		private void submitErrorLog(object data)
		{
			LogistikInterface.LIMainFrame.runningMain.submitMessage(new LogistikInterface.LIMessage(
				internalName, new string[] { },
				new LogistikInterface.LIMessageCommand("log_error", new LogistikInterface.LIMessageCommandVersion(1, 0)),
				LogistikInterface.LIMessageKind.INFO,
				data));
		}
		#endregion Logging

		#region Getter&Setter

		/**
		 * Get the internal variable "truckBusy"
		 */
		public int getInternalVariableTruckBusy()
		{
			return sm.internalVariables.truckBusy;
		}

		/**
		 * Sending timeout
		 */
		private void OnSendingTimeout()
		{
			SendingTimeoutEvent handler = this.SendingTimeout;
			if (handler != null)
			{
				handler();
			}
		}

		/**
		 * Reset local variables
		 */
		private void resetStatemachineVariables()
		{
			toSend = null;
			toSendOverwritePosition = null;
			lastReceivedTruckReply = null;
			lastReceivedTruckInfo = null;

			// -1 means no answer yet, since real answers are byte values from 0 to 255.
			sm.internalVariables.lastReceivedTruckAnswer = -1;
			sm.internalVariables.aborted = 0;
		}
		#endregion Getter&Setter
	}
}
