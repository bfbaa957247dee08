/*
 * Drives one serial exchange with a truck as a hierarchical state machine. IDLE takes a send
 * request, WaitForRS232SendReply triggers the port write, WaitForTruckReply waits for the truck's
 * answer, and Sleep pauses after a port problem before sending again. Each state function returns
 * null when it handles an event, or returns its parent so the event bubbles up: the three send
 * states to SendingReceiving, that state, IDLE and the NDI state to Global, and Global to
 * TopState. A transition runs the exit chain, then any action, then the entry chain; where the
 * action's result is checked, false skips the entry chain. Timers 1 and 2 are one-shot, armed on
 * entry and stopped on exit, and all states share the flags in internalVariables.
 */
using LogistikInterface.Statemachines;

/* #########################################################
 * Standard includes made in every statemachine implementation - do not remove.
 * #########################################################
 */
using System;

using System.Threading;          // needed for Sleep etc


namespace LogistikInterface.Statemachines
{
    /// <summary>
    /// Every state function follows one layout: an ENTRY/EXIT switch on pEvent.type, then switches
    /// on pEvent.signal or TIMEOUT, then its parent is returned. The order of those switches
    /// decides which handler wins when more than one could match.
    /// </summary>
    class SM_Serial : LogistikInterface.Statemachines.LIBaseStatemachine
    {
        
        /// <summary>
        /// The deepest chain here is Global, SendingReceiving and one send state, three levels
        /// below TopState.
        /// </summary>
        public const int MAX_NESTING_DEPTH = 3;
        /// <summary>
        /// Each transition passes a scratch array of this size to execExitChain and execEntryChain.
        /// The value 14 is also the case label for RS232_SEND in IDLE, so changing it also changes
        /// which signal starts a send.
        /// </summary>
        public const int CHAIN_TOTAL_LENGTH = 14;

        /// <summary>
        /// This is a field, not a property, so assignments such as internalVariables.overwrite = 0
        /// change this machine's own struct in place. Turning it into a property would make those
        /// member assignments fail to compile.
        /// </summary>
        public InternalVariables internalVariables;


        /// <summary>
        /// These events are raised through executeActionEvent along with the action, state and
        /// machine names.
        /// </summary>
        public event ActionEventHandler triggerInformationInMainSM;
        public event ActionEventHandler logUnexpectedReplyReceival;
        public event ActionEventHandler sendOutTruckRepeatAnswerToPort;
        /// <summary>
        /// Raised only when timer 1 expires while SendingReceiving handles the timeout.
        /// </summary>
        public event ActionEventHandler checkSendingTimeout;
        public event ActionEventHandler sendOutToPort;
        /// <summary>
        /// Raised when aborted is 1 at a reply or a timeout, and on entry to WaitForTruckReply once
        /// the repeat count passes 3 with overwrite 0.
        /// </summary>
        public event ActionEventHandler resetStatemachine;
        public event ActionEventHandler processRS232Error;
        /// <summary>
        /// Raised wherever overwrite is 1 at a reply, a COMP_DONE or a timeout; overwrite is
        /// cleared only after this returns true.
        /// </summary>
        public event ActionEventHandler setOverwriteActive;
        public event ActionEventHandler triggerReplyInMainSM;
        /// <summary>
        /// Raised when the 3 s timer 2 runs out in WaitForRS232SendReply, between leaving it and
        /// entering Sleep.
        /// </summary>
        public event ActionEventHandler logMissingRS232SendReply;

        /// <summary>
        /// The flags are ints compared only against 0 and 1. With any other value, the
        /// GOT_TRUCK_REPLY branches in the wait states fall through, and the reply ends up logged
        /// by Global.
        /// </summary>
        public struct InternalVariables
        {
            /// <summary>If this flag is set != 0, the en_route_time-division-algorithm is turned off and consecutive order values are directly sent to the lifts (old implementation).</summary>
            public int overwrite ;
            // indicates if user has decided to abort transmission
            public int aborted;
            // old: "Antwort"
            public int lastReceivedTruckAnswer;
            // old: "behandelt"
            public int replyRepeatCnt ; 

            // stores if the truck is currently busy sending or receiving values so timeout msg is not sent while still receiving or sending to truck.
            public int truckBusy;

            // the currently used timeout for sending and receiving
            public int sendingTimeout;
        }

        /// <summary>
        /// Contstructor for this statemachine class. By default it sets the maximum history depth.
        /// </summary>
        public SM_Serial():base()
        {
            // The depth limit is set once here; reset leaves it untouched.
            this.m_maxNestingDepth = MAX_NESTING_DEPTH;
        }

        /// <summary>
        /// Reset all attributes and states of the statemachine to their defaults.
        /// </summary>
        /// <param name="parentStatemachine">The parent statemachine.</param>
        public override void reset(LIBaseStatemachine parentStatemachine)
        {
            // Only the current state changes here: this method stops no timer and clears no flag.
            // Global's ENTRY later clears overwrite and truckBusy.
            m_stateFunc = TopState;
            m_parentStatemachine = parentStatemachine;
        }

        protected override StateFunc TopState(LIEvent pEvent)
        {
            // Every path returns null, so any event that bubbles up from Global and is not GOINIT
            // is dropped here.
            switch (pEvent.type)
            {
                // GOINIT sets the current state directly to IDLE; the framework then enters
                // Global and IDLE.
                case LIEventType.GOINIT:
                    {                        
                        m_stateFunc = State017IDLE;
                        return null;
                    }
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Parent of IDLE, SendingReceiving and the NDI state; it catches the signals those leave
        /// unhandled, and its own unhandled events go to TopState.
        /// </summary>
        protected StateFunc State015Global(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        // Each entry into Global starts with overwrite 0, so the first reply after
                        // initialisation takes the normal path.
                        internalVariables.overwrite = 0;
                        internalVariables.truckBusy = 0;
                        return null;
                    }
                default:
                    break;
            }

            switch (pEvent.signal)
            {
                // No child state handles 21, so this action runs the same way in every state.
                case 21: // GOT_TRUCK_INFORMATION                    
                    {
                        executeActionEvent(triggerInformationInMainSM, pEvent.param, "triggerInformationInMainSM", "Global", "SM_Serial");
                        return null;
                    }
                // Reached when a reply arrives in a state that did not consume it: IDLE, or
                // WaitForRS232SendReply with aborted set or overwrite neither 0 nor 1.
                case 17: // GOT_TRUCK_REPLY                    
                    {
                        executeActionEvent(logUnexpectedReplyReceival, pEvent.param, "logUnexpectedReplyReceival", "Global", "SM_Serial");
                        return null;
                    }
                // Used from IDLE and the NDI state; both wait states handle 18 themselves and also
                // raise the repeat count.
                case 18: // GOT_TRUCK_DATA_INVALID_CHECKSUM                    
                    {
                        executeActionEvent(sendOutTruckRepeatAnswerToPort, pEvent.param, "sendOutTruckRepeatAnswerToPort", "Global", "SM_Serial");
                        return null;
                    }
                // Signal 20 is what the NDI state queues; handling it here lets any substate
                // return to IDLE.
                case 20: // back to idle                    
                    {
                        LIBaseStatemachine.StateFunc newStateFunc = this.State017IDLE;

                        // A fresh array for this transition; the exit chain and the entry chain
                        // receive the same one.
                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                default:
                    break;
            }
            return new StateFunc(TopState);
        }

        /// <summary>
        /// Resting state between exchanges, left only by signal 14 (send) or 19 (NDI exchange).
        /// </summary>
        protected StateFunc State017IDLE(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        internalVariables.truckBusy = 0;
                        return null;
                    }                
                case LIEventType.EXIT:
                    {
                        // Leaving IDLE clears aborted, so each exchange starts with aborted 0, and
                        // an abort set while idle is lost.
                        internalVariables.aborted = 0;
                        return null;
                    }    
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                // The case value is CHAIN_TOTAL_LENGTH, which is 14, the RS232_SEND signal.
                case SM_Serial.CHAIN_TOTAL_LENGTH: // RS232_SEND
                    {
                        StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                // The NDI state is not under SendingReceiving, so sendingTimeout and timer 2 play
                // no part in that exchange.
                case 19: // WAIT_FOR_NDI_REPLY                    
                    {
                        StateFunc newStateFunc = this.State028SendReceiveNavigationDisplayIcon;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                default:
                    break;
            }
            // Signals IDLE leaves unhandled go to Global; for example, 17 is logged as unexpected
            // and 18 asks for a repeat.
            return new StateFunc(State015Global);
        }

        /// <summary>
        /// Parent of WaitForRS232SendReply, WaitForTruckReply and Sleep. It arms timer 1 when it is
        /// entered, stops it when it is left, and marks the truck busy in between.
        /// </summary>
        protected StateFunc State019SendingReceiving(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        // One-shot after sendingTimeout ms. Timer.Change throws
                        // ArgumentOutOfRangeException for any negative value except
                        // Timeout.Infinite (-1), and -1 means no timeout at all.
                        m_timer[1].Change(internalVariables.sendingTimeout, Timeout.Infinite);
                        internalVariables.truckBusy = 1;
                        return null;
                    }
                case LIEventType.EXIT:
                    {
                        // The count for timer 1 goes up on every exit that stops it, here and in
                        // the NDI state.
                        m_curTimerCount[1]++;
                        m_timer[1].Change(Timeout.Infinite, Timeout.Infinite);
                        internalVariables.truckBusy = 0;
                        return null;
                    }
                case LIEventType.TIMEOUT:
                    // param carries the number of the timer that fired. A timer 2 timeout that no
                    // child consumed passes on through Global to TopState, which drops it.
                    if (pEvent.param.Equals(1))
                    {                        
                        executeActionEvent(checkSendingTimeout, pEvent.param, "checkSendingTimeout", "SendingReceiving", "SM_Serial");
                        return null;
                    }
                    break;
            }
            return new StateFunc(State015Global);
        }

        /// <summary>
        /// Each entry arms a 3 s one-shot on timer 2 and raises sendOutToPort, so transitions from
        /// WaitForTruckReply and Sleep into this state resend the message.
        /// </summary>
        protected StateFunc State020WaitForRS232SendReply(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        m_timer[2].Change(3000, Timeout.Infinite);      //  serial send timeouts and others
                        executeActionEvent(sendOutToPort, pEvent.param, "sendOutToPort", "WaitForRS232SendReply", "SM_Serial");
                        return null;
                    }
                case LIEventType.EXIT:
                    {
                        // The count for timer 2 goes up on every exit that stops it, in each state
                        // that uses that timer.
                        m_curTimerCount[2]++;
                        m_timer[2].Change(Timeout.Infinite, Timeout.Infinite);
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                case 17: // GOT_TRUCK_REPLY
                    // With aborted nonzero nothing below runs, and the reply ends up logged by
                    // Global as unexpected.
                    if (internalVariables.aborted == 0)
                    {
                        if (internalVariables.overwrite == 0)
                        {
                            // arbeite ein Ereignis ab
                            if (internalVariables.lastReceivedTruckAnswer != 23 /* AVB*/) /// Antwort
                            {
                                // Any answer other than 23, which is AVB in StatemachineSignals,
                                // ends the exchange: the states are exited, triggerReplyInMainSM
                                // runs, and IDLE is entered only if it returns true.
                                StateFunc newStateFunc = this.State017IDLE;

                                StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                                execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                                if (!executeActionEvent(triggerReplyInMainSM, pEvent.param,"triggerReplyInMainSM", "WaitForRS232SendReply", "SM_Serial"))
                                {
                                    return null;
                                }

                                execEntryChain(stateFuncArray, newStateFunc, pEvent.param);

                                return null;
                            }
                            if (internalVariables.lastReceivedTruckAnswer == 23/* AVB*/) /// Antwort
                            {
                                // Answer 23 targets this same state again instead of IDLE, with no
                                // action between the chains.
                                StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                                StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                        
                                execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                                execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                                return null;
                            }
                        }
                        // Reached only when overwrite is not 0, because both branches above
                        // return. When setOverwriteActive succeeds, overwrite is cleared before
                        // the entry chain, so the next reply takes the normal path.
                        if (internalVariables.overwrite == 1)
                        {
                            StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                            StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                            execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                            if (!executeActionEvent(setOverwriteActive, pEvent.param, "setOverwriteActive", "WaitForRS232SendReply", "SM_Serial"))
                            {
                                return null;
                            }

                            internalVariables.overwrite = 0;

                            execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                            return null;
                        }
                    }
                    break;
                case 16: // RS232_SEND_ERROR                    
                    {
                        // On a port error the machine goes to Sleep, whose entry raises
                        // processRS232Error and waits 1 s before sending again.
                        StateFunc newStateFunc = this.State022Sleep;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                case 15: // RS232_SEND_OK                    
                    {
                        StateFunc newStateFunc = this.State021WaitForTruckReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        // The count is set between the chains, so WaitForTruckReply's ENTRY
                        // already sees 1 when it checks the limit.
                        internalVariables.replyRepeatCnt = 1; 

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                case 18: // GOT_TRUCK_DATA_INVALID_CHECKSUM                    
                    {
                        // A corrupt answer here asks for a repeat and starts the count at 2, one
                        // step closer to the limit of 3.
                        StateFunc newStateFunc = this.State021WaitForTruckReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        if (!executeActionEvent(sendOutTruckRepeatAnswerToPort, pEvent.param, "sendOutTruckRepeatAnswerToPort", "WaitForRS232SendReply", "SM_Serial"))
                        {
                            return null;
                        }

                        internalVariables.replyRepeatCnt = 2;

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.type)
            {
                case LIEventType.TIMEOUT:
                    // Three seconds passed without RS232_SEND_OK or RS232_SEND_ERROR: the miss is
                    // logged and the machine retries via Sleep.
                    if (pEvent.param.Equals(2))
                    {
                        StateFunc newStateFunc = this.State022Sleep;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        if (!executeActionEvent(logMissingRS232SendReply, pEvent.param,"logMissingRS232SendReply", "WaitForRS232SendReply", "SM_Serial"))
                        {
                            return null;
                        }
                       
                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                    break;
            }
            return new StateFunc(State019SendingReceiving);
        }



        /// <summary>
        /// For signal 17, the aborted-equals-1 case is handled only after the first reply block has
        /// fallen through.
        /// </summary>
        protected StateFunc State021WaitForTruckReply(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        // Gives the truck 2 s to answer.
                        m_timer[2].Change(2000, Timeout.Infinite);
                        
                        // Example: RS232_SEND_OK sets the count to 1, and three invalid checksums
                        // raise it to 2, 3 and 4; the entry that sees 4 raises resetStatemachine.
                        // With overwrite 1 this is skipped, and COMP_DONE handles the limit
                        // instead.
                        if (internalVariables.replyRepeatCnt > 3 && internalVariables.overwrite == 0)
                        {
                            executeActionEvent(resetStatemachine, pEvent.param, "resetStatemachine", "WaitForTruckReply", "SM_Serial");
                            return null;
                        }
                        return null;
                    }
                case LIEventType.EXIT:
                    {
                        m_curTimerCount[2]++;
                        m_timer[2].Change(Timeout.Infinite, Timeout.Infinite);
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                case 17: // GOT_TRUCK_REPLY
                    // The same reply handling as in WaitForRS232SendReply, except that the actions
                    // are named with this state.
                    if (internalVariables.aborted == 0)
                    {
                        if (internalVariables.overwrite == 0)
                        {
                            // arbeite ein Ereignis ab
                            if (internalVariables.lastReceivedTruckAnswer != 23 /*AVB*/) /// Antwort
                            {
                                StateFunc newStateFunc = this.State017IDLE;

                                StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                                execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                                if (!executeActionEvent(triggerReplyInMainSM, pEvent.param, "triggerReplyInMainSM", "WaitForTruckReply", "SM_Serial"))
                                {
                                    return null;
                                }

                                execEntryChain(stateFuncArray, newStateFunc, pEvent.param);

                                return null;
                            }
                            if (internalVariables.lastReceivedTruckAnswer == 23/* AVB*/) /// Antwort
                            {
                                StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                                StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                                execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                                execEntryChain(stateFuncArray, newStateFunc, pEvent.param);

                                return null;
                            }
                        }
                        if (internalVariables.overwrite == 1)
                        {
                            StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                            StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                            execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                            if (!executeActionEvent(setOverwriteActive, pEvent.param, "setOverwriteActive", "WaitForTruckReply", "SM_Serial"))
                            {
                                return null;
                            }

                            internalVariables.overwrite = 0;

                            execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                            return null;
                        }
                    }
                    break;
                default:
                    break;
            }
            switch (pEvent.type)
            {
                case LIEventType.COMP_DONE:                    
                    {
                        // COMP_DONE is acted on only with overwrite 1 past the repeat limit;
                        // otherwise neither SendingReceiving nor Global handles it, and it is
                        // dropped at TopState.
                        if (internalVariables.overwrite == 1 && internalVariables.replyRepeatCnt > 3)
                        {
                            if (internalVariables.overwrite == 1)
                            {
                                StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                                StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                                execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                                if (!executeActionEvent(setOverwriteActive, pEvent.param, "setOverwriteActive", "WaitForTruckReply", "SM_Serial"))
                                {
                                    return null;
                                }

                                internalVariables.overwrite = 0;

                                execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                                return null;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                case 17: // GOT_TRUCK_REPLY                    
                    {
                       // Reached for 17 only when the first block did not return. With aborted
                       // exactly 1, resetStatemachine runs between the chains, then the machine
                       // goes back to WaitForRS232SendReply.
                       if (internalVariables.aborted == 1)
                        {
                           
                            StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                            StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                            execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                            if (!executeActionEvent(resetStatemachine, pEvent.param, "resetStatemachine", "WaitForTruckReply", "SM_Serial"))
                            {
                                return null;
                            }

                            execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                            return null;
                        }
                       break;
                    }
                default:
                    break;
            }
            switch (pEvent.type)
            {
                case LIEventType.TIMEOUT:
                    // The truck was silent for 2 s, so the message is resent. Between the chains,
                    // aborted 1 raises resetStatemachine; otherwise overwrite 1 raises
                    // setOverwriteActive and clears the flag; with neither set, the resend runs
                    // with no action.
                    if (pEvent.param.Equals(2))
                    {
                        StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        if (internalVariables.aborted == 1)
                        {
                            if (!executeActionEvent(resetStatemachine, pEvent.param, "resetStatemachine", "WaitForTruckReply", "SM_Serial"))
                            {
                                return null;
                            }
                        }
                        else if (internalVariables.overwrite == 1)
                        {
                            if (!executeActionEvent(setOverwriteActive, pEvent.param, "setOverwriteActive", "WaitForTruckReply", "SM_Serial"))
                            {
                                return null;
                            }

                            internalVariables.overwrite = 0;
                        }

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        return null;
                    }
                    break;
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                case 18: // GOT_TRUCK_DATA_INVALID_CHECKSUM                    
                    {
                        // Invalid checksum: a repeat is requested and the count goes up by one
                        // before the entry chain runs, so the limit check on entry sees the new
                        // value.
                        StateFunc newStateFunc = this.State021WaitForTruckReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];

                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        if (!executeActionEvent(sendOutTruckRepeatAnswerToPort, pEvent.param, "sendOutTruckRepeatAnswerToPort", "WaitForTruckReply", 
                            "SM_Serial"))
                        {
                            return null;
                        }

                        internalVariables.replyRepeatCnt += 1;

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        return null;
                    }
                default:
                    break;
            }
            return new StateFunc(State019SendingReceiving);
        }

        /// <summary>
        /// A pause after a port error or a missing send confirmation: processRS232Error runs on
        /// entry, and after 1 s on timer 2 the machine goes back to WaitForRS232SendReply.
        /// </summary>
        protected StateFunc State022Sleep(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        m_timer[2].Change(1000, Timeout.Infinite);
                        executeActionEvent(processRS232Error, pEvent.param, "processRS232Error", "Sleep", "SM_Serial");
                        return null;
                    }
                case LIEventType.EXIT:
                    {
                        m_curTimerCount[2]++;
                        m_timer[2].Change(Timeout.Infinite, Timeout.Infinite);
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.type)
            {
                case LIEventType.TIMEOUT:
                    if (pEvent.param.Equals(2))
                    {
                        // The same abort-or-overwrite choice as the WaitForTruckReply timeout,
                        // made before the resend.
                        StateFunc newStateFunc = this.State020WaitForRS232SendReply;

                        StateFunc[] stateFuncArray = new LIBaseStatemachine.StateFunc[SM_Serial.CHAIN_TOTAL_LENGTH];
                       
                        execExitChain(stateFuncArray, newStateFunc, pEvent.param);

                        if (internalVariables.aborted == 1)
                        {
                            if (!executeActionEvent(resetStatemachine, pEvent.param, "resetStatemachine", "Sleep", "SM_Serial"))
                            {
                                return null;
                            }
                        }
                        else if (internalVariables.overwrite == 1)
                        {
                            if (!executeActionEvent(setOverwriteActive, pEvent.param, "setOverwriteActive", "Sleep", "SM_Serial"))
                            {
                                return null;
                            }

                            internalVariables.overwrite = 0;
                        }

                        execEntryChain(stateFuncArray, newStateFunc, pEvent.param);
                        
                        return null;
                    }
                    break;
            }
            return new StateFunc(State019SendingReceiving);
        }

        /// <summary>
        /// An exchange outside SendingReceiving, on timer 1 with a fixed 2 s. Each outcome queues
        /// signal 20, which this state does not handle, so Global turns it into a move to IDLE.
        /// </summary>
        protected StateFunc State028SendReceiveNavigationDisplayIcon(LIEvent pEvent)
        {
            switch (pEvent.type)
            {
                case LIEventType.ENTRY:
                    {
                        m_timer[1].Change(2000, Timeout.Infinite);
                        internalVariables.truckBusy = 1;
                        return null;
                    }
                case LIEventType.EXIT:
                    {
                        m_curTimerCount[1]++;
                        m_timer[1].Change(Timeout.Infinite, Timeout.Infinite);
                        internalVariables.truckBusy = 0;
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.signal)
            {
                case 16: // RS232_SEND_ERROR                    
                    {
                        // If processRS232Error reports false, nothing is queued, and the state
                        // stays until timer 1 fires and queues 20.
                        if (!executeActionEvent(processRS232Error,pEvent.param, "processRS232Error", "SendReceiveNavigationDisplayIcon", "SM_Serial"))
                        {
                            return null;
                        }
                        enqueue(20);
                        return null;
                    }
                case 17: // GOT_TRUCK_REPLY                    
                    {
                        // The reply is consumed here, so Global does not log it as unexpected.
                        enqueue(20);
                        return null;
                    }
                default:
                    break;
            }
            switch (pEvent.type)
            {
                case LIEventType.TIMEOUT:
                    // Only timer 1 is armed in this state; any other timeout goes on to Global and
                    // is dropped at TopState.
                    if (pEvent.param.Equals(1))
                    {
                        enqueue(20);
                        return null;
                    }
                    break;
            }
            // Unhandled signals, including 18 and 20, go to Global.
            return new StateFunc(State015Global);
        }
    }
}
