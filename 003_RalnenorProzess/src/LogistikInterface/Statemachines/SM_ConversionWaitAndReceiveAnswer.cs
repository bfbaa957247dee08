/*
 * Runs one wait for a converter answer as a hierarchical state machine. Its state handlers return
 * null when they consume an event and otherwise return their parent handler. State003 resets the
 * shared InternalVariables on entry and descends into State004, which arms timer 1 for
 * generalTimeout milliseconds and maps answers and timer expiry to outcomes. Every outcome except
 * a first-round success passes through State005, which runs an SM_ReplyToWms submachine; when that
 * submachine signals completion, navigationNumber picks the next step. A first timeout returns to
 * State004 for a second, longer round, and the other outcomes end in State002, which stops the
 * machine.
 */
namespace LogistikInterface.Statemachines
{
	using System;
	using System.Threading;
	using LIBase;
	using LogistikInterface;
	
	internal partial class SM_ConversionWaitAndReceiveAnswer: LIBaseStatemachine
	{
		/// <summary>
		/// Copied into m_maxNestingDepth by the constructor.
		/// </summary>
		public const int MAX_NESTING_DEPTH = 2;
		/// <summary>
		/// Length of the saveState array that each transition passes to execExitChain and
		/// execEntryChain.
		/// </summary>
		public const int CHAIN_TOTAL_LENGTH = 11;
		
		/// <summary>
		/// Signal numbers compared with pEvent.signal; the handlers test them in the order their
		/// branches are written.
		/// </summary>
		private const int SIGNAL_CONVERSION_ANSWER_RECEIVED = 53;
		private const int SIGNAL_CONVERSION_ANSWER_SUCCESSFUL = 25;
		private const int SIGNAL_CONVERSION_ANSWER_FAILED = 27;
		private const int SIGNAL_REPLY_COMPLETED = 15;
		
		/// <summary>
		/// Per-run values shared by State004 and State005; State003's entry sets them to 2000, 0
		/// and 0.
		/// </summary>
		public struct InternalVariables {
			/// <summary>
			/// 0 during the first wait round, 1 after a first timeout has sent the machine back to
			/// State004; it chooses between the branches for the same signal or timer.
			/// </summary>
			public int isSecondTimeout;
			/// <summary>
			/// Set by State004 before it enters State005: 1 for a late success, 2 for a failure, 3
			/// for a first timeout, 4 for a second timeout. State005 reads it when the reply
			/// completes.
			/// </summary>
			public int navigationNumber;
			/// <summary>
			/// Milliseconds until timer 1 fires after State004's entry: 2000 in the first round,
			/// 7000 in the second.
			/// </summary>
			public int generalTimeout;
		}
		
		/// <summary>
		/// Actions raised through executeActionEvent, which also receives the action, state and
		/// machine names as strings.
		/// </summary>
		public event ActionEventHandler processConverterAnswer;
		public event ActionEventHandler triggerBackConversionSuccessful;
		public event ActionEventHandler setEventConversionFailed;
		public event ActionEventHandler logConversionFailed;
		public event ActionEventHandler logTimeout;
		public event ActionEventHandler setEventConversionInProcess;
		public event ActionEventHandler logGeneralTimeout;
		public event ActionEventHandler setEventConversionTimeout;
		public event ActionEventHandler setEventConversionTakesTooLong;
		public event ActionEventHandler triggerBackConversionFailed;
		public event ActionEventHandler triggerBackConversionTimeout;
		
		/// <summary>
		/// Runs the reply while State005 is active; it is created once, then reset, reinitialized,
		/// given events and exited by this machine.
		/// </summary>
		protected SM_ReplyToWms m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer = new SM_ReplyToWms();
		public InternalVariables internalVariables;
		public SM_ConversionWaitAndReceiveAnswer()
		{
			m_maxNestingDepth = MAX_NESTING_DEPTH;
		}
		
		public override void reset(LIBaseStatemachine parentStatemachine)
		{
			// Restarts at TopState, whose init step moves to State003 and from there to State004;
			// the submachine is reset with this instance as its parent.
			m_stateFunc = new StateFunc(TopState);
			m_parentStatemachine = parentStatemachine;
			m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.reset(this);
		}
		
		public SM_ReplyToWms GetSubmachine_State005SendReplyConversionWaitAndReceiveAnswer()
		{
			return m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer;
		}
		
		/// <summary>
		/// Reacts only to init and returns null for every event, so no event passes beyond this
		/// handler.
		/// </summary>
		protected override StateFunc TopState(LIEvent pEvent)
		{
			if ( pEvent.type == LIEventType.init )
			{
				m_stateFunc = new StateFunc(State003ConversionWaitAndReceiveAnswer);
				return null;
			}
			else
			{
				return null;
			}
		}
		
		
		protected StateFunc State003ConversionWaitAndReceiveAnswer(LIEvent pEvent)
		{
			if ( pEvent.type == LIEventType.init )
			{
				m_stateFunc = new StateFunc(State004WaitForConverterAnswer);
				return null;
			}
			else if ( pEvent.type == LIEventType.entry )
			{
				// Entry starts a fresh run: first round, no outcome recorded, 2000 ms timeout.
				internalVariables.generalTimeout = 2000;
				internalVariables.isSecondTimeout = 0;
				internalVariables.navigationNumber = 0;
				return null;
			}
			else
			{
				// Events not handled here pass to TopState.
				return new StateFunc(TopState);
			}
		}
		
		
		protected StateFunc State004WaitForConverterAnswer(LIEvent pEvent)
		{
			if ( pEvent.type == LIEventType.entry )
			{
				// Arms timer 1 once: the due time is generalTimeout milliseconds, and
				// Timeout.Infinite as the period prevents repeats.
				m_timer[1].Change(internalVariables.generalTimeout, Timeout.Infinite);
				return null;
			}
			else if ( pEvent.type == LIEventType.exit )
			{
				// Every transition out of State004 runs this exit, so timer 1 is stopped whether
				// an answer, a failure or the timeout itself ended the wait.
				m_curTimerCount[1] ++;
				m_timer[1].Change(Timeout.Infinite, Timeout.Infinite);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_CONVERSION_ANSWER_RECEIVED )
			{
				// The answer is processed while the state is kept; success and failure are handled
				// only when their own signals arrive.
				executeActionEvent(processConverterAnswer, pEvent.param, "processConverterAnswer", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer");
				return null;
			}
			else if ( pEvent.signal == SIGNAL_CONVERSION_ANSWER_SUCCESSFUL && ((internalVariables.isSecondTimeout == 0)) )
			{
				// A first-round success skips the reply and goes straight to State002. In each
				// transition the exit chain runs first, then the actions; if an action returns
				// false, the handler returns before the entry chain runs.
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State002FinalState);
				execExitChain( saveState, actState, pEvent.param);
				if (executeActionEvent(triggerBackConversionSuccessful, pEvent.param, "triggerBackConversionSuccessful", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_CONVERSION_ANSWER_SUCCESSFUL && ((internalVariables.isSecondTimeout == 1)) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State005SendReplyConversionWaitAndReceiveAnswer);
				execExitChain( saveState, actState, pEvent.param);
				// A success after a first timeout: navigationNumber 1 makes State005 report
				// success once the reply is done.
				internalVariables.navigationNumber = 1;
				if (executeActionEvent(setEventConversionTakesTooLong, pEvent.param, "setEventConversionTakesTooLong", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( (pEvent.type == LIEventType.timerExpired) && pEvent.param.Equals(1) && (internalVariables.isSecondTimeout == 0) )
			{
				// The first expiry of timer 1 (param 1): navigationNumber 3 means State005 sends a
				// reply and then returns to State004 for a second round.
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State005SendReplyConversionWaitAndReceiveAnswer);
				execExitChain( saveState, actState, pEvent.param);
				internalVariables.navigationNumber = 3;
				if (executeActionEvent(logTimeout, pEvent.param, "logTimeout", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				if (executeActionEvent(setEventConversionInProcess, pEvent.param, "setEventConversionInProcess", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( (pEvent.type == LIEventType.timerExpired) && pEvent.param.Equals(1) && (internalVariables.isSecondTimeout == 1) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State005SendReplyConversionWaitAndReceiveAnswer);
				execExitChain( saveState, actState, pEvent.param);
				// An expiry in the second round: navigationNumber 4 leads to State002 with
				// triggerBackConversionTimeout after the reply.
				internalVariables.navigationNumber = 4;
				if (executeActionEvent(logGeneralTimeout, pEvent.param, "logGeneralTimeout", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				if (executeActionEvent(setEventConversionTimeout, pEvent.param, "setEventConversionTimeout", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_CONVERSION_ANSWER_FAILED )
			{
				// Failure is handled in either round, since this condition does not test
				// isSecondTimeout; navigationNumber 2 leads to triggerBackConversionFailed after
				// the reply.
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State005SendReplyConversionWaitAndReceiveAnswer);
				execExitChain( saveState, actState, pEvent.param);
				internalVariables.navigationNumber = 2;
				if (executeActionEvent(setEventConversionFailed, pEvent.param, "setEventConversionFailed", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				if (executeActionEvent(logConversionFailed, pEvent.param, "logConversionFailed", "WaitForConverterAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else
			{
				// Unmatched events, such as a timer expiry whose param is not 1, pass to State003.
				return new StateFunc(State003ConversionWaitAndReceiveAnswer);
			}
		}
		
		
		protected StateFunc State005SendReplyConversionWaitAndReceiveAnswer(LIEvent pEvent)
		{
			if ( pEvent.type == LIEventType.init )
			{
				// Init restarts the submachine with the event's parameter.
				m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.reinit(pEvent.param);
				return null;
			}
			else if ( pEvent.type == LIEventType.reentry )
			{
				m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.reentry();
				return null;
			}
			else if ( pEvent.type == LIEventType.stop )
			{
				m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.stop();
				return null;
			}
			else if ( (pEvent.type != LIEventType.enter && pEvent.type != LIEventType.start && pEvent.type != LIEventType.timeout && pEvent.type != LIEventType.entry && pEvent.type != LIEventType.exit && m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.isRunning() && m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.handleEvent(pEvent)) )
			{
				// Reached when the running submachine handled the event. Every event except enter,
				// start, timeout, entry and exit is offered to it first, and events it declines
				// fall through to the branches below.
				return null;
			}
			else if ( pEvent.type == LIEventType.entry )
			{
				return null;
			}
			else if ( pEvent.type == LIEventType.exit )
			{
				// Leaving State005 exits the submachine and clears its debug state, whichever
				// transition is taken.
				m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.exit();
				m_submachineOf_State005SendReplyConversionWaitAndReceiveAnswer.debugClear("Leaving submachine of State005SendReplyConversionWaitAndReceiveAnswer");
				return null;
			}
			else if ( pEvent.signal == SIGNAL_REPLY_COMPLETED && ((internalVariables.navigationNumber == 1)) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				// The reply after a late success is done: report success and finish.
				LIBaseStatemachine.StateFunc actState = new StateFunc(State002FinalState);
				execExitChain( saveState, actState, pEvent.param);
				if (executeActionEvent(triggerBackConversionSuccessful, pEvent.param, "triggerBackConversionSuccessful", "SendReplyConversionWaitAndReceiveAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_REPLY_COMPLETED && ((internalVariables.navigationNumber == 3)) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State004WaitForConverterAnswer);
				execExitChain( saveState, actState, pEvent.param);
				// Set after the exit chain and before the entry chain that runs State004's entry,
				// where timer 1 is armed from generalTimeout, so the second round waits 7000 ms
				// instead of 2000. isSecondTimeout 1 switches State004 to its second-round
				// branches.
				internalVariables.generalTimeout = 7000;
				internalVariables.isSecondTimeout = 1;
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_REPLY_COMPLETED && ((internalVariables.navigationNumber == 4)) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State002FinalState);
				execExitChain( saveState, actState, pEvent.param);
				if (executeActionEvent(triggerBackConversionTimeout, pEvent.param, "triggerBackConversionTimeout", "SendReplyConversionWaitAndReceiveAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else if ( pEvent.signal == SIGNAL_REPLY_COMPLETED && ((internalVariables.navigationNumber == 2)) )
			{
				LIBaseStatemachine.StateFunc[] saveState = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc actState = new StateFunc(State002FinalState);
				execExitChain( saveState, actState, pEvent.param);
				if (executeActionEvent(triggerBackConversionFailed, pEvent.param, "triggerBackConversionFailed", "SendReplyConversionWaitAndReceiveAnswer", "SM_ConversionWaitAndReceiveAnswer") == false)
				{
					return null;
				}
				execEntryChain( saveState, actState, pEvent.param);
				return null;
			}
			else
			{
				// Unmatched events, including a completion while navigationNumber is still 0, pass
				// to State003.
				return new StateFunc(State003ConversionWaitAndReceiveAnswer);
			}
		}
		
		
		protected StateFunc State002FinalState(LIEvent pEvent)
		{
			if ( pEvent.type == LIEventType.entry )
			{
				// Entering the final state stops this machine.
				stop();
				return null;
			}
			else
			{
				// Every other event passes to TopState, which is this state's parent rather than
				// State003.
				return new StateFunc(TopState);
			}
		}
		
	}
}
