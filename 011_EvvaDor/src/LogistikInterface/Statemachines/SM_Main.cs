/*
 * Runs a truck's job sequences as a hierarchical state machine. Each state function either handles
 * an event and returns null, or returns its parent state so the event passes up through
 * State206General to TopState. A transition runs execExitChain, then an optional action, then
 * execEntryChain. Entry handlers write fields of internalVariables and then raise one of the
 * public action events, passing pEvent.param. Follow-up signals are posted with enqueue;
 * State206General handles 20, 24, 25, 31 and 50, which lead to idle, simple delete, AVBDone or
 * delete-then-idle. One-shot timers in slots 1 and 2 drive the retry and timeout states.
 */
using System;

namespace LogistikInterface.Statemachines
{
	/// <summary>
	/// Most job groups hang under a parent whose ENTRY does nothing: State321Retrieval,
	/// State342Putaway, State354OrderPicking, State360FreeDrive, State366EmptyPalletStacking,
	/// State414DrivetoPoswithoutstackingoperationandignoreforkside, State429HeightPreselection,
	/// State435Retrievalorputawaybyloadsensor and State468GetPositionfromTruck. Their children
	/// repeat a few shapes. A start state sends a command and branches on the reply signal. A 1500
	/// ms state re-enters the start state. A delete state sends 22 and returns to the start on 26.
	/// An end state reports 70 and posts 20 or 25.
	/// </summary>
	internal class SM_Main : LIBaseStatemachine
	{
		/// <summary>
		/// Raised right after sendToLIInfo is written, so the value set just before the raise is
		/// the only thing that differs between calls. For example, Zielanfahrt entries send 30 or
		/// 34 depending on requiredTurn. Several callers test the bool result and stop the
		/// transition, or skip the command that follows, when it is false.
		/// </summary>
		public event ActionEventHandler sendLIInfo;

		/// <summary>
		/// Raised only from State207IdleTruck's ENTRY. A transition into idle whose in-between
		/// action returned false skips that entry, so it does not raise this event.
		/// </summary>
		public event ActionEventHandler resetCurrentJobData;

		/// <summary>
		/// Raised only from State296AVBDone's ENTRY, after the destination, turn and
		/// stacking-offset fields have been reset for the next long command.
		/// </summary>
		public event ActionEventHandler startWaitToBecomeCurrentJob;

		/// <summary>
		/// Raised with sendToTruckCmd set just before the raise. The value is 22 in the delete and
		/// stacking-check states, 23 in State361Freifahrenstarten, 25 in
		/// State428GettheDatafromtheTruck, 28 in the Dreheneinleiten states and 34 in
		/// State469RequestTruckPosition.
		/// </summary>
		public event ActionEventHandler sendShortCmdToSerialSM;

		/// <summary>
		/// Raised on signal 28, and in State206General also on 30 and 54. In General it runs
		/// between the exit and entry chains; in the stacking-check and wait states it runs before
		/// enqueue(25). A false result in either place ends handling with no transition and nothing
		/// posted.
		/// </summary>
		public event ActionEventHandler abortCurrentJob;

		/// <summary>
		/// Raised with sendToTruckCmd 20, 21, 27, 29 or 37. The destination, destination-for-turn
		/// and stacking-offset fields are whatever they hold at that moment; the Turnerforderlich
		/// states change them just before sending 29, and the Drehen states change them back before
		/// re-entering a start state.
		/// </summary>
		public event ActionEventHandler sendLongCmdToSerialSM;

		/// <summary>
		/// Raised only from State338ReruncanceledJob's ENTRY.
		/// </summary>
		public event ActionEventHandler rerunCanceledJobData;

		/// <summary>
		/// Raised only from State471AutomaticIdle's ENTRY, which is reached when the slot-2 timer
		/// of State469RequestTruckPosition fires.
		/// </summary>
		public event ActionEventHandler logDetailed;

		/// <summary>
		/// Only the nesting limit is set here. m_stateFunc and m_parentStatemachine are assigned in
		/// reset, not in the constructor.
		/// </summary>
		public SM_Main()
		{
			m_maxNestingDepth = MAX_NESTING_DEPTH;
		}

		/// <summary>
		/// Points the machine back at TopState, so an INIT handled there starts the
		/// delete-then-idle sequence again. internalVariables is left as it is. Fields written by
		/// State206General's ENTRY are overwritten when that state is entered. manualInputAVB and
		/// isSameJobAsLast keep their values until State313ManualInput or
		/// State337Reruncancelledormanualjob is entered.
		/// </summary>
		public override void reset(LIBaseStatemachine parentStatemachine)
		{
			m_stateFunc = new LIBaseStatemachine.StateFunc(TopState);
			m_parentStatemachine = parentStatemachine;
		}

		/// <summary>
		/// Root of the hierarchy, returned as parent by State206General. Every path returns null,
		/// so any event other than INIT that reaches here is dropped with no effect.
		/// </summary>
		protected override LIBaseStatemachine.StateFunc TopState(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.INIT)
			{
				// On INIT the machine goes straight into the delete-then-idle sequence, so any job
				// left on the truck from before is cleared before the truck is treated as idle.
				// The framework then enters State206General and State317, so State206General's
				// ENTRY defaults are applied at the start.
				m_stateFunc = State317DeleteandthenIdle;
				return null;
			}
			return null;
		}

		/// <summary>
		/// Parent of idle, both delete loops, the wait states and every job group, so each signal
		/// tested here is a fallback that a child overrides by handling the same signal first.
		/// Example: State301AVBSimpleDelete handles 28 itself by aborting and posting 25 to reach
		/// State296AVBDone. General's abort-then-idle branch for 28 is therefore never reached
		/// while State301 is active.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State206General(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// ENTRY writes the defaults every job starts from. A value of -1 marks no pending
				// truck command, no info value and no currentTruckCommand, and the destination,
				// turn and stacking-offset flags start at 0. The 3000 ms position-request timeout
				// and its enable flag are also set here; only State469RequestTruckPosition reads
				// them.
				internalVariables.sendToTruckCmd = -1;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToTruckAddEmptyPalStackingHeightOffset = 0;
				internalVariables.sendToLIInfo = -1;
				internalVariables.requiredTurn = 0;
				internalVariables.currentTruckCommand = -1;
				internalVariables.isPosReqTimerEnabled = 1;
				internalVariables.posReqTimeout = 3000;
				return null;
			}
			// Signals 60 to 76 and 51 only set sendToLIInfo and raise sendLIInfo, and none of them
			// changes state. The codes are 104 for 61 and 62, 105 for 63, 255 for 60, 71, 76 and
			// 51, and 101 for all others in the range. Example: signal 63 reports 105 and the
			// current leaf state stays active.
			if (pEvent.signal == 60)
			{
				internalVariables.sendToLIInfo = 255;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 61)
			{
				internalVariables.sendToLIInfo = 104;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 62)
			{
				internalVariables.sendToLIInfo = 104;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 63)
			{
				internalVariables.sendToLIInfo = 105;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 64)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 65)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 66)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 67)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 68)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 69)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 70)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 71)
			{
				internalVariables.sendToLIInfo = 255;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 72)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 73)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 74)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 75)
			{
				internalVariables.sendToLIInfo = 101;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			if (pEvent.signal == 76)
			{
				internalVariables.sendToLIInfo = 255;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			// Signal 51 reaches this branch only from states that do not handle it. Most job-start
			// states send 51 to their delete state, and State430HHVstarten posts 50 instead, so
			// from those states no 255 report is produced.
			if (pEvent.signal == 51)
			{
				internalVariables.sendToLIInfo = 255;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main");
				return null;
			}
			// Children post 25 to finish in State296AVBDone. Example: when
			// State326ÜberprüfeStapelspielbegonnen gets 26 or 27 it calls enqueue(25), and this
			// branch then makes the transition.
			if (pEvent.signal == 25)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State296AVBDone;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			// abortCurrentJob runs after the exit chain and before the entry chain. When it
			// returns false the method returns at once, so the entry chain into State207IdleTruck
			// is skipped and resetCurrentJobData is not raised for this event. The branches for 30
			// and 54 use the same pattern.
			if (pEvent.signal == 28)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State207IdleTruck;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "General", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			else if (pEvent.signal == 20)
			{
				// Completion paths post 20 to reach idle without an abort. Example:
				// State416Zielanfahrt on 35 reports 70 and then calls enqueue(20), which this
				// branch turns into a transition to State207IdleTruck.
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State207IdleTruck;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			else if (pEvent.signal == 24)
			{
				// Almost every child posts 24 when it gets signal 23. A 23 in those states
				// therefore ends here, in State301AVBSimpleDelete, whose ENTRY sends short command
				// 22.
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State301AVBSimpleDelete;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			else if (pEvent.signal == 30)
			{
				// Aborts the job and opens State313ManualInput. With a false abort result, the
				// entry chain is skipped, so State313's ENTRY does not run and manualInputAVB is
				// not reset to 0.
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State313ManualInput;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "General", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			else if (pEvent.signal == 54)
			{
				// Same abort-then-idle sequence as 28. No state in this class handles 54 itself,
				// so this branch applies in every state.
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State207IdleTruck;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "General", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			else if (pEvent.signal == 59)
			{
				// Reports 253 between the exit and entry chains. If sendLIInfo returns false,
				// State207IdleTruck is not entered for this event.
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State207IdleTruck;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				internalVariables.sendToLIInfo = 253;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			else
			{
				if (pEvent.signal == 31)
				{
					// Job-start states post 31 when they get signal 77. It enters the
					// delete-then-idle loop without an info report, unlike 50 below.
					LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc8 = State317DeleteandthenIdle;
					execExitChain(chain8, nextStatFunc8, pEvent.param);
					execEntryChain(chain8, nextStatFunc8, pEvent.param);
					return null;
				}
				if (pEvent.signal == 50)
				{
					// State430HHVstarten posts 50 on 51 or 52. It reports 254 first; after that it
					// behaves like 31, but a false report skips entering State317.
					LIBaseStatemachine.StateFunc[] chain9 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc9 = State317DeleteandthenIdle;
					execExitChain(chain9, nextStatFunc9, pEvent.param);
					internalVariables.sendToLIInfo = 254;
					if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "General", "SM_Main"))
					{
						return null;
					}
					execEntryChain(chain9, nextStatFunc9, pEvent.param);
					return null;
				}
				// Any signal not matched here is passed to TopState, where it is dropped.
				return TopState;
			}
		}

		/// <summary>
		/// Idle state. Each entry raises resetCurrentJobData. Signal 23 starts a job through
		/// State296AVBDone. Signal 37 enters State428GettheDatafromtheTruck; on the way it enters
		/// that state's parent State337Reruncancelledormanualjob, whose ENTRY clears
		/// isSameJobAsLast.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State207IdleTruck(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				executeActionEvent(resetCurrentJobData, pEvent.param, "resetCurrentJobData", "IdleTruck", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State296AVBDone;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 37)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State428GettheDatafromtheTruck;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Dispatch point for a new job: the signal that arrives picks the job group, and the
		/// target's ENTRY sends that group's truck command. Unhandled signals go to
		/// State206General, so 28, 30 and 54 abort from here as well.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State296AVBDone(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// These fields are reset before startWaitToBecomeCurrentJob is raised. The next
				// start state's long command therefore goes out with destination 1,
				// destination-for-turn 0 and no stacking offset. Because requiredTurn is 0, its
				// first Zielanfahrt reports 30.
				internalVariables.sendToTruckUseDestination = 1;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToTruckAddEmptyPalStackingHeightOffset = 0;
				internalVariables.requiredTurn = 0;
				executeActionEvent(startWaitToBecomeCurrentJob, pEvent.param, "startWaitToBecomeCurrentJob", "AVBDone", "SM_Main");
				return null;
			}
			// Signal-to-target map: 41 goes to State361, 44 to State368, 45 to State415, 22 to
			// State322, 39 to State343, 40 to State355, 53 to State453, 48 to State430 and 49 to
			// State436. Signal 56 goes to State469, and 46 goes back to idle.
			if (pEvent.signal == 41)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State361Freifahrenstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 44)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State368Ablageeinleiten;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 45)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State415FahrezuEinlagerAuslagerPosstarten;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 22)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State322Auslagerungstarten;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 39)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State343Einlagerungstarten;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 40)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State355Kommissionierungstarten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			if (pEvent.signal == 53)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State453FahrezuKommissionierungsPosstarten;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			// Signal 23 targets this same state instead of posting 24, so here a 23 never leads to
			// State301AVBSimpleDelete.
			if (pEvent.signal == 23)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State296AVBDone;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			if (pEvent.signal == 56)
			{
				LIBaseStatemachine.StateFunc[] chain9 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc9 = State469RequestTruckPosition;
				execExitChain(chain9, nextStatFunc9, pEvent.param);
				execEntryChain(chain9, nextStatFunc9, pEvent.param);
				return null;
			}
			// Signal 46 returns to idle without starting a job; State207IdleTruck's ENTRY then
			// raises resetCurrentJobData.
			if (pEvent.signal == 46)
			{
				LIBaseStatemachine.StateFunc[] chain10 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc10 = State207IdleTruck;
				execExitChain(chain10, nextStatFunc10, pEvent.param);
				execEntryChain(chain10, nextStatFunc10, pEvent.param);
				return null;
			}
			if (pEvent.signal == 48)
			{
				LIBaseStatemachine.StateFunc[] chain11 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc11 = State430HHVstarten;
				execExitChain(chain11, nextStatFunc11, pEvent.param);
				execEntryChain(chain11, nextStatFunc11, pEvent.param);
				return null;
			}
			if (pEvent.signal == 49)
			{
				LIBaseStatemachine.StateFunc[] chain12 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc12 = State436Auslagerungstarten;
				execExitChain(chain12, nextStatFunc12, pEvent.param);
				execEntryChain(chain12, nextStatFunc12, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends short command 22 on entry and waits for the reply. Signals 26 and 27 go to
		/// State296AVBDone, and 29 goes to State314Wait, which comes back here after 1500 ms.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State301AVBSimpleDelete(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AVBSimpleDelete", "SM_Main");
				return null;
			}
			// Overrides General's 28. After abortCurrentJob succeeds, this state posts 25, so the
			// machine ends in State296AVBDone, not idle. A false abort result leaves the state
			// unchanged and posts nothing.
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "AVBSimpleDelete", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			else
			{
				// Signal 23 posts 24, and General's handler for 24 targets this same state.
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 26)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State296AVBDone;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				// Signals 26 and 27 end in State296AVBDone, so resetCurrentJobData is not raised.
				// In State317DeleteandthenIdle the same replies lead to idle.
				if (pEvent.signal == 27)
				{
					LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc2 = State296AVBDone;
					execExitChain(chain2, nextStatFunc2, pEvent.param);
					execEntryChain(chain2, nextStatFunc2, pEvent.param);
					return null;
				}
				// Signal 29 starts a retry loop. State314Wait re-enters this state after timer
				// slot 1 fires, and this state's ENTRY then sends 22 again. The loop repeats for
				// as long as each attempt answers 29.
				if (pEvent.signal == 29)
				{
					LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc3 = State314Wait;
					execExitChain(chain3, nextStatFunc3, pEvent.param);
					execEntryChain(chain3, nextStatFunc3, pEvent.param);
					return null;
				}
				return State206General;
			}
		}

		/// <summary>
		/// manualInputAVB records whether 23 arrived before 28: it is 0 on entry and 1 after a 23.
		/// A later 28 goes to idle while it is 0 and to State296AVBDone once it is 1. Both branches
		/// handle 28, and this class writes only 0 or 1 to the flag, so General's abort for 28 is
		/// never reached from here.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State313ManualInput(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.manualInputAVB = 0;
				return null;
			}
			if (pEvent.signal == 23)
			{
				internalVariables.manualInputAVB = 1;
				return null;
			}
			if (pEvent.signal == 28 && internalVariables.manualInputAVB == 0)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State207IdleTruck;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 28 && internalVariables.manualInputAVB == 1)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State296AVBDone;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// A one-shot wait that re-enters State301AVBSimpleDelete.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State314Wait(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// Change(1500, -1) arms timer slot 1 to fire once after 1500 ms; a period of -1
				// means it does not repeat.
				m_timer[1].Change(1500, -1);
				return null;
			}
			// On EXIT, the slot-1 count is incremented and Change(-1, -1) stops the timer. Leaving
			// early through a General signal therefore leaves no 1500 ms timeout armed.
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[1]++;
				m_timer[1].Change(-1, -1);
				return null;
			}
			// The TIMER branch checks that param is slot 1. A slot-2 timer event does not match
			// and passes up to State206General, which does not handle it.
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(1))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State301AVBSimpleDelete;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends the same command 22 as State301AVBSimpleDelete, but 26 or 27 lead to idle instead
		/// of State296AVBDone, and 29 retries through State318Wait instead of State314Wait.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State317DeleteandthenIdle(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "DeleteandthenIdle", "SM_Main");
				return null;
			}
			// Signal 23 posts 24, which General sends to State301AVBSimpleDelete. A 23 therefore
			// moves from this loop to the simple-delete loop, whose 26 or 27 end in
			// State296AVBDone.
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 29 retries: State318Wait waits 1500 ms on timer slot 1 and then re-enters
			// this state, which sends 22 again.
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State318Wait;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State207IdleTruck;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 27)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State207IdleTruck;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Same 1500 ms slot-1 wait as State314Wait, but it returns to State317DeleteandthenIdle.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State318Wait(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[1].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[1]++;
				m_timer[1].Change(-1, -1);
				return null;
			}
			// Signal 23 is handled here too and posts 24, so the machine leaves this loop for
			// State301AVBSimpleDelete.
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(1))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State317DeleteandthenIdle;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Parent of States 322 to 330, State400Drehen and State451AuftragvorhandenversucheLöschen.
		/// Its only role is to pass unhandled events on to State206General.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State321Retrieval(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends long command 20 with the current destination fields and branches on the reply.
		/// Signal 32 goes to State323 and 33 straight to State324, while 34 enters the State327 to
		/// State329 and State400 sequence. Signals 29 and 36 retry through State330, 51 and 52 go
		/// to State451, and 58 targets this state again.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State322Auslagerungstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 20;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Auslagerungstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 77 posts 31, which General handles by entering State317DeleteandthenIdle.
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			// Signals 36 and 29 both go to State330, which reports 60 and re-enters this state
			// after 1500 ms, so long command 20 is sent again.
			if (pEvent.signal == 36)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State330AndereLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State330AndereLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State323Zielanfahrt;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State327Turnerforderlich;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			// Signals 51 and 52 both go to State451AuftragvorhandenversucheLöschen, which sends 22
			// and comes back here on 26. A 51 in this state therefore never reaches General's 255
			// report.
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State451AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State322Auslagerungstarten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State324AmZielggfStapelspiel;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State451AuftragvorhandenversucheLöschen;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// ENTRY reports 34 when requiredTurn is 1 and 30 otherwise. Example: State327 sets
		/// requiredTurn to 1, State400Drehen re-enters State322, and the next 32 arrives here, so
		/// the report is 34. requiredTurn returns to 0 only when State206General or State296AVBDone
		/// is entered.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State323Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.requiredTurn == 0)
				{
					internalVariables.sendToLIInfo = 30;
				}
				else
				{
					internalVariables.sendToLIInfo = 34;
				}
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 35 reports 70 and then posts 20, so the job ends in idle. If sendLIInfo
			// returns false, nothing is posted and the state stays.
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			else
			{
				if (pEvent.signal == 33)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State324AmZielggfStapelspiel;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State321Retrieval;
			}
		}

		/// <summary>
		/// Reports 40 on entry. Signal 35 ends the job the same way as in State323.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State324AmZielggfStapelspiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			// Here 23 does not post 24. It moves to State326, which sends 22 and checks the reply.
			if (pEvent.signal == 23)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State326ÜberprüfeStapelspielbegonnen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// Waits up to 40000 ms on timer slot 2 for 35 or 28.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State325StapelspielundAVBempfangen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(40000, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			// Signal 35 reports 70 and posts 25, so this path ends in State296AVBDone, not in idle
			// as 35 does in State323.
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "StapelspielundAVBempfangen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			else if (LIEventType.TIMER == pEvent.type && pEvent.param.Equals(2))
			{
				// On timeout, this state posts 24 and General moves to State301AVBSimpleDelete.
				// Leaving runs the EXIT branch above, which stops slot 2.
				enqueue(24);
				return null;
			}
			else
			{
				// Overrides General's 28: after a successful abortCurrentJob it posts 25, so the
				// machine goes back to State296AVBDone instead of idle.
				if (pEvent.signal == 28)
				{
					if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "StapelspielundAVBempfangen", "SM_Main"))
					{
						return null;
					}
					enqueue(25);
					return null;
				}
				return State321Retrieval;
			}
		}

		/// <summary>
		/// Sends short command 22 and branches on the reply. Signals 26 and 27 post 25 and so
		/// return to State296AVBDone, and 28 aborts and then posts 25. Signal 29 waits for the
		/// outcome in State325 with its 40000 ms timer.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State326ÜberprüfeStapelspielbegonnen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "ÜberprüfeStapelspielbegonnen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 26)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 27)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "ÜberprüfeStapelspielbegonnen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State325StapelspielundAVBempfangen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// First step of the sequence State327, State328, State329, State400, driven by signals 32,
		/// 35, 32 and 35. ENTRY sets requiredTurn to 1, switches the destination flags to
		/// destination 0 and destination-for-turn 1, and prepares command 29 and report 31.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State327Turnerforderlich(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.requiredTurn = 1;
				internalVariables.sendToTruckCmd = 29;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 1;
				internalVariables.sendToLIInfo = 31;
				// The long command goes out only if sendLIInfo returned true. On false, the state
				// stays entered with the fields changed but no command 29 sent.
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Turnerforderlich", "SM_Main"))
				{
					return null;
				}
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Turnerforderlich", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State328AnfahrtDrehposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// ENTRY does nothing; this state only waits for 35 to move to State329Dreheneinleiten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State328AnfahrtDrehposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State329Dreheneinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// Reports 32 before setting and sending short command 28. If the report fails,
		/// sendToTruckCmd keeps the value it had before (29 when coming from State327), and no
		/// short command is sent.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State329Dreheneinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 32;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Dreheneinleiten", "SM_Main"))
				{
					return null;
				}
				internalVariables.sendToTruckCmd = 28;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Dreheneinleiten", "SM_Main");
				return null;
			}
			else
			{
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 32)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State400Drehen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State321Retrieval;
			}
		}

		/// <summary>
		/// ENTRY arms timer slot 2 for 1500 ms and reports 60. When the timer fires,
		/// State322Auslagerungstarten is entered again and sends long command 20. This repeats each
		/// time State322 answers 29 or 36.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State330AndereLastaufGabelnoderLAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				internalVariables.sendToLIInfo = 60;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AndereLastaufGabelnoderLAMnichtinGrundstellung", "SM_Main");
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State322Auslagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// Last step of the sequence: waits for 35 and then returns to State322Auslagerungstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State400Drehen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State322Auslagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				// The exit chain runs first. Then destination is set back to 1 and
				// destination-for-turn to 0, and 33 is reported. Only after that is State322
				// entered, so the long command 20 its ENTRY sends uses the destination again.
				// requiredTurn stays 1, and a false report means State322 is not entered.
				internalVariables.sendToTruckUseDestination = 1;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToLIInfo = 33;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State322Auslagerungstarten to start again. Replies 27 and
		/// 29 are not handled here or by State321 or State206General, so they are dropped at
		/// TopState.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State451AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State322Auslagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State321Retrieval;
		}

		/// <summary>
		/// Parent of State338, State339, State340, State341 and State428. ENTRY clears
		/// isSameJobAsLast, so every child branch that requires isSameJobAsLast == 1 is skipped
		/// while it stays 0.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State337Reruncancelledormanualjob(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.isSameJobAsLast = 0;
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Waits after rerunCanceledJobData for the reply signals; 33 moves on to
		/// State339Atposition.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State338ReruncanceledJob(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// ENTRY stores 103 in sendToLIInfo, but the event raised is rerunCanceledJobData,
				// not sendLIInfo.
				internalVariables.sendToLIInfo = 103;
				executeActionEvent(rerunCanceledJobData, pEvent.param, "rerunCanceledJobData", "ReruncanceledJob", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 35 is always handled here. With isSameJobAsLast 1 it reports 70 and posts 25,
			// ending in State296AVBDone. Otherwise nothing happens, and the event does not reach
			// State206General.
			if (pEvent.signal == 35)
			{
				if (internalVariables.isSameJobAsLast == 1)
				{
					internalVariables.sendToLIInfo = 70;
					if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "ReruncanceledJob", "SM_Main"))
					{
						return null;
					}
					enqueue(25);
				}
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State339Atposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State337Reruncancelledormanualjob;
		}

		/// <summary>
		/// Applies the same isSameJobAsLast gate to its entry report 40 and to signals 35 and 78.
		/// Both signals end by posting 25 when the flag is 1 and do nothing otherwise.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State339Atposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.isSameJobAsLast == 1)
				{
					internalVariables.sendToLIInfo = 40;
					executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Atposition", "SM_Main");
					return null;
				}
				return null;
			}
			else
			{
				if (pEvent.signal == 35)
				{
					if (internalVariables.isSameJobAsLast == 1)
					{
						internalVariables.sendToLIInfo = 70;
						if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Atposition", "SM_Main"))
						{
							return null;
						}
						enqueue(25);
					}
					return null;
				}
				// Signal 78 is handled exactly like 35 above.
				if (pEvent.signal == 78)
				{
					if (internalVariables.isSameJobAsLast == 1)
					{
						internalVariables.sendToLIInfo = 70;
						if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Atposition", "SM_Main"))
						{
							return null;
						}
						enqueue(25);
					}
					return null;
				}
				// Signal 23 moves to State341 for the command-22 check instead of posting 24.
				if (pEvent.signal == 23)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State341UeberpruefeStapelspielbegonnen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State337Reruncancelledormanualjob;
			}
		}

		/// <summary>
		/// Same shape as State325, but under State337, and it reports 70 on 35 only when
		/// isSameJobAsLast is 1.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State340StapelspielundAVBempfangen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// The slot-2 timeout here is 4000 ms, while State325, State346 and State439 use
				// 40000 ms.
				m_timer[2].Change(4000, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 35)
			{
				if (internalVariables.isSameJobAsLast == 1)
				{
					internalVariables.sendToLIInfo = 70;
					if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "StapelspielundAVBempfangen", "SM_Main"))
					{
						return null;
					}
					enqueue(25);
				}
				return null;
			}
			// Signal 28 aborts and posts 25 whatever the value of isSameJobAsLast. The timeout
			// check comes after it and posts 24.
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "StapelspielundAVBempfangen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			else
			{
				if (LIEventType.TIMER == pEvent.type && pEvent.param.Equals(2))
				{
					enqueue(24);
					return null;
				}
				return State337Reruncancelledormanualjob;
			}
		}

		/// <summary>
		/// Sends 22 and branches like State326. Signals 26 and 27 post 25, 28 aborts and then posts
		/// 25, and 29 goes to State340StapelspielundAVBempfangen.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State341UeberpruefeStapelspielbegonnen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "UeberpruefeStapelspielbegonnen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 26)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 27)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "UeberpruefeStapelspielbegonnen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State340StapelspielundAVBempfangen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State337Reruncancelledormanualjob;
		}

		/// <summary>
		/// Sends short command 25 on entry. Signal 79 posts 20 and so returns to idle, and 47 moves
		/// to State338ReruncanceledJob. Any other reply passes to State337 and then
		/// State206General.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State428GettheDatafromtheTruck(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 25;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "GettheDatafromtheTruck", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 79)
			{
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 47)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State338ReruncanceledJob;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State337Reruncancelledormanualjob;
		}

		/// <summary>
		/// Parent of States 343 to 351, States 402 to 405 and State452; it only passes unhandled
		/// events to State206General.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State342Putaway(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Counterpart of State322 with long command 21. Signals 29 and 38 retry through State351,
		/// 32 goes to State344, 33 to State345 and 34 to State402. Signals 51 and 52 go to
		/// State452, 58 targets this state again, and 77 posts 31.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State343Einlagerungstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 21;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Einlagerungstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 77 posts 31, which leads through General to State317DeleteandthenIdle.
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			// Signals 29 and 38 both go to State351, which reports 50 and re-enters this state
			// after 1500 ms.
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State351KeineLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State345AmZielggfStapelspiel;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State344Zielanfahrt;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 38)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State351KeineLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State452AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State343Einlagerungstarten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			// Signal 34 enters State402Turnerforderlich; that sequence ends in State405Drehen,
			// which returns here.
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State402Turnerforderlich;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State452AuftragvorhandenversucheLöschen;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Same logic as State323 under State342Putaway. ENTRY reports 34 after a turn and 30
		/// otherwise, and 33 goes to State345AmZielggfStapelspiel.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State344Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.requiredTurn == 0)
				{
					internalVariables.sendToLIInfo = 30;
				}
				else
				{
					internalVariables.sendToLIInfo = 34;
				}
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 35 reports 70 and posts 20, ending in idle; a false report posts nothing.
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			else
			{
				if (pEvent.signal == 33)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State345AmZielggfStapelspiel;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State342Putaway;
			}
		}

		/// <summary>
		/// Reports 40 on entry. Signal 35 ends in idle, and 23 moves to State347 to send 22 and
		/// check the reply.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State345AmZielggfStapelspiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 23)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State347ÜberprüfeStapelspielbegonnen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Same as State325 under State342Putaway. It waits up to 40000 ms on timer slot 2. Signal
		/// 35 reports 70 and posts 25, 28 aborts and posts 25, and the timeout posts 24.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State346StapelspielundAVBempfangen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(40000, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "StapelspielundAVBempfangen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			else if (LIEventType.TIMER == pEvent.type && pEvent.param.Equals(2))
			{
				enqueue(24);
				return null;
			}
			else
			{
				if (pEvent.signal == 28)
				{
					if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "StapelspielundAVBempfangen", "SM_Main"))
					{
						return null;
					}
					enqueue(25);
					return null;
				}
				return State342Putaway;
			}
		}

		/// <summary>
		/// Same as State326 under State342Putaway. Signals 26 and 27 post 25, 28 aborts and then
		/// posts 25, and 29 goes to State346.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State347ÜberprüfeStapelspielbegonnen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "ÜberprüfeStapelspielbegonnen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 26)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 27)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "ÜberprüfeStapelspielbegonnen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State346StapelspielundAVBempfangen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Retry state for State343: it arms slot 2 for 1500 ms and reports 50, where State330
		/// reports 60. When the timer fires, State343 sends long command 21 again.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State351KeineLastaufGabelnoderLAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				internalVariables.sendToLIInfo = 50;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "KeineLastaufGabelnoderLAMnichtinGrundstellung", "SM_Main");
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State343Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Same field writes and report-then-command order as State327; 32 moves to State403.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State402Turnerforderlich(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.requiredTurn = 1;
				internalVariables.sendToTruckCmd = 29;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 1;
				internalVariables.sendToLIInfo = 31;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Turnerforderlich", "SM_Main"))
				{
					return null;
				}
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Turnerforderlich", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State403AnfahrtDrehposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Waits for 35 to move to State404Dreheneinleiten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State403AnfahrtDrehposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State404Dreheneinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Reports 32, then sends short command 28 only if the report succeeded; 32 moves to
		/// State405Drehen.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State404Dreheneinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 32;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Dreheneinleiten", "SM_Main"))
				{
					return null;
				}
				internalVariables.sendToTruckCmd = 28;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Dreheneinleiten", "SM_Main");
				return null;
			}
			else
			{
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 32)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State405Drehen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State342Putaway;
			}
		}

		/// <summary>
		/// Ends this sequence by returning to State343Einlagerungstarten on 35.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State405Drehen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State343Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				// The exit chain runs before these fields change, and the entry chain runs after
				// them. State343's long command 21 therefore goes out with destination 1 and
				// destination-for-turn 0, while requiredTurn stays 1.
				internalVariables.sendToTruckUseDestination = 1;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToLIInfo = 33;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State343Einlagerungstarten to start again.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State452AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State343Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State342Putaway;
		}

		/// <summary>
		/// Parent of States 355 to 358 and State457.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State354OrderPicking(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends long command 27. Signal 33 goes straight to State357AmZiel, 32 to
		/// State356Zielanfahrt and 29 to State358. Signals 51 and 52 go to State457, and 77 posts
		/// 31.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State355Kommissionierungstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 27;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Kommissionierungstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State357AmZiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State356Zielanfahrt;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			// The retry state State358 only arms the 1500 ms timer, with no info report.
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State358LAMnichtinGrundstellung;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State457AuftragvorhandenversucheLöschen;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State457AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			return State354OrderPicking;
		}

		/// <summary>
		/// ENTRY always reports 30, because this group never sets requiredTurn.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State356Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 30;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// This state ends on 78, not 35. A 35 here is not handled by this state, State354 or
			// State206General, so it is dropped.
			if (pEvent.signal == 78)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			else
			{
				if (pEvent.signal == 33)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State357AmZiel;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State354OrderPicking;
			}
		}

		/// <summary>
		/// Reports 40 on entry, and 78 reports 70 and posts 20.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State357AmZiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 78)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZiel", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			// Signal 55 targets this same state.
			if (pEvent.signal == 55)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State357AmZiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State354OrderPicking;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State355 is entered again and sends long command
		/// 27.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State358LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State355Kommissionierungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State354OrderPicking;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State355Kommissionierungstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State457AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State355Kommissionierungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State354OrderPicking;
		}

		/// <summary>
		/// Parent of States 361 to 365 and State463.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State360FreeDrive(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// The only job-start state whose command goes out as a short command (23). Signal 42 goes
		/// to State362, 29 retries through State365, and 51 and 52 go to State463.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State361Freifahrenstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 23;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Freifahrenstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State365LAMnichtinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 42)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State362Freifahren;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State463AuftragvorhandenversucheLöschen;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State463AuftragvorhandenversucheLöschen;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			return State360FreeDrive;
		}

		/// <summary>
		/// Reports 30 on entry, and 43 moves to State363, which ends the job.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State362Freifahren(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 30;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Freifahren", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 43)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State363LAMnachLastwechselinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State360FreeDrive;
		}

		/// <summary>
		/// Ends the job inside its own ENTRY: it reports 70 and, if that succeeds, posts 20. It
		/// handles no signals, so a 23 here passes to State360 and State206General, neither of
		/// which handles it.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State363LAMnachLastwechselinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "LAMnachLastwechselinGrundstellung", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			return State360FreeDrive;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State361 is entered again and sends short
		/// command 23.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State365LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State361Freifahrenstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State360FreeDrive;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State361Freifahrenstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State463AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State361Freifahrenstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State360FreeDrive;
		}

		/// <summary>
		/// Parent of State368 to State413, State418, State419, State450 and State462.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State366EmptyPalletStacking(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// First half of this group. It sends long command 21 with the stacking offset set, and the
		/// states after it lead to State401Aufnahmeeinleiten, which sends long command 20. Signal
		/// 33 goes to State370 and 32 to State369. Signal 38 jumps straight to State401, 34 starts
		/// the State406 sequence, 29 retries through State376, and 51 and 52 go to State462.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State368Ablageeinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 21;
				// The offset flag is set before the long command is raised. It stays 1 until
				// State401Aufnahmeeinleiten, State296AVBDone or State206General writes 0.
				internalVariables.sendToTruckAddEmptyPalStackingHeightOffset = 1;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Ablageeinleiten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State370AmZielggfStapelspiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			// Signal 38 skips the rest of this half and enters State401Aufnahmeeinleiten directly.
			if (pEvent.signal == 38)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State401Aufnahmeeinleiten;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State369Zielanfahrt;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State376LAMnichtinGrundstellung;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State462AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State368Ablageeinleiten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State406Turnerforderlich;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State462AuftragvorhandenversucheLöschen;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Same entry report as the other Zielanfahrt states: 34 after a turn, otherwise 30.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State369Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.requiredTurn == 0)
				{
					internalVariables.sendToLIInfo = 30;
				}
				else
				{
					internalVariables.sendToLIInfo = 34;
				}
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State370AmZielggfStapelspiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			// Here 35 does not end the job. It continues to State401Aufnahmeeinleiten.
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State401Aufnahmeeinleiten;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Reports 40 on entry. Signal 35 moves on to State401Aufnahmeeinleiten instead of ending
		/// the job.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State370AmZielggfStapelspiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State401Aufnahmeeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State368 is entered again and sends long command
		/// 21 with the offset.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State376LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State368Ablageeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Second half of this group. It sends long command 20 without the offset. Signal 33 goes
		/// to State419 and 32 to State418, and 34 starts the State410 sequence. Signals 29 and 36
		/// retry through State450, and 58 targets this state again. Signals 51 and 52 are not
		/// handled here: 51 reaches General's 255 report, and 52 is dropped.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State401Aufnahmeeinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 20;
				// The offset is cleared before the raise, so this command goes out without the
				// stacking height offset that State368 sent.
				internalVariables.sendToTruckAddEmptyPalStackingHeightOffset = 0;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Aufnahmeeinleiten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State419AmZielggfStapelspiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State418Zielanfahrt;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State410Turnerforderlich;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State401Aufnahmeeinleiten;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State450AndereLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			// Signal 36 is handled the same way as 29: both go to the 1500 ms retry in State450.
			if (pEvent.signal == 36)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State450AndereLastaufGabelnoderLAMnichtinGrundstellung;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Same field writes as State327. A successful report 31 is followed by long command 29,
		/// and 32 moves to State407.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State406Turnerforderlich(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.requiredTurn = 1;
				internalVariables.sendToTruckCmd = 29;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 1;
				internalVariables.sendToLIInfo = 31;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Turnerforderlich", "SM_Main"))
				{
					return null;
				}
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Turnerforderlich", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State407AnfahrtDrehposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Waits for 35 to move to State408Dreheneinleiten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State407AnfahrtDrehposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State408Dreheneinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Reports 32 and, if that succeeds, sends short command 28; 32 moves to State409Drehen.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State408Dreheneinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 32;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Dreheneinleiten", "SM_Main"))
				{
					return null;
				}
				internalVariables.sendToTruckCmd = 28;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Dreheneinleiten", "SM_Main");
				return null;
			}
			else
			{
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 32)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State409Drehen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State366EmptyPalletStacking;
			}
		}

		/// <summary>
		/// On 35 it restores destination 1 and destination-for-turn 0 and reports 33 between the
		/// chains. It then re-enters State368Ablageeinleiten, whose ENTRY sets the offset flag to 1
		/// again.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State409Drehen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State368Ablageeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				internalVariables.sendToTruckUseDestination = 1;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToLIInfo = 33;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Turn sequence for the second half: it has the same writes as State406 but leads on
		/// through State411 to State413.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State410Turnerforderlich(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.requiredTurn = 1;
				internalVariables.sendToTruckCmd = 29;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 1;
				internalVariables.sendToLIInfo = 31;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Turnerforderlich", "SM_Main"))
				{
					return null;
				}
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Turnerforderlich", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State411AnfahrtDrehposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Waits for 35 to move to State412Dreheneinleiten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State411AnfahrtDrehposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State412Dreheneinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Reports 32 and, if that succeeds, sends short command 28; 32 moves to State413Drehen.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State412Dreheneinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 32;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Dreheneinleiten", "SM_Main"))
				{
					return null;
				}
				internalVariables.sendToTruckCmd = 28;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Dreheneinleiten", "SM_Main");
				return null;
			}
			else
			{
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 32)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State413Drehen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State366EmptyPalletStacking;
			}
		}

		/// <summary>
		/// On 35 it restores the destination flags and reports 33, then re-enters
		/// State401Aufnahmeeinleiten, which sends long command 20 again.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State413Drehen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State401Aufnahmeeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				internalVariables.sendToTruckUseDestination = 1;
				internalVariables.sendToTruckUseDestinationForTurn = 0;
				internalVariables.sendToLIInfo = 33;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
				{
					return null;
				}
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// ENTRY reports 34 after a turn and 30 otherwise. Signal 35 reports 70 and posts 20, and
		/// 33 goes to State419.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State418Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.requiredTurn == 0)
				{
					internalVariables.sendToLIInfo = 30;
				}
				else
				{
					internalVariables.sendToLIInfo = 34;
				}
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			else
			{
				if (pEvent.signal == 33)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State419AmZielggfStapelspiel;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State366EmptyPalletStacking;
			}
		}

		/// <summary>
		/// Reports 40 on entry, and 35 reports 70 and posts 20, ending the whole group in idle.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State419AmZielggfStapelspiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State401 is entered again and sends long command
		/// 20.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State450AndereLastaufGabelnoderLAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State401Aufnahmeeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State368Ablageeinleiten, not State401, so the group
		/// restarts from its first half.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State462AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State368Ablageeinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State366EmptyPalletStacking;
		}

		/// <summary>
		/// Parent of State415 to State417 and State453 to State464.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State414DrivetoPoswithoutstackingoperationandignoreforkside(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends long command 29 without changing the destination fields. Coming from
		/// State296AVBDone, they hold destination 1 and destination-for-turn 0. Signal 32 goes to
		/// State416 and 29 retries through State417. Signals 51 and 52 go to State454, and 77 posts
		/// 31.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State415FahrezuEinlagerAuslagerPosstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 29;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "FahrezuEinlagerAuslagerPosstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State417LAMnichtinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State416Zielanfahrt;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State454AuftragvorhandenversucheLöschen;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State454AuftragvorhandenversucheLöschen;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Reports 30 on entry, and 35 reports 70 and posts 20. A 33 here is not handled and is
		/// dropped.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State416Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 30;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State415 is entered again and sends long command
		/// 29.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State417LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State415FahrezuEinlagerAuslagerPosstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Sends the same long command 27 as State355, but under State414. Signal 32 goes to
		/// State455, 29 retries through State461, and 51 and 52 go to State460. Signals 77 and 33
		/// are not handled by this state, State414 or State206General, so they are dropped.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State453FahrezuKommissionierungsPosstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 27;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "FahrezuKommissionierungsPosstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State455Zielanfahrt;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State461LAMnichtinGrundstellung;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State460AuftragvorhandenversucheLöschen;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State460AuftragvorhandenversucheLöschen;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State415FahrezuEinlagerAuslagerPosstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State454AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State415FahrezuEinlagerAuslagerPosstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Reports 30 on entry. Signal 33 does not end the job; it moves to State464Löschen, which
		/// sends 22 first.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State455Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 30;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State464Löschen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State453FahrezuKommissionierungsPosstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State460AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State453FahrezuKommissionierungsPosstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State453 is entered again and sends long command
		/// 27.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State461LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State453FahrezuKommissionierungsPosstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Sends short command 22 after the target is reached. Only 26 ends the job here; replies
		/// 27 and 29 are dropped.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State464Löschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Löschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// Signal 26 reports 70 and posts 20, so the machine goes to idle; a false report posts
			// nothing.
			if (pEvent.signal == 26)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Löschen", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			return State414DrivetoPoswithoutstackingoperationandignoreforkside;
		}

		/// <summary>
		/// Parent of State430 to State433.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State429HeightPreselection(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends long command 37. Signal 32 goes to State432 and 29 retries through State431.
		/// Signals 51 and 52 post 50 instead of going to a delete state.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State430HHVstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 37;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "HHVstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			// Signals 51 and 52 post 50. General then reports 254 and enters
			// State317DeleteandthenIdle, so this job is not restarted.
			if (pEvent.signal == 51)
			{
				enqueue(50);
				return null;
			}
			if (pEvent.signal == 52)
			{
				enqueue(50);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State431LAMnichtinGrundstellung;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State432Settoheight;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			return State429HeightPreselection;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State430 is entered again and sends long command
		/// 37.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State431LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State430HHVstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State429HeightPreselection;
		}

		/// <summary>
		/// Reports 30 on entry, and 33 moves to State433Heightreached.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State432Settoheight(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 30;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Settoheight", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State433Heightreached;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State429HeightPreselection;
		}

		/// <summary>
		/// Reports 40 on entry. Signal 78 reports 70 and posts 20, and 55 targets this same state.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State433Heightreached(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Heightreached", "SM_Main");
				return null;
			}
			if (pEvent.signal == 78)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Heightreached", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 55)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State433Heightreached;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State429HeightPreselection;
		}

		/// <summary>
		/// Parent of State436 to State459. ENTRY clears currentTruckCommand to -1, the value
		/// State445Drehen treats as neither 20 nor 21.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State435Retrievalorputawaybyloadsensor(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.currentTruckCommand = -1;
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends long command 20. Signal 36 switches to State447Einlagerungstarten (command 21), 32
		/// goes to State437 and 33 to State438. Signal 34 enters the State441 sequence, 29 retries
		/// through State444, 51 and 52 go to State459, 58 targets this state again, and 77 posts
		/// 31.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State436Auslagerungstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 20;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Auslagerungstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 36)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State447Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State444LAMnichtinGrundstellung;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State437Zielanfahrt;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			// Signal 34 enters the State441 sequence and records 20 in currentTruckCommand, so
			// State445Drehen later returns to this state.
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State441Turnerforderlich;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				// Written after the exit chain and before the entry chain. State441 sits under the
				// same parent, so State435's ENTRY, which writes -1, is not part of this
				// transition.
				internalVariables.currentTruckCommand = 20;
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State459AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State436Auslagerungstarten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State438AmZielggfStapelspiel;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State459AuftragvorhandenversucheLöschen;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// ENTRY reports 34 after a turn and 30 otherwise. Signal 35 reports 70 and posts 20, and
		/// 33 goes to State438.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State437Zielanfahrt(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				if (internalVariables.requiredTurn == 0)
				{
					internalVariables.sendToLIInfo = 30;
				}
				else
				{
					internalVariables.sendToLIInfo = 34;
				}
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Zielanfahrt", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State438AmZielggfStapelspiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Reports 40 on entry, and 35 reports 70 and posts 20. Signal 23 moves to State440 to send
		/// 22 and check the reply.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State438AmZielggfStapelspiel(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 40;
				executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main");
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "AmZielggfStapelspiel", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 23)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State440ÜberprüfeStapelspielbegonnen1;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Waits up to 40000 ms on timer slot 2. Signal 35 reports 70 and posts 25, 28 aborts and
		/// posts 25, and the timeout posts 24.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State439StapelspielundAVBempfangen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(40000, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 35)
			{
				internalVariables.sendToLIInfo = 70;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "StapelspielundAVBempfangen", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			else if (LIEventType.TIMER == pEvent.type && pEvent.param.Equals(2))
			{
				enqueue(24);
				return null;
			}
			else
			{
				if (pEvent.signal == 28)
				{
					if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "StapelspielundAVBempfangen", "SM_Main"))
					{
						return null;
					}
					enqueue(25);
					return null;
				}
				return State435Retrievalorputawaybyloadsensor;
			}
		}

		/// <summary>
		/// Sends 22. Signals 26 and 27 post 25, 28 aborts and then posts 25, and 29 goes to
		/// State439.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State440ÜberprüfeStapelspielbegonnen1(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "ÜberprüfeStapelspielbegonnen1", "SM_Main");
				return null;
			}
			if (pEvent.signal == 26)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 27)
			{
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 28)
			{
				if (!executeActionEvent(abortCurrentJob, pEvent.param, "abortCurrentJob", "ÜberprüfeStapelspielbegonnen1", "SM_Main"))
				{
					return null;
				}
				enqueue(25);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State439StapelspielundAVBempfangen;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Shared by both start states of this group. The value in currentTruckCommand, not the
		/// state the machine came from, decides where State445Drehen returns.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State441Turnerforderlich(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.requiredTurn = 1;
				internalVariables.sendToTruckCmd = 29;
				internalVariables.sendToTruckUseDestination = 0;
				internalVariables.sendToTruckUseDestinationForTurn = 1;
				internalVariables.sendToLIInfo = 31;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Turnerforderlich", "SM_Main"))
				{
					return null;
				}
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Turnerforderlich", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State442AnfahrtDrehposition;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Waits for 35 to move to State443Dreheneinleiten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State442AnfahrtDrehposition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State443Dreheneinleiten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Reports 32 and, if that succeeds, sends short command 28; 32 moves to State445Drehen.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State443Dreheneinleiten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 32;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Dreheneinleiten", "SM_Main"))
				{
					return null;
				}
				internalVariables.sendToTruckCmd = 28;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "Dreheneinleiten", "SM_Main");
				return null;
			}
			else
			{
				if (pEvent.signal == 23)
				{
					enqueue(24);
					return null;
				}
				if (pEvent.signal == 32)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State445Drehen;
					execExitChain(chain, nextStatFunc, pEvent.param);
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				return State435Retrievalorputawaybyloadsensor;
			}
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State436 is entered again and sends long command
		/// 20.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State444LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State436Auslagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Picks the return target from currentTruckCommand, which State436 or State447 wrote when
		/// the turn began.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State445Drehen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 35)
			{
				// Example: entering State441 from State447 on 34 leaves 21 here, so 35 restores
				// the destination flags, reports 33 and re-enters State447. With any value other
				// than 20 or 21, 35 passes up to State435 and General and is dropped.
				if (internalVariables.currentTruckCommand == 20)
				{
					LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc = State436Auslagerungstarten;
					execExitChain(chain, nextStatFunc, pEvent.param);
					internalVariables.sendToTruckUseDestination = 1;
					internalVariables.sendToTruckUseDestinationForTurn = 0;
					internalVariables.sendToLIInfo = 33;
					if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
					{
						return null;
					}
					execEntryChain(chain, nextStatFunc, pEvent.param);
					return null;
				}
				else if (internalVariables.currentTruckCommand == 21)
				{
					LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
					LIBaseStatemachine.StateFunc nextStatFunc2 = State447Einlagerungstarten;
					execExitChain(chain2, nextStatFunc2, pEvent.param);
					internalVariables.sendToTruckUseDestination = 1;
					internalVariables.sendToTruckUseDestinationForTurn = 0;
					internalVariables.sendToLIInfo = 33;
					if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "Drehen", "SM_Main"))
					{
						return null;
					}
					execEntryChain(chain2, nextStatFunc2, pEvent.param);
					return null;
				}
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Sends long command 21. Signal 38 switches back to State436 and 34 enters the State441
		/// sequence with currentTruckCommand 21. Signal 32 goes to State437 and 33 to State438, 29
		/// retries through State449, and 51 and 52 go to State458.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State447Einlagerungstarten(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 21;
				executeActionEvent(sendLongCmdToSerialSM, pEvent.param, "sendLongCmdToSerialSM", "Einlagerungstarten", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 77)
			{
				enqueue(31);
				return null;
			}
			if (pEvent.signal == 33)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State438AmZielggfStapelspiel;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			// Signals 36 in State436 and 38 here let the machine switch between the two start
			// commands 20 and 21 as often as the replies arrive.
			if (pEvent.signal == 38)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State436Auslagerungstarten;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			if (pEvent.signal == 34)
			{
				LIBaseStatemachine.StateFunc[] chain3 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc3 = State441Turnerforderlich;
				execExitChain(chain3, nextStatFunc3, pEvent.param);
				// Written between the chains for the same reason as the 20 in State436:
				// State445Drehen reads it to return here.
				internalVariables.currentTruckCommand = 21;
				execEntryChain(chain3, nextStatFunc3, pEvent.param);
				return null;
			}
			if (pEvent.signal == 32)
			{
				LIBaseStatemachine.StateFunc[] chain4 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc4 = State437Zielanfahrt;
				execExitChain(chain4, nextStatFunc4, pEvent.param);
				execEntryChain(chain4, nextStatFunc4, pEvent.param);
				return null;
			}
			if (pEvent.signal == 52)
			{
				LIBaseStatemachine.StateFunc[] chain5 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc5 = State458AuftragvorhandenversucheLöschen;
				execExitChain(chain5, nextStatFunc5, pEvent.param);
				execEntryChain(chain5, nextStatFunc5, pEvent.param);
				return null;
			}
			if (pEvent.signal == 58)
			{
				LIBaseStatemachine.StateFunc[] chain6 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc6 = State447Einlagerungstarten;
				execExitChain(chain6, nextStatFunc6, pEvent.param);
				execEntryChain(chain6, nextStatFunc6, pEvent.param);
				return null;
			}
			if (pEvent.signal == 29)
			{
				LIBaseStatemachine.StateFunc[] chain7 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc7 = State449LAMnichtinGrundstellung;
				execExitChain(chain7, nextStatFunc7, pEvent.param);
				execEntryChain(chain7, nextStatFunc7, pEvent.param);
				return null;
			}
			if (pEvent.signal == 51)
			{
				LIBaseStatemachine.StateFunc[] chain8 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc8 = State458AuftragvorhandenversucheLöschen;
				execExitChain(chain8, nextStatFunc8, pEvent.param);
				execEntryChain(chain8, nextStatFunc8, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Arms slot 2 for 1500 ms; when it fires, State447 is entered again and sends long command
		/// 21.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State449LAMnichtinGrundstellung(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				m_timer[2].Change(1500, -1);
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.type == LIEventType.TIMER && pEvent.param.Equals(2))
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State447Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State447Einlagerungstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State458AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State447Einlagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Sends 22, and on 26 returns to State436Auslagerungstarten.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State459AuftragvorhandenversucheLöschen(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToTruckCmd = 22;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "AuftragvorhandenversucheLöschen", "SM_Main");
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			if (pEvent.signal == 26)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State436Auslagerungstarten;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			return State435Retrievalorputawaybyloadsensor;
		}

		/// <summary>
		/// Parent of State469 to State471.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State468GetPositionfromTruck(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				return null;
			}
			return State206General;
		}

		/// <summary>
		/// Sends short command 34 and waits for 57. If slot 2 fires first and the request timer is
		/// enabled, the machine moves to State471AutomaticIdle.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State469RequestTruckPosition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				// The due time comes from posReqTimeout, which State206General's ENTRY sets to
				// 3000. The timer is armed before the command is raised.
				m_timer[2].Change(internalVariables.posReqTimeout, -1);
				internalVariables.sendToTruckCmd = 34;
				executeActionEvent(sendShortCmdToSerialSM, pEvent.param, "sendShortCmdToSerialSM", "RequestTruckPosition", "SM_Main");
				return null;
			}
			if (pEvent.type == LIEventType.EXIT)
			{
				m_curTimerCount[2]++;
				m_timer[2].Change(-1, -1);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			// If isPosReqTimerEnabled is not 1, the timer event matches no branch here or in any
			// parent, so the machine stays in this state with the timer spent. This class only
			// ever writes 1 to the flag.
			if (LIEventType.TIMER == pEvent.type && pEvent.param.Equals(2) && internalVariables.isPosReqTimerEnabled == 1)
			{
				LIBaseStatemachine.StateFunc[] chain = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc = State471AutomaticIdle;
				execExitChain(chain, nextStatFunc, pEvent.param);
				execEntryChain(chain, nextStatFunc, pEvent.param);
				return null;
			}
			// Signal 57 moves to State470, which reports 80 and then posts 20.
			if (pEvent.signal == 57)
			{
				LIBaseStatemachine.StateFunc[] chain2 = new LIBaseStatemachine.StateFunc[CHAIN_TOTAL_LENGTH];
				LIBaseStatemachine.StateFunc nextStatFunc2 = State470ReceivedTruckPosition;
				execExitChain(chain2, nextStatFunc2, pEvent.param);
				execEntryChain(chain2, nextStatFunc2, pEvent.param);
				return null;
			}
			return State468GetPositionfromTruck;
		}

		/// <summary>
		/// Reports 80 on entry and, if that succeeds, posts 20 to return to idle. Signal 23 posts
		/// 24 as in the other states.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State470ReceivedTruckPosition(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				internalVariables.sendToLIInfo = 80;
				if (!executeActionEvent(sendLIInfo, pEvent.param, "sendLIInfo", "ReceivedTruckPosition", "SM_Main"))
				{
					return null;
				}
				enqueue(20);
				return null;
			}
			if (pEvent.signal == 23)
			{
				enqueue(24);
				return null;
			}
			return State468GetPositionfromTruck;
		}

		/// <summary>
		/// Reached only from State469's timeout. ENTRY posts 20 and then raises logDetailed, so
		/// logDetailed is raised while this state is still current.
		/// </summary>
		protected LIBaseStatemachine.StateFunc State471AutomaticIdle(LIEvent pEvent)
		{
			if (pEvent.type == LIEventType.ENTRY)
			{
				enqueue(20);
				executeActionEvent(logDetailed, pEvent.param, "logDetailed", "AutomaticIdle", "SM_Main");
				return null;
			}
			return State468GetPositionfromTruck;
		}

		/// <summary>
		/// Stored in m_maxNestingDepth by the constructor. The deepest path here is three parent
		/// steps, for example State445Drehen to State435 to State206General to TopState.
		/// </summary>
		public const int MAX_NESTING_DEPTH = 3;

		/// <summary>
		/// Length of every chain array handed to execExitChain and execEntryChain.
		/// </summary>
		public const int CHAIN_TOTAL_LENGTH = 14;

		/// <summary>
		/// Public struct field. Writes such as internalVariables.sendToLIInfo = 70 change the
		/// stored struct in place; a property of struct type would not allow that. Before
		/// State206General's ENTRY runs, every field holds its default of 0.
		/// </summary>
		public SM_Main.InternalVariables internalVariables;

		/// <summary>
		/// Shared scratch values that entry handlers fill before they raise an action event, plus
		/// flags that steer later branches.
		/// </summary>
		public struct InternalVariables
		{
			/// <summary>
			/// Set to 0 on entry to State313ManualInput and to 1 when 23 arrives there; it decides
			/// where 28 leads.
			/// </summary>
			public int manualInputAVB;

			/// <summary>
			/// Set to 20 or 21 when a turn starts in State436 or State447, and to -1 by
			/// State206General and State435; read only by State445Drehen.
			/// </summary>
			public int currentTruckCommand;

			/// <summary>
			/// Gates the timeout branch of State469RequestTruckPosition; State206General's ENTRY
			/// sets it to 1.
			/// </summary>
			public int isPosReqTimerEnabled;

			/// <summary>
			/// Truck command number written just before sendShortCmdToSerialSM or
			/// sendLongCmdToSerialSM is raised; -1 after State206General's ENTRY.
			/// </summary>
			public int sendToTruckCmd;

			/// <summary>
			/// 1 after State296AVBDone's ENTRY and after each Drehen state, 0 while a turn is being
			/// set up by the Turnerforderlich states.
			/// </summary>
			public int sendToTruckUseDestination;

			/// <summary>
			/// The opposite setting to sendToTruckUseDestination during a turn: 1 in the
			/// Turnerforderlich states, 0 again in the Drehen states and State296AVBDone.
			/// </summary>
			public int sendToTruckUseDestinationForTurn;

			/// <summary>
			/// Set to 1 only by State368Ablageeinleiten, and cleared by State401Aufnahmeeinleiten,
			/// State296AVBDone and State206General.
			/// </summary>
			public int sendToTruckAddEmptyPalStackingHeightOffset;

			/// <summary>
			/// Code written just before sendLIInfo is raised, and also set to 103 by
			/// State338ReruncanceledJob without that event.
			/// </summary>
			public int sendToLIInfo;

			/// <summary>
			/// Set to 1 by the Turnerforderlich states and to 0 by State206General and
			/// State296AVBDone; the Zielanfahrt entries read it to choose between reports 30 and
			/// 34.
			/// </summary>
			public int requiredTurn;

			/// <summary>
			/// Due time in milliseconds for timer slot 2 in State469RequestTruckPosition;
			/// State206General's ENTRY sets it to 3000.
			/// </summary>
			public int posReqTimeout;

			/// <summary>
			/// Cleared by State337's ENTRY; the branches of State338 to State340 that report 40 or
			/// 70 run only when it is 1.
			/// </summary>
			public int isSameJobAsLast;
		}
	}
}
