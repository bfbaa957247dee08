/*
 * Runs a hierarchical state machine for one received auto-ID message: it enters
 * State004ParseReceivedData, whose entry action is expected to raise one of three
 * AUTOID_RECEIVED_SIGNALS. A valid or not-valid result first runs its own marker action and then
 * moves to State005SendReplyAutoId, which hosts an SM_ReplyToWms submachine. An invalid result
 * goes straight to the final state without a reply. Each transition runs the exit chain, then the
 * optional action, then the entry chain. The actions are events that the owner wires up. A
 * REPLY_ACK that the submachine leaves unconsumed ends the machine in State002FinalState, which
 * calls stop().
 */
using SmTclFileNETProxy;



using LogistikInterface.Model;
using LogistikInterface.Model.DatagramObjects;
using LogistikInterface.Utility;
using LogistikInterface.LogiComponents;

namespace LogistikInterface.Statemachines
{
	partial class SM_AutoIdReceived : LIBaseStatemachine {
		public const int MAX_NESTING_DEPTH = 2;
		/// <summary>
		/// The chain arrays below are created with a literal 11 that equals this constant, so
		/// changing the constant alone does not resize them.
		/// </summary>
		public const int CHAIN_TOTAL_LENGTH = 11;
		public event ActionEventHandler parseAutoIdData;
		public event ActionEventHandler setEventAutoIdDataReceived;
		public event ActionEventHandler setEventAutoIdDataNotValid;
		/// <summary>
		/// Owned by this machine and driven only while State005SendReplyAutoId is active; reset
		/// hands it this machine as its parent.
		/// </summary>
		protected SM_ReplyToWms m_submachineOf_State005SendReplyAutoId = new SM_ReplyToWms();
		public SM_AutoIdReceived() { m_maxNestingDepth = MAX_NESTING_DEPTH; }
		/// <summary>
		/// Puts the machine back at TopState and resets the owned submachine, so it must run before
		/// the first INIT for m_stateFunc to be valid.
		/// </summary>
		public override void reset(LIBaseStatemachine parentStatemachine) { m_stateFunc = TopState; m_parentStatemachine = parentStatemachine; m_submachineOf_State005SendReplyAutoId.reset(this); }
		public SM_ReplyToWms GetSubmachine_State005SendReplyAutoId() { return m_submachineOf_State005SendReplyAutoId; }
		/// <summary>
		/// Returning null ends the bubbling of any event that reaches the top; INIT descends into
		/// State003AutoIdReceived.
		/// </summary>
		protected override StateFunc TopState(LIEvent pEvent) { if (pEvent.type == LIEventType.INIT) { m_stateFunc = State003AutoIdReceived; return null; } return null; }
		/// <summary>
		/// This state is a pure container: its INIT continues down to State004ParseReceivedData,
		/// and it passes everything except ENTRY up to TopState.
		/// </summary>
		protected StateFunc State003AutoIdReceived(LIEvent pEvent) { if (pEvent.type == LIEventType.INIT) { m_stateFunc = State004ParseReceivedData; return null; } else if (pEvent.type == LIEventType.ENTRY) { return null; } return TopState; }
		protected StateFunc State004ParseReceivedData(LIEvent pEvent) {
			if (pEvent.type == LIEventType.ENTRY) { executeActionEvent(parseAutoIdData, pEvent.param, "parseAutoIdData", "ParseReceivedData", "SM_AutoIdReceived"); return null; }
			if(pEvent.signal == (int)AUTOID_RECEIVED_SIGNALS.AUTOID_VALID) {
				// Exits are collected into chain up to the target's common ancestor, then the
				// action runs, then the entries; if the action returns false the method returns
				// before any entry, so the target state is not entered.
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State005SendReplyAutoId;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(setEventAutoIdDataReceived, pEvent.param, "setEventAutoIdDataReceived", "ParseReceivedData", "SM_AutoIdReceived")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)AUTOID_RECEIVED_SIGNALS.AUTOID_NOT_VALID) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State005SendReplyAutoId;
				execExitChain(chain, targetState, pEvent.param);
				if (!executeActionEvent(setEventAutoIdDataNotValid, pEvent.param, "setEventAutoIdDataNotValid", "ParseReceivedData", "SM_AutoIdReceived")) return null; 
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			else if(pEvent.signal == (int)AUTOID_RECEIVED_SIGNALS.AUTOID_INVALID) {
				// No action and no reply here, so an invalid ID ends the machine directly.
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003AutoIdReceived; 
		}
		protected StateFunc State005SendReplyAutoId(LIEvent pEvent) {
			// INIT, REENTRY and STOP are passed to the submachine's lifecycle. Other
			// non-structural events go to it only while it is running, and they stop here if
			// handleEvent reports them consumed.
			if (pEvent.type == LIEventType.INIT) { m_submachineOf_State005SendReplyAutoId.reinit(pEvent.param);  return null; }
			else if (pEvent.type == LIEventType.REENTRY) { m_submachineOf_State005SendReplyAutoId.reentry(); return null; }
			else if (pEvent.type == LIEventType.STOP) { m_submachineOf_State005SendReplyAutoId.stop(); return null; }
			else if (pEvent.type != LIEventType.SIGINT && pEvent.type != LIEventType.CHAINEVENT
				 && pEvent.type != LIEventType.CHECK && pEvent.type != LIEventType.ENTRY && pEvent.type != LIEventType.EXIT 
				 && m_submachineOf_State005SendReplyAutoId.isRunning() && m_submachineOf_State005SendReplyAutoId.handleEvent(pEvent)) { return null; }

			// Only ENTRY, EXIT, and events the submachine did not consume (or any event while it
			// is not running) reach the checks below.
			if (pEvent.type == LIEventType.ENTRY) { return null; }
			else if (pEvent.type == LIEventType.EXIT) { m_submachineOf_State005SendReplyAutoId.exit(); m_submachineOf_State005SendReplyAutoId.debugClear("Leaving submachine of State005SendReplyAutoId"); return null; }
			else if(pEvent.signal == (int)PROVIDE_PDA_INTERFACE_SIGNALS.REPLY_ACK) {
				StateFunc [] chain = new StateFunc[11];
				StateFunc targetState = State002FinalState;
				execExitChain(chain, targetState, pEvent.param);
				execEntryChain(chain, targetState, pEvent.param); 
				return null;
			}
			return State003AutoIdReceived; 
		}
		/// <summary>
		/// Entering the final state stops this machine; any other event bubbles to TopState.
		/// </summary>
		protected StateFunc State002FinalState(LIEvent pEvent) { if (pEvent.type == LIEventType.ENTRY) { stop(); return null; } return TopState; }
	}
}
