/*
 * Wraps an SM_Main instance and turns each action the machine raises into a public event that
 * outer modules subscribe to. The constructor builds the machine, attaches one private handler per
 * action, routes its timer events to the supplied handler and registers it with the state
 * framework. Each handler reads values the machine left in its internalVariables and passes them
 * on, so the machine must set those values before raising the action. Callers drive the machine
 * through triggerSMBySignal and adjust its variables through IsSameJobAsLast and
 * setPositionRequestTimeout. An action whose event has no subscriber is dropped silently.
 */
namespace EvvaDor
{
	public class SM_Wrapper_Main
	{
		// ------------------------
		// Main statemachine
		// ------------------------

		#region Main statemachine

		// The wrapped statemachine, handles the nav state logic for the protokoll
		private LogistikInterface.Statemachines.SM_Main sm;
		/// <summary>
		/// Kept for the life of the wrapper; the constructor hands sm to it, and nothing in this
		/// class removes it again.
		/// </summary>
		private LogistikInterface.Statemachines.LIStateFramework stateFramework;
		private string internalName;

		public string InternalName
		{
			get
			{
				return internalName;
			}
			set
			{
				this.internalName = value;
			}
		}

		/**
		 * Constructor
		 */
		public SM_Wrapper_Main(LogistikInterface.Statemachines.LIStateFramework stateFramework, LogistikInterface.Statemachines.TimerEventHandler timerEventHandler)
		{
			// Save state framework
			this.stateFramework = stateFramework;

			// Statemachine
			this.sm = new LogistikInterface.Statemachines.SM_Main();
			// Handlers are attached before addStatemachine, which the comment below says also
			// starts the machine, so actions raised once it runs reach them.
			sm.startWaitToBecomeCurrentJob += new LogistikInterface.Statemachines.ActionEventHandler(sm_startWaitToBecomeCurrentJob);
			sm.sendLongCmdToSerialSM += new LogistikInterface.Statemachines.ActionEventHandler(sm_sendLongCmdToSerialSM);
			sm.sendShortCmdToSerialSM += new LogistikInterface.Statemachines.ActionEventHandler(sm_sendShortCmdToSerialSM);
			sm.abortCurrentJob += new LogistikInterface.Statemachines.ActionEventHandler(sm_abortCurrentJob);
			sm.sendLIInfo += new LogistikInterface.Statemachines.ActionEventHandler(sm_sendLIInfo);
			sm.rerunCanceledJobData += new LogistikInterface.Statemachines.ActionEventHandler(sm_rerunCanceledJobData);
			sm.resetCurrentJobData += new LogistikInterface.Statemachines.ActionEventHandler(sm_resetCurrentJobData);
			sm.logDetailed += new LogistikInterface.Statemachines.ActionEventHandler(sm_logDetailed);

			// Handle timer events
			sm.TimerEvent += timerEventHandler;

			// Start statemachine, add to list
			this.stateFramework.addStatemachine(this.sm);
		}

		/// <summary>
		/// Restarts the machine by calling stop and then start, but only while it is running; with
		/// sm null or stopped the call does nothing.
		/// </summary>
		private void sm_resetStatemachine(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Reset statemachine if it was running
			if (sm != null && sm.isRunning())
			{
				sm.stop();
				sm.start();
			}
		}

		private void sm_startWaitToBecomeCurrentJob(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (StartWaitToBecomeCurrentJob != null)
			{
				StartWaitToBecomeCurrentJob();
			}
		}

		private void sm_sendLongCmdToSerialSM(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Send rs232Send to serial sm
			if (SendLongTruckCommand != null)
			{
				// The three flags are stored as ints and become true only when exactly 1, so 0 and
				// 2 both pass false; the command and flags are read at the moment the action
				// fires.
				SendLongTruckCommand(sm.internalVariables.sendToTruckCmd, sm.internalVariables.sendToTruckUseDestination == 1, sm.internalVariables.sendToTruckUseDestinationForTurn == 1, sm.internalVariables.sendToTruckAddEmptyPalStackingHeightOffset == 1);
			}
		}

		private void sm_sendShortCmdToSerialSM(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (SendShortTruckCommand != null)
			{
				SendShortTruckCommand(sm.internalVariables.sendToTruckCmd);
			}
		}

		private void sm_abortCurrentJob(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (SendLIInfoMessageWithCurrentJobData != null)
			{
				// The info message is raised before the abort event, so its subscribers see the
				// current job data before the serial side is told to abort.
				SendLIInfoMessageWithCurrentJobData(102); // 102 = Positionsroutine wurde abgebrochen, Weitermachen wenn der Fzg-PC-Auftrag neu gesendet wird
			}

			if (SendAbortToSerialSM != null)
			{
				SendAbortToSerialSM();
			}
		}

		private void sm_sendLIInfo(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			// Send LI-INFO to fzgs, except when nothing to submit (=0)
			if (SendLIInfoMessageWithCurrentJobData != null && sm.internalVariables.sendToLIInfo > 0)
			{
				// Negative codes are suppressed as well, so -1 is not sent.
				SendLIInfoMessageWithCurrentJobData(sm.internalVariables.sendToLIInfo);
			}
		}

		private void sm_rerunCanceledJobData(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (RerunCanceledJobDataAndSendLIInfoOnSuccess != null)
			{
				// Unlike sm_sendLIInfo, the code is passed on even when it is 0 or negative.
				RerunCanceledJobDataAndSendLIInfoOnSuccess(sm.internalVariables.sendToLIInfo);
			}
		}

		private void sm_resetCurrentJobData(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (ResetCurrentJobData != null)
			{
				ResetCurrentJobData();
			}
		}

		private void sm_logDetailed(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
		{
			if (LogDetailed != null)
			{
				// The action parameter is ignored; the text logged is always this fixed sentence.
				LogDetailed("Truck Position Request automatically was sent back to idle and wait for the next request.");
			}
		}

		public void triggerSMBySignal(int statemachineSignal)
		{
			// The signal number is passed as is to SM_Main, which decides what it means.
			sm.trigger(statemachineSignal);
		}

		public int IsSameJobAsLast
		{
			get
			{
				return sm.internalVariables.isSameJobAsLast;
			}
			set
			{
				sm.internalVariables.isSameJobAsLast = value;
			}
		}

		public void setPositionRequestTimeout(int timeout)
		{
			// Any value below 1 disables the timer but leaves the last posReqTimeout in place; for
			// example 0 disables it, and a later 500 re-enables it with 500.
			if (timeout < 1)
			{
				sm.internalVariables.isPosReqTimerEnabled = 0;
			}
			else
			{
				sm.internalVariables.isPosReqTimerEnabled = 1;
				sm.internalVariables.posReqTimeout = timeout;
			}
		}

		#endregion Main statemachine

		// ------------------------
		// Events for interaction with outer modules
		// ------------------------

		#region Events for messaging with serial sm
		public delegate void SendShortTruckCommandEvent(int cmd);
		/// <summary>
		/// Events are raised synchronously from the machine's action handlers, on whatever thread
		/// runs the machine.
		/// </summary>
		public event SendShortTruckCommandEvent SendShortTruckCommand;

		public delegate void SendLongTruckCommandEvent(int cmd, bool useDestination, bool useDestinationForTurn, bool addEmptyPalStackingHeightOffset);
		public event SendLongTruckCommandEvent SendLongTruckCommand;
		#endregion Events for messaging with serial sm

		#region Other events
		public delegate void StartWaitToBecomeCurrentJobEvent();
		public event StartWaitToBecomeCurrentJobEvent StartWaitToBecomeCurrentJob;

		public delegate void SendLIInfoMessageWithCurrentJobDataEvent(int informationCode);
		public event SendLIInfoMessageWithCurrentJobDataEvent SendLIInfoMessageWithCurrentJobData;

		public delegate void SendAbortToSerialSMEvent();
		public event SendAbortToSerialSMEvent SendAbortToSerialSM;

		public delegate void RerunCanceledJobDataAndSendLIInfoOnSuccessEvent(int infoNumber);
		public event RerunCanceledJobDataAndSendLIInfoOnSuccessEvent RerunCanceledJobDataAndSendLIInfoOnSuccess;

		public delegate void ResetCurrentJobDataEvent();
		public event ResetCurrentJobDataEvent ResetCurrentJobData;

		public delegate void LogDetailedEvent(string log);
		public event LogDetailedEvent LogDetailed;
		#endregion Other events
	}
}
