/*
 * Handles a received truck location as a hierarchical state machine whose states are methods that
 * return their enclosing state for unhandled events and null otherwise. State012ReceiveTruckLoc
 * fires checkProcessingOfReceivedLocation, and the signal that follows picks the path. CONVERT
 * sends the location to a converter and waits in State013WaitForConverterAnswer, where an
 * SM_ConversionWaitAndReceiveAnswer submachine runs, while NO_CONVERSION saves the location
 * directly. A successful conversion and the direct path both end in
 * State014SendReplyTruckLocationReceived, which runs an SM_ReplyToWms submachine. Conversion
 * failure, conversion timeout, REPLY_SENT and QUIT each lead to State002FinalState, which stops
 * the machine.
 */
using Ai;
using RalnenorProzess;


namespace LogistikInterface.Statemachines
{
/// <summary>
/// Statemachine SM_TruckLocationReceived
/// </summary>
internal class SM_TruckLocationReceived: LIBaseStatemachine
{
	/// <summary>
	/// Needs to handle nesting depth 2 for chain initial/final transition initialcomponent/SM_TruckLocationReceived
	/// </summary>
	public const int MAX_NESTING_DEPTH = 2;
	/// <summary>
	/// Length of state chain for initial transition initialcomponent/SM_TruckLocationReceived
	/// </summary>
	public const int CHAIN_TOTAL_LENGTH = 11;
	
	/// <summary>
	/// Each action is raised through executeActionEvent. When it fires as a transition action, its
	/// boolean result gates the entry chain that follows.
	/// </summary>
	public event ActionEventHandler checkProcessingOfReceivedLocation;
	public event ActionEventHandler initWaitForConverterAnswerSm;
	public event ActionEventHandler resetParkingConversionWaitAndReceiveAnswerWrapper;
	public event ActionEventHandler sendTruckLocationToConverter;
	public event ActionEventHandler processConverterData;
	public event ActionEventHandler setEventGetTruckLocationAnswer;
	public event ActionEventHandler saveTruckLoc;
	
	/// <summary>
	/// Two nested machines owned by this instance. Both are reset with this machine as parent, and
	/// each receives its other calls only from its own submachine state.
	/// </summary>
	protected SM_ConversionWaitAndReceiveAnswer m_submachineOf_State013WaitForConverterAnswer = new SM_ConversionWaitAndReceiveAnswer();
	protected SM_ReplyToWms m_submachineOf_State014SendReplyTruckLocationReceived = new SM_ReplyToWms();
	
	
	public SM_TruckLocationReceived()
	{
		m_maxNestingDepth = MAX_NESTING_DEPTH;
	}
	
	/// <summary>
	/// Resets the state machine.
	/// </summary>
	/// <param name="parentStatemachine">parent state machine</param>
	public override void reset(LIBaseStatemachine parentStatemachine)
	{
		// Returning to TopState lets the next Init descend again, TopState to State011 and then
		// State012ReceiveTruckLoc. Both submachines are reset in the same call.
		m_stateFunc = TopState;
		m_parentStatemachine = parentStatemachine;
		
		m_submachineOf_State013WaitForConverterAnswer.reset(this);
		m_submachineOf_State014SendReplyTruckLocationReceived.reset(this);
	}
	
	/// <summary>
	/// Get wrapper to submachine State013WaitForConverterAnswer of this statemachine
	/// </summary>
	public SM_ConversionWaitAndReceiveAnswer GetSubmachine_State013WaitForConverterAnswer()
	{
		return m_submachineOf_State013WaitForConverterAnswer;
	}
	
	/// <summary>
	/// Get wrapper to submachine State014SendReplyTruckLocationReceived of this statemachine
	/// </summary>
	public SM_ReplyToWms GetSubmachine_State014SendReplyTruckLocationReceived()
	{
		return m_submachineOf_State014SendReplyTruckLocationReceived;
	}
	
	/// <summary>
	/// Return top state as explicit initial state function. Required by Statemachine base class.
	/// </summary>
	/// <param name="pEvent">current SimLib event</param>
	/// <returns>top state function</returns>
	protected override StateFunc TopState(LIEvent pEvent)
	{
		/* no event check, empty trigger transition */
		if (pEvent.type == LIEventType.Init)
		{
			m_stateFunc = State011TruckLocationReceived;
			return null;
		}
		return null;
	}
	
	protected StateFunc State011TruckLocationReceived(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Init)
		{
			m_stateFunc = State012ReceiveTruckLoc;
			return null;
		}
		else if (pEvent.type == LIEventType.Data)
		{
			return null;
		}
		else if (pEvent.signal == StatemachineSignals.QUIT)
		{
			// QUIT from any substate that does not handle it leaves for the final state, with no
			// transition action between the exit and entry chains.
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		// Unhandled events go to TopState, which drops them.
		return TopState;
	}
	
	protected StateFunc State012ReceiveTruckLoc(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// The CONVERT or NO_CONVERSION signal that follows checkProcessingOfReceivedLocation
			// chooses the next state.
			executeActionEvent(checkProcessingOfReceivedLocation, pEvent.param, "checkProcessingOfReceivedLocation", "ReceiveTruckLoc", "SM_TruckLocationReceived");
			return null;
		}
		else if (pEvent.signal == StatemachineSignals.CONVERT)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State013WaitForConverterAnswer;
			execExitChain(chain, lastState, pEvent.param);
			// The location is sent to the converter between the exits and the entries. If that
			// action returns false, entry into State013WaitForConverterAnswer is skipped.
			if (!executeActionEvent(sendTruckLocationToConverter, pEvent.param, "sendTruckLocationToConverter", "ReceiveTruckLoc", "SM_TruckLocationReceived")) return null;
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		else if(pEvent.signal == StatemachineSignals.NO_CONVERSION)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State014SendReplyTruckLocationReceived;
			execExitChain(chain, lastState, pEvent.param);
			// saveTruckLoc runs before setEventGetTruckLocationAnswer. If the first returns false,
			// the second is not fired, and a false result from either skips entry into the reply
			// submachine state.
			if (!executeActionEvent(saveTruckLoc, pEvent.param, "saveTruckLoc", "ReceiveTruckLoc", "SM_TruckLocationReceived")) return null;
			if (!executeActionEvent(setEventGetTruckLocationAnswer, pEvent.param, "setEventGetTruckLocationAnswer", "ReceiveTruckLoc", "SM_TruckLocationReceived")) return null;
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		return State011TruckLocationReceived;
	}
	
	protected StateFunc State013WaitForConverterAnswer(LIEvent pEvent)
	{
		/* submachine state */
		if(pEvent.type == LIEventType.Init)
		{
			// Init restarts the converter wait submachine with the event parameter.
			m_submachineOf_State013WaitForConverterAnswer.reinit(pEvent.param);
			return null;
		}
		else if(pEvent.type == LIEventType.Reentry)
		{
			m_submachineOf_State013WaitForConverterAnswer.reentry();
			return null;
		}
		else if(pEvent.type == LIEventType.Stop)
		{
			m_submachineOf_State013WaitForConverterAnswer.stop();
			return null;
		}
		else if(pEvent.type != LIEventType.Check &&
			pEvent.type != LIEventType.EmptyTrigger &&
			pEvent.type != LIEventType.Done &&
			pEvent.type != LIEventType.Data &&
			pEvent.type != LIEventType.Exit &&
			m_submachineOf_State013WaitForConverterAnswer.isRunning())
		{
			// While the submachine runs, events outside the five excluded types go to it first.
			// Only those it reports as unhandled reach the signal transitions below.
			if (m_submachineOf_State013WaitForConverterAnswer.handleEvent(pEvent)) return null;
		}
		/* submachine state */
		if (pEvent.type == LIEventType.Data)
		{
			// Unlike the reply state, this state fires an action on Data.
			executeActionEvent(initWaitForConverterAnswerSm, pEvent.param, "initWaitForConverterAnswerSm", "WaitForConverterAnswer", "SM_TruckLocationReceived");
			return null;
		}
		else if (pEvent.type == LIEventType.Exit)
		{
			m_submachineOf_State013WaitForConverterAnswer.exit();
			m_submachineOf_State013WaitForConverterAnswer.debugClear("Leaving submachine of State013WaitForConverterAnswer");
			// Both results of resetParkingConversionWaitAndReceiveAnswerWrapper lead to return
			// null, so its outcome does not change how the exit proceeds.
			if (executeActionEvent(resetParkingConversionWaitAndReceiveAnswerWrapper, pEvent.param, "resetParkingConversionWaitAndReceiveAnswerWrapper", "WaitForConverterAnswer", "SM_TruckLocationReceived")) return null;
			return null;
		}
		/* nothing defined for LIEventType.EmptyTrigger */
		else if(pEvent.signal == StatemachineSignals.CONVERSION_SUCCESSFUL)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State014SendReplyTruckLocationReceived;
			execExitChain(chain, lastState, pEvent.param);
			// On success the converter data is processed first and the reply event is set second,
			// each result gating the next step. Failure and timeout below go to the final state
			// with no action and no reply.
			if (!executeActionEvent(processConverterData, pEvent.param, "processConverterData", "WaitForConverterAnswer", "SM_TruckLocationReceived")) return null;
			if (!executeActionEvent(setEventGetTruckLocationAnswer, pEvent.param, "setEventGetTruckLocationAnswer", "WaitForConverterAnswer", "SM_TruckLocationReceived")) return null;
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		else if(pEvent.signal == StatemachineSignals.CONVERSION_FAILED)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		else if(pEvent.signal == StatemachineSignals.CONVERSION_TIMEOUT)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		// Anything unhandled goes to State011TruckLocationReceived, where QUIT is handled.
		return State011TruckLocationReceived;
	}
	
	protected StateFunc State014SendReplyTruckLocationReceived(LIEvent pEvent)
	{
		/* submachine state */
		if(pEvent.type == LIEventType.Init)
		{
			m_submachineOf_State014SendReplyTruckLocationReceived.reinit(pEvent.param);
			return null;
		}
		else if(pEvent.type == LIEventType.Reentry)
		{
			m_submachineOf_State014SendReplyTruckLocationReceived.reentry();
			return null;
		}
		else if(pEvent.type == LIEventType.Stop)
		{
			m_submachineOf_State014SendReplyTruckLocationReceived.stop();
			return null;
		}
		else if(pEvent.type != LIEventType.Check &&
			pEvent.type != LIEventType.EmptyTrigger &&
			pEvent.type != LIEventType.Done &&
			pEvent.type != LIEventType.Data &&
			pEvent.type != LIEventType.Exit &&
			m_submachineOf_State014SendReplyTruckLocationReceived.isRunning())
		{
			if (m_submachineOf_State014SendReplyTruckLocationReceived.handleEvent(pEvent)) return null;
		}
		/* submachine state */
		if (pEvent.type == LIEventType.Data)
		{
			return null;
		}
		else if (pEvent.type == LIEventType.Exit)
		{
			m_submachineOf_State014SendReplyTruckLocationReceived.exit();
			m_submachineOf_State014SendReplyTruckLocationReceived.debugClear("Leaving submachine of State014SendReplyTruckLocationReceived");
			return null;
		}
		/* nothing defined for LIEventType.EmptyTrigger */
		else if(pEvent.signal == StatemachineSignals.REPLY_SENT)
		{
			// REPLY_SENT, if the running submachine does not consume it, closes this machine
			// through State002FinalState with no transition action.
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		return State011TruckLocationReceived;
	}
	
	protected StateFunc State002FinalState(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// Stops this machine on Data. Other events return TopState directly, so QUIT is not
			// acted on here.
			stop();
			return null;
		}
		/* nothing defined for LIEventType.Done */
		return TopState;
	}

}
}
