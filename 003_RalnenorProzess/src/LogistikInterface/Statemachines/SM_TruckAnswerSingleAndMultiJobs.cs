/*
 * Handles a truck answer as a hierarchical state machine in which each state is a method that
 * returns its enclosing state for events it does not handle and null otherwise. After start-up the
 * machine sits in State012Initialize, fires setTruckActionVariables, and on SET_VAR_DONE reads the
 * internalVariables flags to go through either State009RelocationSubRetrieval or
 * State017SetEventForReply. Both paths lead into State011SendReplyStartedReachedDone, where an
 * SM_ReplyToWms submachine runs. On REPLY_SENT, isSubRetrievalDone decides whether a second job
 * part is sent before finishing, and each transition into State002FinalState fires
 * triggerBackToTruckAnswerReceived between its exit and entry chains. StatemachineSignals numbers
 * the signals used by all machines in the namespace and registers them once with the simulation.
 */
using Ai;
using RalnenorProzess;


namespace LogistikInterface.Statemachines
{
/// <summary>
/// Statemachine SM_TruckAnswerSingleAndMultiJobs
/// </summary>
internal partial class SM_TruckAnswerSingleAndMultiJobs: LIBaseStatemachine
{
	/// <summary>
	/// Needs to handle nesting depth 2 for chain initial/final transition initialcomponent/SM_TruckAnswerSingleAndMultiJobs
	/// </summary>
	public const int MAX_NESTING_DEPTH = 2;
	/// <summary>
	/// Length of state chain for initial transition initialcomponent/SM_TruckAnswerSingleAndMultiJobs
	/// </summary>
	public const int CHAIN_TOTAL_LENGTH = 11;
	
	/// <summary>
	/// Flags the state logic compares with 0 and 1. No state method writes a 1 into any of them, so
	/// the values that drive the branches must be set outside these state methods through the
	/// public internalVariables field.
	/// </summary>
	public struct InternalVariables
	{
		/// <summary>
		/// Read in State012Initialize on SET_VAR_DONE. A value of 1 leads on to the sub-retrieval
		/// check and 0 goes straight to State017SetEventForReply; any other value leaves the signal
		/// unhandled, so the machine stays in State012Initialize.
		/// </summary>
		public int isMainTruckActionRelocation;
		/// <summary>
		/// Consulted only when the relocation flag is 1. A value of 1 selects
		/// State009RelocationSubRetrieval, 0 selects State017SetEventForReply, and anything else
		/// leaves the machine in State012Initialize.
		/// </summary>
		public int isSubTruckActionRetrieval;
		/// <summary>
		/// Read when REPLY_SENT arrives in State011SendReplyStartedReachedDone: 1 sends the second
		/// job part before finishing, and any other value finishes directly. Unlike the other two
		/// flags, it is not cleared by State003's Data handler.
		/// </summary>
		public int isSubRetrievalDone;
	}
	/// <summary>
	/// The struct is held by value in this field, so a writer must assign through internalVariables
	/// itself, not through a copied struct, for the states to see the change.
	/// </summary>
	public SM_TruckAnswerSingleAndMultiJobs.InternalVariables internalVariables;
	
	/// <summary>
	/// Each action is raised through executeActionEvent with the event parameter and the action,
	/// state and machine names. Where the call sits between the exit and entry chains, its boolean
	/// result decides whether the transition completes.
	/// </summary>
	public event ActionEventHandler setTruckActionVariablesForRelocation;
	public event ActionEventHandler processRelocationSubRetrieval;
	public event ActionEventHandler setTruckActionVariables;
	public event ActionEventHandler sendSecondJobPart;
	public event ActionEventHandler setEventForReply;
	public event ActionEventHandler triggerBackToTruckAnswerReceived;
	
	/// <summary>
	/// Nested reply machine owned by this instance. Apart from reset, its calls come only from
	/// State011SendReplyStartedReachedDone.
	/// </summary>
	protected SM_ReplyToWms m_submachineOf_State011SendReplyStartedReachedDone = new SM_ReplyToWms();
	
	
	public SM_TruckAnswerSingleAndMultiJobs()
	{
		m_maxNestingDepth = MAX_NESTING_DEPTH;
	}
	
	/// <summary>
	/// Resets the state machine.
	/// </summary>
	/// <param name="parentStatemachine">parent state machine</param>
	public override void reset(LIBaseStatemachine parentStatemachine)
	{
		// Pointing back at TopState lets the next Init descend again, TopState to State003 and
		// then State012Initialize. The submachine is reset in the same call, with this instance as
		// its parent.
		m_stateFunc = TopState;
		m_parentStatemachine = parentStatemachine;
		
		m_submachineOf_State011SendReplyStartedReachedDone.reset(this);
	}
	
	/// <summary>
	/// Get wrapper to submachine State011SendReplyStartedReachedDone of this statemachine
	/// </summary>
	public SM_ReplyToWms GetSubmachine_State011SendReplyStartedReachedDone()
	{
		return m_submachineOf_State011SendReplyStartedReachedDone;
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
			// Init is taken one level at a time: TopState moves to State003, whose own Init
			// handler then moves on to the innermost initial state, State012Initialize.
			m_stateFunc = State003TruckAnswerSingleAndMultiJobs;
			return null;
		}
		// All other events end here, since TopState has no enclosing state to return.
		return null;
	}
	
	protected StateFunc State003TruckAnswerSingleAndMultiJobs(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Init)
		{
			m_stateFunc = State012Initialize;
			return null;
		}
		else if (pEvent.type == LIEventType.Data)
		{
			// Both routing flags are cleared before the handler runs, so values from an earlier
			// answer do not steer this one unless the handler sets them again.
			internalVariables.isMainTruckActionRelocation = 0;
			internalVariables.isSubTruckActionRetrieval = 0;
			executeActionEvent(setTruckActionVariablesForRelocation, pEvent.param, "setTruckActionVariablesForRelocation", "TruckAnswerSingleAndMultiJobs", "SM_TruckAnswerSingleAndMultiJobs");
			return null;
		}
		else if (pEvent.signal == StatemachineSignals.QUIT)
		{
			// QUIT is caught at the enclosing state, so it applies from any substate that does not
			// handle it itself. The order is exit chain up to the final state, then
			// triggerBackToTruckAnswerReceived, then the entry chain.
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			// A false result returns after the exits have already run, so the entry chain into
			// State002FinalState is skipped.
			if (!executeActionEvent(triggerBackToTruckAnswerReceived, pEvent.param, "triggerBackToTruckAnswerReceived", "TruckAnswerSingleAndMultiJobs", "SM_TruckAnswerSingleAndMultiJobs")) return null;
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		// Unhandled events go to TopState, which drops them.
		return TopState;
	}
	
	protected StateFunc State009RelocationSubRetrieval(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			executeActionEvent(processRelocationSubRetrieval, pEvent.param, "processRelocationSubRetrieval", "RelocationSubRetrieval", "SM_TruckAnswerSingleAndMultiJobs");
			return null;
		}
		else if (pEvent.type == LIEventType.Done)
		{
			// A Done-type event, not a signal, moves on to the reply submachine state, with no
			// action in between.
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State011SendReplyStartedReachedDone;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		// Anything else, QUIT included, is passed to State003TruckAnswerSingleAndMultiJobs.
		return State003TruckAnswerSingleAndMultiJobs;
	}
	
	protected StateFunc State011SendReplyStartedReachedDone(LIEvent pEvent)
	{
		/* submachine state */
		if(pEvent.type == LIEventType.Init)
		{
			// Init restarts the nested SM_ReplyToWms with the event parameter, and Reentry and
			// Stop are passed on to it the same way.
			m_submachineOf_State011SendReplyStartedReachedDone.reinit(pEvent.param);
			return null;
		}
		else if(pEvent.type == LIEventType.Reentry)
		{
			m_submachineOf_State011SendReplyStartedReachedDone.reentry();
			return null;
		}
		else if(pEvent.type == LIEventType.Stop)
		{
			m_submachineOf_State011SendReplyStartedReachedDone.stop();
			return null;
		}
		else if(pEvent.type != LIEventType.Check &&
			pEvent.type != LIEventType.EmptyTrigger &&
			pEvent.type != LIEventType.Done &&
			pEvent.type != LIEventType.Data &&
			pEvent.type != LIEventType.Exit &&
			m_submachineOf_State011SendReplyStartedReachedDone.isRunning())
		{
			// While the submachine runs, events of any type outside the five excluded ones are
			// offered to it first. Only those it reports as unhandled fall through to the
			// transitions below.
			if (m_submachineOf_State011SendReplyStartedReachedDone.handleEvent(pEvent)) return null;
		}
		/* submachine state */
		if (pEvent.type == LIEventType.Data)
		{
			// Data is consumed here with no action. If it were not, it would reach State003, whose
			// Data handler clears the routing flags and fires
			// setTruckActionVariablesForRelocation.
			return null;
		}
		else if (pEvent.type == LIEventType.Exit)
		{
			// Leaving the state exits the submachine first, then clears its debug trace.
			m_submachineOf_State011SendReplyStartedReachedDone.exit();
			m_submachineOf_State011SendReplyStartedReachedDone.debugClear("Leaving submachine of State011SendReplyStartedReachedDone");
			return null;
		}
		/* nothing defined for LIEventType.EmptyTrigger */
		else if(pEvent.signal == StatemachineSignals.REPLY_SENT)
		{
			// With 1, the machine routes through State015SendSecondJobPartToTruck. Otherwise it
			// finishes now, firing triggerBackToTruckAnswerReceived between the exits and entries.
			if (internalVariables.isSubRetrievalDone == 1)
			{
				StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc lastState = State015SendSecondJobPartToTruck;
				execExitChain(chain, lastState, pEvent.param);
				execEntryChain(chain, lastState, pEvent.param);
				return null;
			}
			else
			{
				StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc lastState = State002FinalState;
				execExitChain(chain, lastState, pEvent.param);
				if (!executeActionEvent(triggerBackToTruckAnswerReceived, pEvent.param, "triggerBackToTruckAnswerReceived", "SendReplyStartedReachedDone", "SM_TruckAnswerSingleAndMultiJobs")) return null;
				execEntryChain(chain, lastState, pEvent.param);
				return null;
			}
		}
		// Events that neither the submachine nor this state handles go to
		// State003TruckAnswerSingleAndMultiJobs.
		return State003TruckAnswerSingleAndMultiJobs;
	}
	
	protected StateFunc State012Initialize(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// The flags are not read here; the branch below waits for the SET_VAR_DONE signal
			// before reading them.
			executeActionEvent(setTruckActionVariables, pEvent.param, "setTruckActionVariables", "Initialize", "SM_TruckAnswerSingleAndMultiJobs");
			return null;
		}
		else if(pEvent.signal == StatemachineSignals.SET_VAR_DONE)
		{
			// With relocation 1 and sub-retrieval 1, the target is State009RelocationSubRetrieval.
			// With 1 and 0, or with relocation 0 whatever sub-retrieval holds, the target is
			// State017SetEventForReply.
			if (internalVariables.isMainTruckActionRelocation == 1)
			{
				if (internalVariables.isSubTruckActionRetrieval == 1)
				{
					StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
					StateFunc lastState = State009RelocationSubRetrieval;
					execExitChain(chain, lastState, pEvent.param);
					execEntryChain(chain, lastState, pEvent.param);
					return null;
				}
				else if (internalVariables.isSubTruckActionRetrieval == 0)
				{
					StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
					StateFunc lastState = State017SetEventForReply;
					execExitChain(chain, lastState, pEvent.param);
					execEntryChain(chain, lastState, pEvent.param);
					return null;
				}
			}

			// This test is also reached when relocation is 1 but sub-retrieval is neither 0 nor 1.
			// That case fails here too, so SET_VAR_DONE falls through to State003 and on to
			// TopState, where it is dropped.
			if (internalVariables.isMainTruckActionRelocation == 0)
			{
				StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc lastState = State017SetEventForReply;
				execExitChain(chain, lastState, pEvent.param);
				execEntryChain(chain, lastState, pEvent.param);
				return null;
			}
		}
		return State003TruckAnswerSingleAndMultiJobs;
	}
	
	protected StateFunc State015SendSecondJobPartToTruck(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// The machine stays in this state after sendSecondJobPart until SECOND_JOB_SENT
			// arrives.
			executeActionEvent(sendSecondJobPart, pEvent.param, "sendSecondJobPart", "SendSecondJobPartToTruck", "SM_TruckAnswerSingleAndMultiJobs");
			return null;
		}
		/* nothing defined for LIEventType.Done */
		else if(pEvent.signal == StatemachineSignals.SECOND_JOB_SENT)
		{
			// Finishes the same way as the other final transitions: exits, then
			// triggerBackToTruckAnswerReceived, and entry into State002FinalState only if that
			// action returned true.
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State002FinalState;
			execExitChain(chain, lastState, pEvent.param);
			if (!executeActionEvent(triggerBackToTruckAnswerReceived, pEvent.param, "triggerBackToTruckAnswerReceived", "SendSecondJobPartToTruck", "SM_TruckAnswerSingleAndMultiJobs")) return null;
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		return State003TruckAnswerSingleAndMultiJobs;
	}
	
	protected StateFunc State017SetEventForReply(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// After setEventForReply, it is the DONE signal, not a Done-type event, that moves the
			// machine on to the reply submachine state.
			executeActionEvent(setEventForReply, pEvent.param, "setEventForReply", "SetEventForReply", "SM_TruckAnswerSingleAndMultiJobs");
			return null;
		}
		/* nothing defined for LIEventType.Done */
		else if(pEvent.signal == StatemachineSignals.DONE)
		{
			StateFunc[] chain = new StateFunc[CHAIN_TOTAL_LENGTH];
			StateFunc lastState = State011SendReplyStartedReachedDone;
			execExitChain(chain, lastState, pEvent.param);
			execEntryChain(chain, lastState, pEvent.param);
			return null;
		}
		return State003TruckAnswerSingleAndMultiJobs;
	}
	
	protected StateFunc State002FinalState(LIEvent pEvent)
	{
		if (pEvent.type == LIEventType.Data)
		{
			// The final state stops the machine on Data. Other events return TopState directly,
			// skipping State003, so QUIT is not acted on here.
			stop();
			return null;
		}
		/* nothing defined for LIEventType.Done */
		return TopState;
	}

}
}

namespace LogistikInterface.Statemachines
{
/// <summary>
/// Abstract holder with only static members, used through its type name for signal numbers and
/// their one-time registration.
/// </summary>
public abstract class StatemachineSignals
{
	/// <summary>
	/// Set only after the last registration call. If a registerSignal call throws partway, the flag
	/// stays false and the next call starts again from the first signal.
	/// </summary>
	public static bool alreadyRegistered;
/// <summary>
/// TIMEOUT is 12 and NOT_DEFINED_SIGNAL is 13. Each later constant is the previous one plus 1, so
/// DATA_PARSED_VALID is 14, QUIT 17, DONE 21, SET_VAR_DONE 44 and POST_PROCESSING_DONE 59.
/// </summary>
public const int NOT_DEFINED_SIGNAL = 13;
public const int TIMEOUT = 12;
/// <summary>
/// Inserting a constant into this chain shifts the value of every constant after it, and with it
/// the number each registerSignal call below ties to a name.
/// </summary>
public const int DATA_PARSED_VALID = StatemachineSignals.NOT_DEFINED_SIGNAL + 1;
public const int REPLY_SENT = StatemachineSignals.DATA_PARSED_VALID + 1;
public const int DATA_PARSED_ERROR = StatemachineSignals.REPLY_SENT + 1;
public const int QUIT = StatemachineSignals.DATA_PARSED_ERROR + 1;
public const int TRUCK_PARAMETER_CHECKED = StatemachineSignals.QUIT + 1;
public const int SEND_REPLY = StatemachineSignals.TRUCK_PARAMETER_CHECKED + 1;
public const int CHECK_OK = StatemachineSignals.SEND_REPLY + 1;
public const int DONE = StatemachineSignals.CHECK_OK + 1;
public const int PICKING_ASSIST = StatemachineSignals.DONE + 1;
public const int REPEAT = StatemachineSignals.PICKING_ASSIST + 1;
public const int CONVERT = StatemachineSignals.REPEAT + 1;
public const int CONVERSION_SUCCESSFUL = StatemachineSignals.CONVERT + 1;
public const int NO_CONVERSION = StatemachineSignals.CONVERSION_SUCCESSFUL + 1;
public const int CONVERSION_FAILED = StatemachineSignals.NO_CONVERSION + 1;
public const int CONVERSION_TIMEOUT = StatemachineSignals.CONVERSION_FAILED + 1;
public const int JOB_DATA_PRE_PARSED = StatemachineSignals.CONVERSION_TIMEOUT + 1;
public const int ERROR_JOB_DATA_PARSED = StatemachineSignals.JOB_DATA_PRE_PARSED + 1;
public const int ERROR_JOB_DATA_PARSED_INVALID_ACTION = StatemachineSignals.ERROR_JOB_DATA_PARSED + 1;
public const int RS232_DATA_SENT = StatemachineSignals.ERROR_JOB_DATA_PARSED_INVALID_ACTION + 1;
public const int CONVERSION_DONE = StatemachineSignals.RS232_DATA_SENT + 1;
public const int JOB_DATA_PARSED_SAME_JOB = StatemachineSignals.CONVERSION_DONE + 1;
public const int ERROR_JOB_DATA_PARSED_GO_TO_LAST_POS_NOT_POSSIBLE = StatemachineSignals.JOB_DATA_PARSED_SAME_JOB + 1;
public const int JOB_DATA_PARSED = StatemachineSignals.ERROR_JOB_DATA_PARSED_GO_TO_LAST_POS_NOT_POSSIBLE + 1;
public const int JOB_DATA_PRE_PARSED_WITH_WAITING_TIME = StatemachineSignals.JOB_DATA_PARSED + 1;
public const int TRUCK_JOB_PREPARED = StatemachineSignals.JOB_DATA_PRE_PARSED_WITH_WAITING_TIME + 1;
public const int PICKING_ASSIST_STARTED = StatemachineSignals.TRUCK_JOB_PREPARED + 1;
public const int INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET = StatemachineSignals.PICKING_ASSIST_STARTED + 1;
public const int CHECK_REPLY_SECTION = StatemachineSignals.INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET + 1;
public const int NEW_SECTION_TO_PROCESS = StatemachineSignals.CHECK_REPLY_SECTION + 1;
public const int SEND = StatemachineSignals.NEW_SECTION_TO_PROCESS + 1;
public const int SET_VAR_DONE = StatemachineSignals.SEND + 1; 
public const int SECOND_JOB_SENT = StatemachineSignals.SET_VAR_DONE + 1;
public const int JUST_SAVE_PICK_POS = StatemachineSignals.SECOND_JOB_SENT + 1;
public const int USE_OPP_SIDE_WITH_LPK = StatemachineSignals.JUST_SAVE_PICK_POS + 1;
public const int USE_SAME_POS = StatemachineSignals.USE_OPP_SIDE_WITH_LPK + 1;
public const int USE_OPP_SIDE_EASY = StatemachineSignals.USE_SAME_POS + 1;
public const int OPP_SIDE_TRUE = StatemachineSignals.USE_OPP_SIDE_EASY + 1;
public const int START_TIMER = StatemachineSignals.OPP_SIDE_TRUE + 1;
public const int OPP_SIDE_FALSE = StatemachineSignals.START_TIMER + 1;
public const int CONVERTER_ANSWERED = StatemachineSignals.OPP_SIDE_FALSE + 1;
public const int SEND_TO_CONVERTER = StatemachineSignals.CONVERTER_ANSWERED + 1;
public const int ALL_DATA_CONVERTED = StatemachineSignals.SEND_TO_CONVERTER + 1;
public const int LOOP_RELOCATION = StatemachineSignals.ALL_DATA_CONVERTED + 1;
public const int MATCH_SUCCESSFUL = StatemachineSignals.LOOP_RELOCATION + 1;
public const int MATCH_FAILED = StatemachineSignals.MATCH_SUCCESSFUL + 1;
public const int POST_PROCESSING_DONE = StatemachineSignals.MATCH_FAILED + 1;

	/// <summary> Registration method for defined signals.</summary>
	public static void registerSignals()
	{
		// Repeated calls do nothing once a full run has completed.
		if (alreadyRegistered) return;
		
		// Each call passes the owning machine's name, the signal number and a display text.
		// TIMEOUT and NOT_DEFINED_SIGNAL are not registered here.
		Simulation.Instance.registerSignal("SM_AutoIdReceived", StatemachineSignals.DATA_PARSED_VALID, "DATA_PARSED_VALID");
		Simulation.Instance.registerSignal("SM_AutoIdReceived", StatemachineSignals.REPLY_SENT, "REPLY_SENT");
		Simulation.Instance.registerSignal("SM_AutoIdReceived", StatemachineSignals.DATA_PARSED_ERROR, "DATA_PARSED_ERROR");
		Simulation.Instance.registerSignal("SM_AutoIdReceived", StatemachineSignals.QUIT, "QUIT");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.TRUCK_PARAMETER_CHECKED, "TRUCK_PARAMETER_CHECKED ");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.SEND_REPLY, "SEND_REPLY");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.CHECK_OK, "CHECK_OK");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.DONE, "DONE");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.PICKING_ASSIST, "PICKING_ASSIST");
		Simulation.Instance.registerSignal("SM_TruckAnswerReceived", StatemachineSignals.REPEAT, "REPEAT");
		Simulation.Instance.registerSignal("SM_TruckLocationReceived", StatemachineSignals.CONVERT, "CONVERT");
		Simulation.Instance.registerSignal("SM_TruckLocationReceived", StatemachineSignals.CONVERSION_SUCCESSFUL, "CONVERSION_SUCCESSFUL");
		Simulation.Instance.registerSignal("SM_TruckLocationReceived", StatemachineSignals.NO_CONVERSION, "NO_CONVERSION");
		Simulation.Instance.registerSignal("SM_TruckLocationReceived", StatemachineSignals.CONVERSION_FAILED, "CONVERSION_FAILED");
		Simulation.Instance.registerSignal("SM_TruckLocationReceived", StatemachineSignals.CONVERSION_TIMEOUT, "CONVERSION_TIMEOUT");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.JOB_DATA_PRE_PARSED, "JOB_DATA_PRE_PARSED");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.ERROR_JOB_DATA_PARSED, "ERROR_JOB_DATA_PARSED");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.ERROR_JOB_DATA_PARSED_INVALID_ACTION, "ERROR_JOB_DATA_PARSED_INVALID_ACTION");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.RS232_DATA_SENT, "RS232_DATA_SENT");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.CONVERSION_DONE, "CONVERSION_DONE");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.JOB_DATA_PARSED_SAME_JOB, "JOB_DATA_PARSED_SAME_JOB");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.ERROR_JOB_DATA_PARSED_GO_TO_LAST_POS_NOT_POSSIBLE, "ERROR_JOB_DATA_PARSED_GO_TO_LAST_POS_NOT_POSSIBLE");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.JOB_DATA_PARSED, "JOB_DATA_PARSED");
		Simulation.Instance.registerSignal("SM_InputFromWms", StatemachineSignals.JOB_DATA_PRE_PARSED_WITH_WAITING_TIME, "JOB_DATA_PRE_PARSED_WITH_WAITING_TIME");
		Simulation.Instance.registerSignal("SM_SendTruckJob", StatemachineSignals.TRUCK_JOB_PREPARED, "TRUCK_JOB_PREPARED");
		Simulation.Instance.registerSignal("SM_SendTruckJob", StatemachineSignals.PICKING_ASSIST_STARTED, "PICKING_ASSIST_STARTED");
		Simulation.Instance.registerSignal("SM_SendTruckJob", StatemachineSignals.INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET, "INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET");
		Simulation.Instance.registerSignal("SM_ReplyToWms", StatemachineSignals.CHECK_REPLY_SECTION, "CHECK_REPLY_SECTION");
		Simulation.Instance.registerSignal("SM_ReplyToWms", StatemachineSignals.NEW_SECTION_TO_PROCESS, "NEW_SECTION_TO_PROCESS");
		Simulation.Instance.registerSignal("SM_ReplyToWms", StatemachineSignals.SEND, "SEND");
		// These are the two signals that SM_TruckAnswerSingleAndMultiJobs waits for, in
		// State012Initialize and State015SendSecondJobPartToTruck.
		Simulation.Instance.registerSignal("SM_TruckAnswerSingleAndMultiJobs", StatemachineSignals.SET_VAR_DONE, "SET_VAR_DONE");
		Simulation.Instance.registerSignal("SM_TruckAnswerSingleAndMultiJobs", StatemachineSignals.SECOND_JOB_SENT, "SECOND_JOB_SENT");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.JUST_SAVE_PICK_POS, "JUST_SAVE_PICK_POS /*1, 6 */");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.USE_OPP_SIDE_WITH_LPK, "USE_OPP_SIDE_WITH_LPK /* 5 */");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.USE_SAME_POS, "USE_SAME_POS /* 3 */");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.USE_OPP_SIDE_EASY, "USE_OPP_SIDE_EASY /* 4 */");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.OPP_SIDE_TRUE, "OPP_SIDE_TRUE");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.START_TIMER, "START_TIMER");
		Simulation.Instance.registerSignal("SM_PickingAssistSend", StatemachineSignals.OPP_SIDE_FALSE, "OPP_SIDE_FALSE");
		Simulation.Instance.registerSignal("SM_ConversionWaitAndReceiveAnswer", StatemachineSignals.CONVERTER_ANSWERED, "CONVERTER_ANSWERED");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.SEND_TO_CONVERTER, "SEND_TO_CONVERTER");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.ALL_DATA_CONVERTED, "ALL_DATA_CONVERTED");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.LOOP_RELOCATION, "LOOP_RELOCATION");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.MATCH_SUCCESSFUL, "MATCH_SUCCESSFUL");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.MATCH_FAILED, "MATCH_FAILED");
		Simulation.Instance.registerSignal("SM_Conversion", StatemachineSignals.POST_PROCESSING_DONE, "POST_PROCESSING_DONE");
		alreadyRegistered = true;
	}

}
}
