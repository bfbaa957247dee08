#pragma warning disable 0162
#pragma warning disable 1591

using System.Windows.Forms;
using Common.LIProcessFrame.Statemachines;
using LogistikInterface.Userlogfile;

namespace LogistikInterface.Statemachines
{
    partial class SM_SendTruckJob : LIBaseStatemachine
    {

        // Summary:
        //		defines the maximum nesting depth of statemachines. 
        // Scope: public
        //
        public const int MAX_NESTING_DEPTH = 2;

        // Summary:
        //		defines the total length of action chains in statemachines 
        // Scope: public
        //
        public const int CHAIN_TOTAL_LENGTH = 11;

        // Summary: internal variables ...
        // Scope: public
        //
        public struct InternalVariables 
        {
            /// <summary>
            /// Read by State004PrepareSending on signal 38: 0 leads to the final check and 1 leads
            /// to the conversion submachine. Any other value matches neither branch, so that signal
            /// goes on to State003SendTruckJob. This class itself only writes 0 here, in State003's
            /// INIT case; other values arrive through the public internalVariables field.
            /// </summary>
            public int isConversionUsed;
            /// <summary>
            /// Read by State005SendReplyBeforeSendToTruck on LIS_RRS_4_POS_RULES: 0 sends straight
            /// to State008SendToTruck and 1 goes through State017StartPickingAssist first. Any
            /// other value leaves that signal unhandled there. Like the conversion flag, this class
            /// only writes 0 to it.
            /// </summary>
            public int isPickingAssistUsed;
		};

        // create data object
        public InternalVariables internalVariables = new InternalVariables();

        // (Public) - CLASS EVENTHANDLER SECTION:-------------------------------------------------
        public event ActionEventHandler prepareEmptyPalStackHeightOffset;
        /// <summary>
        /// checkAndShowMessageBox and checkOperationQuitted are raised in this order by State006's
        /// INIT. If the first returns false, the second is not raised.
        /// </summary>
        public event ActionEventHandler checkAndShowMessageBox;
        public event ActionEventHandler checkOperationQuitted;
        /// <summary>
        /// Raised by State008's INIT. That state is reached directly from State005 when picking
        /// assist is off, or from State017 after picking assist on signal 39.
        /// </summary>
        public event ActionEventHandler sendToTruck;
        /// <summary>
        /// Raised on every EXIT of State028Conversion, after the conversion submachine has been
        /// exited and its debug trace cleared. It makes no difference whether the exit leads to
        /// State027 or back to State006.
        /// </summary>
        public event ActionEventHandler rewriteTruckJob;
        /// <summary>
        /// Raised by State027's INIT, before the LIS_REQ_START that leads to the final state.
        /// </summary>
        public event ActionEventHandler rewriteCurrentJob;
        /// <summary>
        /// Raised between the exit chain and the entry chain when State004 goes to State028, so it
        /// comes before State028's ENTRY reinitialises the conversion submachine.
        /// </summary>
        public event ActionEventHandler initConversionStatemachine;
        /// <summary>
        /// Raised on signal 19 of State006 between the exit and entry chains, just before State005
        /// reinitialises its reply submachine with the same event param.
        /// </summary>
        public event ActionEventHandler setEventWmsBeforeSendToTruck;
        /// <summary>
        /// setIsConversionUsed, setIsPickingAssistUsed and resetRepeatCounterIfTruckAnswersWith101
        /// are the three ENTRY actions of State003, raised in that order.
        /// </summary>
        public event ActionEventHandler setIsConversionUsed;
        public event ActionEventHandler setIsPickingAssistUsed;
        public event ActionEventHandler resetRepeatCounterIfTruckAnswersWith101;
        /// <summary>
        /// Raised only on the path from State004 to State006 without conversion. The conversion
        /// path raises initConversionStatemachine instead.
        /// </summary>
        public event ActionEventHandler updateCurrentJobData;
        /// <summary>
        /// setEventWmsInvalidEmptyPalCollectHeightOffset and then
        /// logInvalidEmptyPalCollectHeightOffset are raised on signal 40 of State006, before
        /// State018 is entered.
        /// </summary>
        public event ActionEventHandler setEventWmsInvalidEmptyPalCollectHeightOffset;
        public event ActionEventHandler logInvalidEmptyPalCollectHeightOffset;

        // submachine regions ...
        protected SM_ReplyToWms m_submachineOf_State005SendReplyBeforeSendToTruck = new SM_ReplyToWms();
        /// <summary>
        /// Picking-assist submachine, active only while State017StartPickingAssist is the current
        /// state.
        /// </summary>
        protected SM_PickingAssistSend m_submachineOf_State017StartPickingAssist = new SM_PickingAssistSend();
        /// <summary>
        /// A second SM_ReplyToWms instance, separate from State005's, so each reply state drives
        /// its own submachine state.
        /// </summary>
        protected SM_ReplyToWms m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset = new SM_ReplyToWms();
        /// <summary>
        /// Conversion submachine for State028Conversion. On its exit this machine also raises
        /// rewriteTruckJob.
        /// </summary>
        protected SM_Conversion m_submachineOf_State028Conversion = new SM_Conversion();



        // submachines construction functions

        public SM_SendTruckJob()
        {
            // Stores the nesting limit of 2 in the base field m_maxNestingDepth for the base class
            // to use.
            m_maxNestingDepth = MAX_NESTING_DEPTH;
        }

        /// <summary>
        /// Puts the machine back at TopState and records its parent. It then resets all four
        /// submachines with this instance as their parent, so a single reset reaches every nested
        /// machine this class owns.
        /// </summary>
        public override void reset(LIBaseStatemachine parentStatemachine)
        {
            m_stateFunc = TopState;
            m_parentStatemachine = parentStatemachine;

 			m_submachineOf_State005SendReplyBeforeSendToTruck.reset(this);
 			m_submachineOf_State017StartPickingAssist.reset(this);
 			m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.reset(this);
 			m_submachineOf_State028Conversion.reset(this);
        }

        // query methods for submachine objects
		public SM_ReplyToWms GetSubmachine_State005SendReplyBeforeSendToTruck()
        {
            // Hands out the reply submachine that State005SendReplyBeforeSendToTruck drives. The
            // same field is returned on every call.
            return m_submachineOf_State005SendReplyBeforeSendToTruck;
        }
		public SM_PickingAssistSend GetSubmachine_State017StartPickingAssist()
        {
            return m_submachineOf_State017StartPickingAssist;
        }
		public SM_ReplyToWms GetSubmachine_State018SendReplyInvalidEmptyPalCollectHeightOffset()
        {
            return m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset;
        }
		public SM_Conversion GetSubmachine_State028Conversion()
        {
            return m_submachineOf_State028Conversion;
        }
        // top state. always called and should be the root of all states

        protected override StateFunc TopState(LIEvent pEvent)
        {
            // TopState handles only ENTRY, which makes State003SendTruckJob the current state. Any
            // other event that reaches it is dropped by returning null.
            switch (pEvent.type)
            {

			case LIEventType.ENTRY:
				m_stateFunc = State003SendTruckJob;
				return null;

            
            } // switch events.type

            // unhandled event
            return null;
        } // TopState


        /// <summary>
        /// State004, 005, 006, 008, 017, 018 and 028 each return this state when they leave an
        /// event unhandled. Its LIS_REQ_START transition is therefore the fallback for all of them.
        /// </summary>
        protected StateFunc State003SendTruckJob(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.ENTRY:
                // The ENTRY actions run in order, and a false result from any of them returns at
                // once. For example, if setIsPickingAssistUsed fails, the repeat-counter reset and
                // the switch to State004PrepareSending are both skipped.
                if(!executeActionEvent(setIsConversionUsed, pEvent.param, "setIsConversionUsed", "SendTruckJob", "SM_SendTruckJob"))
                {
                   return null;
                }
                
                // SM_SendTruckJob::State003SendTruckJob<ENTRY SECTION END>



                if(!executeActionEvent(setIsPickingAssistUsed, pEvent.param, "setIsPickingAssistUsed", "SendTruckJob", "SM_SendTruckJob"))
                {
                   return null;
                }
                
                // SM_SendTruckJob::State003SendTruckJob<ENTRY SECTION END>



                if(!executeActionEvent(resetRepeatCounterIfTruckAnswersWith101, pEvent.param, "resetRepeatCounterIfTruckAnswersWith101", "SendTruckJob", "SM_SendTruckJob"))
                {
                   return null;
                }
                
                // SM_SendTruckJob::State003SendTruckJob<ENTRY SECTION END>



				m_stateFunc = State004PrepareSending;
				return null;



			case LIEventType.INIT:

				// INIT clears both flags to 0. That is the value that picks the final check over
				// conversion in State004 and the direct send over picking assist in State005.
				internalVariables.isConversionUsed = 0;

				internalVariables.isPickingAssistUsed = 0;

				// SM_SendTruckJob::State003SendTruckJob<INIT SECTION END>


				return null;




                        default: 
                            switch(pEvent.signal)
                            {
                            
                            case LIWmsTel.LIS_REQ_START:
                              {

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                // LIS_REQ_START here, or passed up from a substate that does not
                                // handle it, jumps straight to State027RewriteCurrentJob without
                                // going through the remaining steps.
                                StateFunc destState_0 = State027RewriteCurrentJob;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);
                                // The exit chain runs first and then the entry chain into the
                                // target, both using a fresh array of CHAIN_TOTAL_LENGTH slots.
                                // Actions that belong to a transition are raised between the two
                                // calls, as in State004 and State006.
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;
                              }


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            // State003's own parent is TopState, so events it does not handle are passed there.
            return new StateFunc(TopState);

        } // StateFunc State003SendTruckJob



        protected StateFunc State004PrepareSending(LIEvent pEvent)
        {
			switch(pEvent.type)
			{
			case LIEventType.INIT:

                            // This is the only INIT action, so the null returned is the same
                            // whether it succeeds or fails.
                            if(!executeActionEvent(prepareEmptyPalStackHeightOffset, pEvent.param, "prepareEmptyPalStackHeightOffset", "PrepareSending", "SM_SendTruckJob"))
                            {
                                return null;
                            }
                            

                return null;




                        default: 
                            switch(pEvent.signal)
                            {
                            // Signal 38 branches on isConversionUsed. With 0: exit chain, then
                            // updateCurrentJobData, then State006 is entered. With 1: exit chain,
                            // then initConversionStatemachine, then State028 is entered. With 2
                            // both conditions fail, the inner break leaves the switch, and
                            // State003SendTruckJob is returned.
                            case 38:

                              if ( internalVariables.isConversionUsed == 0 )
                                {


                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State006FinalCheckBeforeSending;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);


                                // If this action fails, the exit chain has already run but the
                                // entry chain does not, so State006 is not entered.
                                if(!executeActionEvent(updateCurrentJobData, pEvent.param, "updateCurrentJobData", "PrepareSending", "SM_SendTruckJob"))
                                {
                                   return null;
                                }



                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;
                              }

                              if ( internalVariables.isConversionUsed == 1 )
                                {


                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_1 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_1 = State028Conversion;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_1, destState_1, pEvent.param);


                                // The same order applies here: a false result stops the transition
                                // after the exit chain and before State028 is entered.
                                if(!executeActionEvent(initConversionStatemachine, pEvent.param, "initConversionStatemachine", "PrepareSending", "SM_SendTruckJob"))
                                {
                                   return null;
                                }



                                execEntryChain(nestedStateFunc_1, destState_1, pEvent.param);

                                return null;
                              }

                              // add condition(s) (if any) to avoid compiler warning
                              break;

                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(State003SendTruckJob);

        } // StateFunc State004PrepareSending



        /// <summary>
        /// Wraps a SM_ReplyToWms submachine. ENTRY reinitialises it with the event param, REENTRY
        /// and STOP are forwarded to it, and other events are offered to it before this state's own
        /// cases see them.
        /// </summary>
        protected StateFunc State005SendReplyBeforeSendToTruck(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.ENTRY:
                m_submachineOf_State005SendReplyBeforeSendToTruck.reinit(pEvent.param);
				return null;

			case LIEventType.REENTRY:
                m_submachineOf_State005SendReplyBeforeSendToTruck.reentry();
                return null;

			case LIEventType.STOP:
                m_submachineOf_State005SendReplyBeforeSendToTruck.stop();
                return null;

            } // switch events.type


			// dispatching event to running submachine? 

			if (pEvent.type != LIEventType.INTERNAL  &&
				pEvent.type != LIEventType.TERMINATE &&
				pEvent.type != LIEventType.START     &&
				pEvent.type != LIEventType.INIT      &&
				pEvent.type != LIEventType.EXIT      &&
				m_submachineOf_State005SendReplyBeforeSendToTruck.isRunning() &&
				m_submachineOf_State005SendReplyBeforeSendToTruck.handleEvent(pEvent) == true) // cqae HIT
			{
				// This point is reached only when the event type is not INTERNAL, TERMINATE,
				// START, INIT or EXIT, the submachine is running, and handleEvent reports true.
				// Because && short-circuits, handleEvent is never called on a submachine that is
				// not running.
				return null;
			}

			switch (pEvent.type)
			{

			case LIEventType.INIT:

				// SM_SendTruckJob::State005SendReplyBeforeSendToTruck<INIT SECTION END>

				return null; // cqae MISS



			case LIEventType.EXIT:

				// EXIT ends the submachine and clears its debug trace, so leaving this state by
				// any transition also ends the reply exchange.
				m_submachineOf_State005SendReplyBeforeSendToTruck.exit();
				m_submachineOf_State005SendReplyBeforeSendToTruck.debugClear("Leaving submachine of State005SendReplyBeforeSendToTruck");

				return null; // cqae MISS



                        default: 
                            switch(pEvent.signal)
                            {
                            // This case only runs when the submachine is not running or did not
                            // handle LIS_RRS_4_POS_RULES. It then branches on isPickingAssistUsed:
                            // 0 goes to State008SendToTruck and 1 goes to
                            // State017StartPickingAssist. Any other value breaks out, and the
                            // signal goes on to State003SendTruckJob.
                            case LIWmsTel.LIS_RRS_4_POS_RULES:

                              if ( internalVariables.isPickingAssistUsed == 0 )
                                {


                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State008SendToTruck;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;
                              }

                              if ( internalVariables.isPickingAssistUsed == 1 )
                                {


                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_1 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_1 = State017StartPickingAssist;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_1, destState_1, pEvent.param);
                                execEntryChain(nestedStateFunc_1, destState_1, pEvent.param);

                                return null;
                              }

                              break;

                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(State003SendTruckJob);

        } // StateFunc State005SendReplyBeforeSendToTruck



        /// <summary>
        /// Final checks before sending. Its INIT raises the check actions, and signal 19 or 40 then
        /// picks one of the two reply submachines.
        /// </summary>
        protected StateFunc State006FinalCheckBeforeSending(LIEvent pEvent)
        {
			switch(pEvent.type)
			{
			case LIEventType.INIT:

                            // If checkAndShowMessageBox returns false, checkOperationQuitted is
                            // not raised for this INIT.
                            if(!executeActionEvent(checkAndShowMessageBox, pEvent.param, "checkAndShowMessageBox", "FinalCheckBeforeSending", "SM_SendTruckJob"))
                            {
                                return null;
                            }
                            

                            if(!executeActionEvent(checkOperationQuitted, pEvent.param, "checkOperationQuitted", "FinalCheckBeforeSending", "SM_SendTruckJob"))
                            {
                                return null;
                            }
                            

                return null;




                        default: 
                            switch(pEvent.signal)
                            {
                            // Signal 19 leads to the reply that comes before the truck send.
                            // setEventWmsBeforeSendToTruck sits between the exit and entry chains,
                            // and a false result leaves State005 unentered.
                            case 19:

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State005SendReplyBeforeSendToTruck;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);


                                if(!executeActionEvent(setEventWmsBeforeSendToTruck, pEvent.param, "setEventWmsBeforeSendToTruck", "FinalCheckBeforeSending", "SM_SendTruckJob"))
                                {
                                   return null;
                                }



                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);


                                return null;

                            // Signal 40 leads to the reply for an invalid offset. Both actions
                            // must return true, in order, before State018 is entered.
                            case 40:

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_1 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_1 = State018SendReplyInvalidEmptyPalCollectHeightOffset;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_1, destState_1, pEvent.param);


                                if(!executeActionEvent(setEventWmsInvalidEmptyPalCollectHeightOffset, pEvent.param, "setEventWmsInvalidEmptyPalCollectHeightOffset", "FinalCheckBeforeSending", "SM_SendTruckJob"))
                                {
                                   return null;
                                }



                                if(!executeActionEvent(logInvalidEmptyPalCollectHeightOffset, pEvent.param, "logInvalidEmptyPalCollectHeightOffset", "FinalCheckBeforeSending", "SM_SendTruckJob"))
                                {
                                   return null;
                                }



                                execEntryChain(nestedStateFunc_1, destState_1, pEvent.param);

                                return null;
                              


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(State003SendTruckJob);

        } // StateFunc State006FinalCheckBeforeSending



        /// <summary>
        /// Raises sendToTruck on INIT. It handles LIS_REQ_START itself, sending it to the same
        /// target that the State003 fallback would use.
        /// </summary>
        protected StateFunc State008SendToTruck(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.INIT:

                            if(!executeActionEvent(sendToTruck, pEvent.param, "sendToTruck", "SendToTruck", "SM_SendTruckJob"))
                            {
                                return null;
                            }
                            

				return null;




                        default: 
                            switch(pEvent.signal)
                            {
                            case LIWmsTel.LIS_REQ_START:
                              {

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State027RewriteCurrentJob;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;
                              }


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(State003SendTruckJob);

        } // StateFunc State008SendToTruck



        /// <summary>
        /// Wraps the picking-assist submachine in the same way State005 wraps its reply. Signal 39
        /// then moves on to State008SendToTruck, so the send follows picking assist.
        /// </summary>
        protected StateFunc State017StartPickingAssist(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.ENTRY:
                m_submachineOf_State017StartPickingAssist.reinit(pEvent.param);
				return null;

			case LIEventType.REENTRY:
                m_submachineOf_State017StartPickingAssist.reentry();
                return null;

			case LIEventType.STOP:
                m_submachineOf_State017StartPickingAssist.stop();
                return null;

            } // switch events.type


			// dispatching event to running submachine? 

			if (pEvent.type != LIEventType.INTERNAL  &&
				pEvent.type != LIEventType.TERMINATE &&
				pEvent.type != LIEventType.START     &&
				pEvent.type != LIEventType.INIT      &&
				pEvent.type != LIEventType.EXIT      &&
				m_submachineOf_State017StartPickingAssist.isRunning() &&
				m_submachineOf_State017StartPickingAssist.handleEvent(pEvent) == true) // cqae HIT
			{
				return null;
			}

			switch (pEvent.type)
			{

			case LIEventType.INIT:

				// SM_SendTruckJob::State017StartPickingAssist<INIT SECTION END>

				return null; // cqae MISS



			case LIEventType.EXIT:

				m_submachineOf_State017StartPickingAssist.exit();
				m_submachineOf_State017StartPickingAssist.debugClear("Leaving submachine of State017StartPickingAssist");

				return null; // cqae MISS



                        default: 
                            switch(pEvent.signal)
                            {
                            case 39:

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State008SendToTruck;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type

            return new StateFunc(State003SendTruckJob);

        } // StateFunc State017StartPickingAssist



        /// <summary>
        /// After this reply, LIS_RRS_4_POS_RULES leads to State027RewriteCurrentJob, so sendToTruck
        /// is not raised on this path.
        /// </summary>
        protected StateFunc State018SendReplyInvalidEmptyPalCollectHeightOffset(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.ENTRY:
                m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.reinit(pEvent.param);
				return null;

			case LIEventType.REENTRY:
                m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.reentry();
                return null;

			case LIEventType.STOP:
                m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.stop();
                return null;

            } // switch events.type


			// dispatching event to running submachine? 

			if (pEvent.type != LIEventType.INTERNAL  &&
				pEvent.type != LIEventType.TERMINATE &&
				pEvent.type != LIEventType.START     &&
				pEvent.type != LIEventType.INIT      &&
				pEvent.type != LIEventType.EXIT      &&
				m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.isRunning() &&
				m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.handleEvent(pEvent) == true) // cqae HIT
			{
				return null;
			}

			switch (pEvent.type)
			{

			case LIEventType.INIT:

				// SM_SendTruckJob::State018SendReplyInvalidEmptyPalCollectHeightOffset<INIT SECTION END>

				return null; // cqae MISS



			case LIEventType.EXIT:

				m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.exit();
				m_submachineOf_State018SendReplyInvalidEmptyPalCollectHeightOffset.debugClear("Leaving submachine of State018SendReplyInvalidEmptyPalCollectHeightOffset");

				return null; // cqae MISS



                        default: 
                            switch(pEvent.signal)
                            {
                            case LIWmsTel.LIS_RRS_4_POS_RULES:

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State027RewriteCurrentJob;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;
                              


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(State003SendTruckJob);

        } // StateFunc State018SendReplyInvalidEmptyPalCollectHeightOffset



        /// <summary>
        /// Runs the conversion submachine. The two signals below either finish through State027 or
        /// return to State006 for the final checks.
        /// </summary>
        protected StateFunc State028Conversion(LIEvent pEvent)
        {
			switch(pEvent.type)
			{

			case LIEventType.ENTRY:
                m_submachineOf_State028Conversion.reinit(pEvent.param);
				return null;

			case LIEventType.REENTRY:
                m_submachineOf_State028Conversion.reentry();
                return null;

			case LIEventType.STOP:
                m_submachineOf_State028Conversion.stop();
                return null;

            } // switch events.type


			// dispatching event to running submachine? 

			if (pEvent.type != LIEventType.INTERNAL  &&
				pEvent.type != LIEventType.TERMINATE &&
				pEvent.type != LIEventType.START     &&
				pEvent.type != LIEventType.INIT      &&
				pEvent.type != LIEventType.EXIT      &&
				m_submachineOf_State028Conversion.isRunning() &&
				m_submachineOf_State028Conversion.handleEvent(pEvent) == true) // cqae HIT
			{
				return null;
			}

			switch (pEvent.type)
			{

			case LIEventType.INIT:

				// SM_SendTruckJob::State028Conversion<INIT SECTION END>

				return null; // cqae MISS



			case LIEventType.EXIT:



				// The EXIT order is: submachine exit, debug clear, then rewriteTruckJob. A false
				// result from rewriteTruckJob only skips the rest of this EXIT case.
				m_submachineOf_State028Conversion.exit();
				m_submachineOf_State028Conversion.debugClear("Leaving submachine of State028Conversion");



                                if(!executeActionEvent(rewriteTruckJob, pEvent.param, "rewriteTruckJob", "Conversion", "SM_SendTruckJob"))
                                {
                                    return null;
                                }
                                


				return null; // cqae MISS



                        default: 
                            switch(pEvent.signal)
                            {
                            // The end signal leaves the conversion for State027RewriteCurrentJob,
                            // and the EXIT case above raises rewriteTruckJob on the way out.
                            case LIWmsTel.LIS_EVENT_WMS_END:  // @5102.0x1B

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State027RewriteCurrentJob;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);


                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;


                            
                            // An invalid-offset signal goes back to State006. Its INIT raises the
                            // checks again, and signal 40 there can then lead into State018.
                            case LIWmsTel.LIS_TRUCK_EMPTY_PAL_COLLECT_HEIGHT_OFFSET_INVALID: // @5102.0x21

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_1 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_1 = State006FinalCheckBeforeSending;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_1, destState_1, pEvent.param);


                                execEntryChain(nestedStateFunc_1, destState_1, pEvent.param);

                                return null;


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type

            return new StateFunc(State003SendTruckJob);

        } // StateFunc State028Conversion



        /// <summary>
        /// Its parent is TopState rather than State003SendTruckJob, so the State003 LIS_REQ_START
        /// fallback does not apply here. This state handles LIS_REQ_START itself.
        /// </summary>
        protected StateFunc State027RewriteCurrentJob(LIEvent pEvent)
        {
			switch(pEvent.type)
			{
			case LIEventType.INIT:

                            if(!executeActionEvent(rewriteCurrentJob, pEvent.param, "rewriteCurrentJob", "RewriteCurrentJob", "SM_SendTruckJob"))
                            {
                                return null;
                            }
                            

                return null;




                        default: 
                            switch(pEvent.signal)
                            {
                            case LIWmsTel.LIS_REQ_START:

                                // (Public) - STATE TRANSITION SECTION:-------------------------------------------
                                // push stateTransition in nestedStateTransition-array
                                StateFunc[] nestedStateFunc_0 = new StateFunc[CHAIN_TOTAL_LENGTH];
                                StateFunc destState_0 = State026FinalState;

                                // execute exect-GOTO
                                execExitChain(nestedStateFunc_0, destState_0, pEvent.param);

                                // Between leaving this state and entering State026FinalState,
                                // LIS_REQ_START is put back in the queue, so the signal that ends
                                // this machine is queued once more.
                                enqueue((int)LIWmsTel.LIS_REQ_START);
                                execEntryChain(nestedStateFunc_0, destState_0, pEvent.param);

                                return null;


                            } // switch SIGNAL
                            break; // switch events.type

            } // switch events.type



            return new StateFunc(TopState);

        } // StateFunc State027RewriteCurrentJob



        /// <summary>
        /// Terminal state: its INIT calls stop() and no other event is handled here.
        /// </summary>
        protected StateFunc State026FinalState(LIEvent pEvent)
        {
			switch(pEvent.type)
			{
			case LIEventType.INIT:

                // generated by transition(s): Event (SM_SendTruckJob::State027RewriteCurrentJob.LIS_REQ_START)

                 stop();
                

                return null;


            } // switch events.type



            return new StateFunc(TopState);

        } // StateFunc State026FinalState

    } // public class SM_SendTruckJob

} // namespace for statemachine
#pragma warning restore 0162
#pragma warning restore 1591
