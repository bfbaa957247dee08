/*
 * Drives one conversion round-trip as a hierarchical state machine, with State003Conversion
 * enclosing every working state. The flow starts at State010Init and sends the job to the
 * converter. It then waits in State006WaitForConverterAnswer through an
 * SM_ConversionWaitAndReceiveAnswer submachine. An OK answer updates the job data and enters
 * State007LoopForRelocation, which either sends again (looping back to waiting) or proceeds to
 * regex matching in State008MatchYGroups. A successful match goes to post-processing and then
 * sends the truck data back. A failed match goes to an SM_ReplyToWms reply and then sends the
 * error back. A timeout, a converter error signal, or an ERROR_OCCURS bubbling up to
 * State003Conversion also ends in State002FinalState after sendErrorEventBack. Actions are events
 * supplied by the owner, and a false action result aborts the transition before the entry chain.
 */
using SmTclFileNETProxy;



using LogistikInterface.Model;
using LogistikInterface.Model.DatagramObjects;
using LogistikInterface.Utility;
using LogistikInterface.LogiComponents;

namespace LogistikInterface.Statemachines
{
	partial class SM_Conversion : LIBaseStatemachine {
		public const int MAX_NESTING_DEPTH = 2;
		/// <summary>
		/// Matches the literal 11 used for every chain array in this class; the arrays are not
		/// sized from it.
		/// </summary>
		public const int CHAIN_TOTAL_LENGTH = 11;
		public event ActionEventHandler initWaitForConverterAnswerSm;
		public event ActionEventHandler resetParkingConversionWaitAndReceiveAnswerWrapper;
		public event ActionEventHandler loopForRelocation;
		public event ActionEventHandler matchRegexYGroups;
		public event ActionEventHandler postProcessingOfConverterAnswer;
		public event ActionEventHandler initConversion;
		public event ActionEventHandler sendToConverter;
		public event ActionEventHandler updateJobDataWithConverterData;
		public event ActionEventHandler setEventYMatchFailed;
		public event ActionEventHandler sendTruckDataBack;
		public event ActionEventHandler sendErrorEventBack;
		/// <summary>
		/// Active only while State006WaitForConverterAnswer is the current state; INIT
		/// reinitialises it with the event parameter.
		/// </summary>
		protected SM_ConversionWaitAndReceiveAnswer m_submachineOf_State006WaitForConverterAnswer = new SM_ConversionWaitAndReceiveAnswer();
		/// <summary>
		/// Separate reply submachine, used only after a failed Y match.
		/// </summary>
		protected SM_ReplyToWms m_submachineOf_State013SendReplyYMatchFailed = new SM_ReplyToWms();
		public SM_Conversion() { m_maxNestingDepth = MAX_NESTING_DEPTH; }
		/// <summary>
		/// Both submachines are reset with this machine as parent, so a restart also clears any
		/// state left in them.
		/// </summary>
		public override void reset(LIBaseStatemachine parentStatemachine) { m_stateFunc = TopState; m_parentStatemachine = parentStatemachine; m_submachineOf_State006WaitForConverterAnswer.reset(this); m_submachineOf_State013SendReplyYMatchFailed.reset(this); }
		public SM_ConversionWaitAndReceiveAnswer GetSubmachine_State006WaitForConverterAnswer() { return m_submachineOf_State006WaitForConverterAnswer; }
		public SM_ReplyToWms GetSubmachine_State013SendReplyYMatchFailed() { return m_submachineOf_State013SendReplyYMatchFailed; }
		protected override StateFunc TopState(LIEvent pEvent) { if (pEvent.type == LIEventType.INIT) { m_stateFunc = State003Conversion; return null; } return null; }
		/// <summary>
		/// Every working state returns State003Conversion for unhandled events, so ERROR_OCCURS
		/// raised during any of them lands here and ends the conversion with sendErrorEventBack.
		/// </summary>
		protected StateFunc State003Conversion(LIEvent pEvent) { if (pEvent.type == LIEventType.INIT) { m_stateFunc = State010Init; return null; } else if (pEvent.type == LIEventType.ENTRY) { return null; }
			else if(pEvent.signal == (int)CONVERSION_PARENT_SIGNALS.ERROR_OCCURS) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendErrorEventBack, pEvent.param, "sendErrorEventBack", "Conversion", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return TopState; 
		}
		protected StateFunc State006WaitForConverterAnswer(LIEvent pEvent) {
			// Events other than the structural ones (SIGINT, CHAINEVENT, CHECK, ENTRY, EXIT) go to
			// the running submachine first. Only events it does not consume reach the timeout and
			// answer checks below.
			if (pEvent.type == LIEventType.INIT) { m_submachineOf_State006WaitForConverterAnswer.reinit(pEvent.param);  return null; }
			else if (pEvent.type == LIEventType.REENTRY) { m_submachineOf_State006WaitForConverterAnswer.reentry(); return null; }
			else if (pEvent.type == LIEventType.STOP) { m_submachineOf_State006WaitForConverterAnswer.stop(); return null; }
			else if (pEvent.type != LIEventType.SIGINT && pEvent.type != LIEventType.CHAINEVENT
				 && pEvent.type != LIEventType.CHECK && pEvent.type != LIEventType.ENTRY && pEvent.type != LIEventType.EXIT 
				 && m_submachineOf_State006WaitForConverterAnswer.isRunning() && m_submachineOf_State006WaitForConverterAnswer.handleEvent(pEvent)) { return null; }

			// On EXIT the submachine is shut down before
			// resetParkingConversionWaitAndReceiveAnswerWrapper runs. Every way out of this state,
			// including the CONTINUE loop back into it, passes through this cleanup.
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(initWaitForConverterAnswerSm, pEvent.param, "initWaitForConverterAnswerSm", "WaitForConverterAnswer", "SM_Conversion"); return null; }
			else if (pEvent.type == LIEventType.EXIT) { m_submachineOf_State006WaitForConverterAnswer.exit(); m_submachineOf_State006WaitForConverterAnswer.debugClear("Leaving submachine of State006WaitForConverterAnswer"); executeActionEvent(resetParkingConversionWaitAndReceiveAnswerWrapper, pEvent.param, "resetParkingConversionWaitAndReceiveAnswerWrapper", "WaitForConverterAnswer", "SM_Conversion");  return null; }
			else if(pEvent.signal == (int)CONVERSION_RETRIEVE_TIMEOUT_SIGNALS.SIGNAL_TIMEOUT) {
				// A timeout and a NATO_ERROR_RECEIVED take the same path: sendErrorEventBack runs
				// after the exits, then the final state is entered.
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendErrorEventBack, pEvent.param, "sendErrorEventBack", "WaitForConverterAnswer", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)CONVERSION_RETRIEVE_TIMEOUT_SIGNALS.NATO_ERROR_RECEIVED) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendErrorEventBack, pEvent.param, "sendErrorEventBack", "WaitForConverterAnswer", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)CONVERSION_RETRIEVE_RECEIVED_SIGNALS.NATO_OK_RECEIVED) {
				// Converter data is written into the job only on success, after the waiting state
				// has been exited and before relocation is looked at.
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State007LoopForRelocation;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(updateJobDataWithConverterData, pEvent.param, "updateJobDataWithConverterData", "WaitForConverterAnswer", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		protected StateFunc State007LoopForRelocation(LIEvent pEvent) {
			// loopForRelocation's outcome decides the next step: JOB_IS_RELOCATED continues to
			// matching, and CONTINUE_SIGNAL sends to the converter again.
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(loopForRelocation, pEvent.param, "loopForRelocation", "LoopForRelocation", "SM_Conversion"); return null; }
			else if(pEvent.signal == (int)CONVERSION_RELOCATION_SIGNALS.JOB_IS_RELOCATED) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State008MatchYGroups;
				execExitChain(chain, targetState, pEvent.param);
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)CONVERSION_RELOCATION_SIGNALS.CONTINUE_SIGNAL) {
				// Leaving to State006WaitForConverterAnswer re-runs its entry action, so each
				// extra converter request starts a fresh wait; the loop repeats until a
				// JOB_IS_RELOCATED signal arrives.
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State006WaitForConverterAnswer;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendToConverter, pEvent.param, "sendToConverter", "LoopForRelocation", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		protected StateFunc State008MatchYGroups(LIEvent pEvent) {
			// matchRegexYGroups is expected to answer with MATCH_SUCCESS or MATCH_FAILED; without
			// either, the machine stays here until an enclosing state handles a later event.
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(matchRegexYGroups, pEvent.param, "matchRegexYGroups", "MatchYGroups", "SM_Conversion"); return null; }
			else if(pEvent.signal == (int)CONVERSION_MATCH_SIGNALS.MATCH_SUCCESS) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State009PostProcessing;
				execExitChain(chain, targetState, pEvent.param);
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)CONVERSION_MATCH_SIGNALS.MATCH_FAILED) {
				StateFunc [] chain = new StateFunc[11];
				// setEventYMatchFailed prepares the failure before the reply submachine is
				// entered; if it returns false, the reply state is not entered.
				StateFunc targetState = State013SendReplyYMatchFailed;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(setEventYMatchFailed, pEvent.param, "setEventYMatchFailed", "MatchYGroups", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		protected StateFunc State009PostProcessing(LIEvent pEvent) {
			// Only FINISH moves on, and sendTruckDataBack is the sole success-side report to the
			// caller.
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(postProcessingOfConverterAnswer, pEvent.param, "postProcessingOfConverterAnswer", "PostProcessing", "SM_Conversion"); return null; }
			else if(pEvent.signal == (int)CONVERSION_FINISHED_SIGNALS.FINISH) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendTruckDataBack, pEvent.param, "sendTruckDataBack", "PostProcessing", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		protected StateFunc State010Init(LIEvent pEvent) {
			// The first converter request is sent from here, after initConversion has run on
			// entry.
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(initConversion, pEvent.param, "initConversion", "Init", "SM_Conversion"); return null; }
			else if(pEvent.signal == (int)CONVERSION_INIT_SIGNALS.SEND_JOB_TO_CONVERSION) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State006WaitForConverterAnswer;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendToConverter, pEvent.param, "sendToConverter", "Init", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		protected StateFunc State013SendReplyYMatchFailed(LIEvent pEvent) {
			// Same submachine delegation as the waiting state, applied to the reply that follows a
			// failed match.
			if (pEvent.type == LIEventType.INIT) { m_submachineOf_State013SendReplyYMatchFailed.reinit(pEvent.param);  return null; }
			else if (pEvent.type == LIEventType.REENTRY) { m_submachineOf_State013SendReplyYMatchFailed.reentry(); return null; }
			else if (pEvent.type == LIEventType.STOP) { m_submachineOf_State013SendReplyYMatchFailed.stop(); return null; }
			else if (pEvent.type != LIEventType.SIGINT && pEvent.type != LIEventType.CHAINEVENT
				 && pEvent.type != LIEventType.CHECK && pEvent.type != LIEventType.ENTRY && pEvent.type != LIEventType.EXIT 
				 && m_submachineOf_State013SendReplyYMatchFailed.isRunning() && m_submachineOf_State013SendReplyYMatchFailed.handleEvent(pEvent)) { return null; }

			// The REPLY_ACK that reaches this state after the reply still reports the conversion
			// as an error through sendErrorEventBack.
			if (pEvent.type == LIEventType.ENTRY) { return null; }
			else if (pEvent.type == LIEventType.EXIT) { m_submachineOf_State013SendReplyYMatchFailed.exit(); m_submachineOf_State013SendReplyYMatchFailed.debugClear("Leaving submachine of State013SendReplyYMatchFailed"); return null; }
			else if(pEvent.signal == (int)PROVIDE_PDA_INTERFACE_SIGNALS.REPLY_ACK) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(sendErrorEventBack, pEvent.param, "sendErrorEventBack", "SendReplyYMatchFailed", "SM_Conversion")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003Conversion; 
		}
		/// <summary>
		/// Entering the final state stops the machine; other events bubble to TopState.
		/// </summary>
		protected StateFunc State002FinalState(LIEvent pEvent) { if (pEvent.type == LIEventType.ENTRY) { stop(); return null; } return TopState; }
	}
}
