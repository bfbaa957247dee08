/*
 * Runs one incoming WMS job through a hierarchical state machine whose states are methods. Each
 * state returns its superstate, so an event a state does not consume passes up to
 * State003InputFromWms and then to TopState. After reset, REINIT moves the machine through
 * TopState and State003 into State022ReceiveData, whose entry hooks check and pre-parse the data;
 * the signals the hooks raise choose a reply, a wait, an error path or full parsing in
 * State004ParseData. Parsing hands the job to a truck-job submachine, an RS232 send, a
 * truck-location request, a conversion submachine or a skip, and these paths lead toward
 * State002FinalState, which stops the machine. All real work comes from the public action and
 * guard events. The handlers share state with the machine through internalVariables, which
 * State003 partly resets on entry.
 */
using System;
using PObjects;
using LogistikInterface.PLibrary;
using LogistikInterface.Control;
using LogistikInterface.Log;

namespace LogistikInterface.Statemachines
{
    /// <summary>
    /// Statemachine solely made to parse incomming jobs from wms. They are passed on
    /// to trucks or sent as RS232 data
    /// </summary>
    internal partial class SM_InputFromWms : LIBaseStatemachine
    {
        /// <summary>
        /// Values shared between the machine and its event handlers. Every check that reads the
        /// flags compares them only with 0 and 1, so any other value matches neither branch and the
        /// event is left to the superstate.
        /// </summary>
        public struct InternalVariables
        {
    		/// <summary>
    		/// With 1, E_ERRORINPUT first sends an invalid-input reply through State006 and then
    		/// reaches State007ErrorParseJobData; with 0 it goes straight to State007. Set to 1 on
    		/// every State003 entry.
    		/// </summary>
    		public Int32  isErrorForInvalidDataShown       ;
            /// <summary>
            /// Read only in State004 and State015. With 1, the job is logged through logSkipJob and
            /// the machine ends; with 0, the job-type guards may run. State003 entry does not reset
            /// it, so its value always comes from the handlers.
            /// </summary>
            public Int32  isJobSkipped                     ;
            /// <summary>
            /// Combined with isReplyRepeated on E_CHECKREQUEST: 0 sends the plain repeated-job
            /// reply, 1 enters the conversion submachine first. Reset to 0 on State003 entry.
            /// </summary>
            public Int32  isConversionUsed                 ;
            /// <summary>
            /// With 1, E_CHECKREQUEST replies for a repeated job before the job is dispatched; with
            /// 0, both repeat branches are skipped. Reset to 0 on State003 entry.
            /// </summary>
            public Int32  isReplyRepeated                  ;
            /// <summary>
            /// Due time given to timer 0 when State025waitState is entered. It is reset to 0 on
            /// State003 entry, so a handler has to raise it before E_WAIT arrives if the wait
            /// should not be zero.
            /// </summary>
            public Int32  waitingTime                      ;
        };

        /// <summary>
        /// Action hooks run on entry, on exit or between the exit and entry chains of a transition.
        /// executeActionEvent receives each hook with the event parameter and the action, state and
        /// machine names. Where a transition checks its boolean result, false aborts the
        /// transition.
        /// </summary>
        public event ActionEventHandler parseJobData;
        public event ActionEventHandler processParseError;
        public event ActionEventHandler sendRequestTruckLocation;
        public event ActionEventHandler processAndSendRs232Data;
        public event ActionEventHandler rewriteTruckJob;
        public event ActionEventHandler setIsConversionUsed;
        public event ActionEventHandler preCheckIgnoreDataIn;
        public event ActionEventHandler preParseJobData;
        public event ActionEventHandler setEventWmsDataReceived;
        public event ActionEventHandler setEventWmsBeforeSendToTruck;
        public event ActionEventHandler setEventWmsInvalidData;
        public event ActionEventHandler setEventRepeatReplyForTruckJobs;
        public event ActionEventHandler initConversionStatemachine;
        public event ActionEventHandler logSkipJob;
        public event ActionEventHandler setEventWmsInvalidAction;
        public event ActionEventHandler setEventRs232DataSent;
        public event ActionEventHandler setEventWmsInvalidJob;
        /// <summary>
        /// Guards that classify the parsed job. Every dispatch point queries them in the same
        /// order: truck data, RS232, AutoId trigger, truck location. The first one that returns
        /// true decides the target.
        /// </summary>
        public event GuardEventHandler isJobRs232Data;
        public event GuardEventHandler isJobTruckData;
        public event GuardEventHandler isJobTruckLocation;
        public event GuardEventHandler IsJobJustAutoIdTrigger;
        /// <summary>
        /// Public so that the handlers behind the events can set the flags that the transition
        /// checks read.
        /// </summary>
        public InternalVariables internalVariables;
        /// <summary>
        /// Each submachine state owns its own instance. Six separate SM_ReplyToWms objects serve
        /// the six reply states, and reset gives each of them this machine as parent.
        /// </summary>
        protected SM_ReplyToWms m_submachineOf_State005SendReplyWmsDataReceived = new SM_ReplyToWms();
        protected SM_ReplyToWms m_submachineOf_State006SendReplyInvalidWmsInput = new SM_ReplyToWms();
        protected SM_ReplyToWms m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation = new SM_ReplyToWms();
        protected SM_SendTruckJob m_submachineOf_State014TruckJobTrigger = new SM_SendTruckJob();
        protected SM_ReplyToWms m_submachineOf_State015SendReplyAfterReceivingSameJob = new SM_ReplyToWms();
        protected SM_ReplyToWms m_submachineOf_State017SendReplyForRs232Send = new SM_ReplyToWms();
        /// <summary>
        /// Entered from State004 when a repeated job uses conversion. When State019 is left, this
        /// submachine exits first and rewriteTruckJob runs after it.
        /// </summary>
        protected SM_Conversion m_submachineOf_State019Conversion = new SM_Conversion();
        protected SM_ReplyToWms m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing = new SM_ReplyToWms();
        /// <summary>
        /// Copied into m_maxNestingDepth by the constructor.
        /// </summary>
        public const int MAX_NESTING_DEPTH = 2;
        /// <summary>
        /// Size of the scratch array that each transition allocates and passes to both
        /// execExitChain and execEntryChain.
        /// </summary>
        public const int CHAIN_TOTAL_LENGTH = 11;
    	
    	/// <summary>
    	/// Only the nesting limit is set here. The current state and the parent are assigned in
    	/// reset, so reset has to run before events are handled.
    	/// </summary>
    	public SM_InputFromWms()
    	{
    	    m_maxNestingDepth = MAX_NESTING_DEPTH;
    	}
    	
    	/// <summary>
    	/// Puts the machine back at TopState, records the parent, and resets all eight submachines
    	/// with this machine as their parent. From TopState, a REINIT then moves the machine into
    	/// State003.
    	/// </summary>
    	public override void reset(LIBaseStatemachine parentStatemachine)
    	{
    		m_stateFunc = new LIBaseStatemachine.StateFunc(TopState);
            m_parentStatemachine = parentStatemachine;
            m_submachineOf_State005SendReplyWmsDataReceived.reset(this);
            m_submachineOf_State006SendReplyInvalidWmsInput.reset(this);
            m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.reset(this);
            m_submachineOf_State014TruckJobTrigger.reset(this);
            m_submachineOf_State015SendReplyAfterReceivingSameJob.reset(this);
            m_submachineOf_State017SendReplyForRs232Send.reset(this);
            m_submachineOf_State019Conversion.reset(this);
            m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.reset(this);
    	}
    	/// <summary>
    	/// These accessors return the submachine instance owned by the matching state, so callers
    	/// act on the same object that the state drives.
    	/// </summary>
    	public SM_ReplyToWms GetSubmachine_State005SendReplyWmsDataReceived()
    	{
    	    return m_submachineOf_State005SendReplyWmsDataReceived;
    	}
    	public SM_ReplyToWms GetSubmachine_State006SendReplyInvalidWmsInput()
    	{
    	    return m_submachineOf_State006SendReplyInvalidWmsInput;
    	}
    	public SM_ReplyToWms GetSubmachine_State011SendReplyBeforeSendRequestTruckLocation()
    	{
    	    return m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation;
    	}
    	public SM_SendTruckJob GetSubmachine_State014TruckJobTrigger()
    	{
    	    return m_submachineOf_State014TruckJobTrigger;
    	}
    	public SM_ReplyToWms GetSubmachine_State015SendReplyAfterReceivingSameJob()
    	{
    	    return m_submachineOf_State015SendReplyAfterReceivingSameJob;
    	}
    	public SM_ReplyToWms GetSubmachine_State017SendReplyForRs232Send()
    	{
    	    return m_submachineOf_State017SendReplyForRs232Send;
    	}
    	public SM_Conversion GetSubmachine_State019Conversion()
    	{
    	    return m_submachineOf_State019Conversion;
    	}
    	public SM_ReplyToWms GetSubmachine_State024SendReplyWmsDataReceivedWithoutMoreParsing()
    	{
    	    return m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing;
    	}


	/// <summary>
	/// Root of the hierarchy. It consumes only REINIT, which makes State003InputFromWms the current
	/// state by assignment alone. Every other event ends its superstate walk here unhandled.
	/// </summary>
	protected override StateFunc TopState	( LIEvent pEvent )
	{
	    if (pEvent.type == LIEventType.REINIT)
	    {
	      m_stateFunc = State003InputFromWms;
	      return null; // explicit transition handled 
	    }

	    return null; // superstate of "null"
	} // TopState( LIEvent pEvent )
	
	// STATE State003InputFromWms
	//-------------------------
	protected
	StateFunc State003InputFromWms ( LIEvent pEvent )
	{
        // REINIT selects State022ReceiveData as the initial substate, so every job starts with
        // reception.
        if (pEvent.type == LIEventType.REINIT)
        {
            #line 20 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
            m_stateFunc = State022ReceiveData;
            return null;
        }

        if (pEvent.type == LIEventType.ENTRY)
        {
            #line 195 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
            // Restores the defaults whenever the composite is entered: reply on invalid data, no
            // conversion, no repeated reply, zero wait. isJobSkipped is not touched.
            internalVariables.isErrorForInvalidDataShown=1; internalVariables.isConversionUsed=0; 
	                       internalVariables.isReplyRepeated=0; internalVariables.waitingTime=0;
            #line default 
            return null;
        }

	    // Signal 17 applies to every substate that returns State003 as its superstate and does not
	    // consume the signal itself. It leaves through the exit chain straight to
	    // State002FinalState. State025 and State002 return TopState and so never see this
	    // transition.
	    if ( pEvent.signal == 17 )
	    {
	      // A fresh array per transition, shared by the exit and the entry chain of this one
	      // transition.
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return TopState; // superstate of "State003InputFromWms"
	} // State003InputFromWms( LIEvent pEvent )
	
	// STATE State004ParseData
	//-------------------------
	protected
	StateFunc State004ParseData ( LIEvent pEvent )
	{
	    // Runs the parse hook on entry and ignores its result. The transitions below react only to
	    // the signals that follow, such as E_CHECKREQUEST or E_ERRORINPUT.
	    if (pEvent.type == LIEventType.ENTRY)
	    {
	    #line 74 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	    executeActionEvent(parseJobData, pEvent.param, "parseJobData", "ParseData", "SM_InputFromWms"); 
	    #line default 
	    return null;
	    }

	    // This branch and the next test the same signal against the two values of
	    // isErrorForInvalidDataShown. With the default of 1 the next branch applies. A value other
	    // than 0 or 1 leaves E_ERRORINPUT to State003.
	    if ( pEvent.signal == InputFromWmsEvents.E_ERRORINPUT
	          && // ERROR FALL BACK STRATEGY
                internalVariables.isErrorForInvalidDataShown == 0
	   )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State007ErrorParseJobData;
	      #line 127 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      // setEventWmsInvalidData runs after the source states have been exited. If it returns
	      // false, the method returns before any target state is entered.
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidData, pEvent.param, "setEventWmsInvalidData", "ParseData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    if ( pEvent.signal == InputFromWmsEvents.E_ERRORINPUT
	          && // ERROR FALL BACK STRATEGY
                internalVariables.isErrorForInvalidDataShown == 1
	   )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State006SendReplyInvalidWmsInput;
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidData, pEvent.param, "setEventWmsInvalidData", "ParseData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    // Order matters here. The two repeated-job branches come before any job-type guard, so a
	    // repeated job is answered or converted first, and its dispatch happens later from
	    // State015. Example: isConversionUsed=0 and isReplyRepeated=1 go to State015 whatever
	    // isJobSkipped holds.
	    if ( pEvent.signal == InputFromWmsEvents.E_CHECKREQUEST )
	    {
	    #line 76 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
          if(internalVariables.isConversionUsed==0 && internalVariables.isReplyRepeated==1)
          {
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State015SendReplyAfterReceivingSameJob;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventRepeatReplyForTruckJobs, pEvent.param, "setEventRepeatReplyForTruckJobs", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
          }
          else if(internalVariables.isConversionUsed==1 && internalVariables.isReplyRepeated==1)
          {
            // Both actions must succeed, in this order, before State019 is entered. The conversion
            // submachine is initialised only after the repeat-reply event has been set.
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State019Conversion;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventRepeatReplyForTruckJobs, pEvent.param, "setEventRepeatReplyForTruckJobs", 
              "ParseData", "SM_InputFromWms")) return null;
            if (!executeActionEvent(initConversionStatemachine, pEvent.param, "initConversionStatemachine", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
          }
          else if (internalVariables.isJobSkipped==0 && 
            executeGuardEvent(isJobTruckData, "isJobTruckData", "ParseData", "SM_InputFromWms"))
  	        {
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State014TruckJobTrigger;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
  	        }
  	        else if (internalVariables.isJobSkipped==0 && 
            executeGuardEvent(isJobRs232Data, "isJobRs232Data", "ParseData", "SM_InputFromWms"))
  	        {
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State012ProcessRs232Data;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
  	        }
  	        else if (internalVariables.isJobSkipped==0 && 
            executeGuardEvent(IsJobJustAutoIdTrigger, "IsJobJustAutoIdTrigger", "ParseData", "SM_InputFromWms"))
  	        {
            // A job that is only an AutoId trigger needs nothing beyond the data-received event,
            // so it goes directly to the final state.
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State002FinalState;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
  	        }
  	        else if (internalVariables.isJobSkipped==0 && 
            executeGuardEvent(isJobTruckLocation, "isJobTruckLocation", "ParseData", "SM_InputFromWms"))
  	        {
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State011SendReplyBeforeSendRequestTruckLocation;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "ParseData", "SM_InputFromWms")) return null;
            // The truck-location path sets a second event before the reply state. State011 then
            // leads to State010RequestTruckLocation once its reply is done.
            if (!executeActionEvent(setEventWmsBeforeSendToTruck, pEvent.param, "setEventWmsBeforeSendToTruck", 
              "ParseData", "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
  	        }
          else if (internalVariables.isJobSkipped==1)
          {     
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State002FinalState;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(logSkipJob, pEvent.param, "logSkipJob", "ParseData", "SM_InputFromWms")) 
              return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
          }
        #line default 
	    }
	    // Signal 36 uses the same guard order but ignores isJobSkipped and does not set the
	    // data-received event. Only the truck-location branch still sets the before-send event.
	    if ( pEvent.signal == 36 )
	    {
	    #line 159 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
        if (executeGuardEvent(isJobTruckData, "isJobTruckData", "ParseData", "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State014TruckJobTrigger;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
	        else if (executeGuardEvent(isJobRs232Data, "isJobRs232Data", "ParseData", "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State012ProcessRs232Data;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
  	        else if (executeGuardEvent(IsJobJustAutoIdTrigger, "IsJobJustAutoIdTrigger", "ParseData", "SM_InputFromWms"))
  	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State002FinalState;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
  	        }
  	        else if (executeGuardEvent(isJobTruckLocation, "isJobTruckLocation", "ParseData", "SM_InputFromWms"))
  	        {
  	            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
  	            StateFunc   exitState = State011SendReplyBeforeSendRequestTruckLocation;
  	            execExitChain(execute, exitState, pEvent.param);
                if (!executeActionEvent(setEventWmsBeforeSendToTruck, pEvent.param, "setEventWmsBeforeSendToTruck", 
                  "ParseData", "SM_InputFromWms")) return null;
  	            execEntryChain(execute, exitState, pEvent.param);
  	            return null; // explicit transition
  	        }
        #line default 
	    }
	    // HAS_INVALID_JOB and HAS_INVALID_ACTION always reply through State006, unlike
	    // E_ERRORINPUT, which follows isErrorForInvalidDataShown. The two differ only in the event
	    // they set before the reply.
	    if ( pEvent.signal == InputFromWmsEvents.HAS_INVALID_JOB )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State006SendReplyInvalidWmsInput;
	      #line 202 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidJob, pEvent.param, "setEventWmsInvalidJob", "ParseData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    if ( pEvent.signal == InputFromWmsEvents.HAS_INVALID_ACTION )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State006SendReplyInvalidWmsInput;
	      #line 215 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidAction, pEvent.param, "setEventWmsInvalidAction", "ParseData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State004ParseData"
	} // State004ParseData( LIEvent pEvent )
	
	// STATE State005SendReplyWmsDataReceived
	//-------------------------
	protected
	StateFunc State005SendReplyWmsDataReceived ( LIEvent pEvent )
	{
		 // Submachine host pattern, repeated in every reply, truck-job and conversion state.
		 // REINIT, REENTRY and STOPMACHINE are passed to the submachine and consumed here, with
		 // REINIT carrying the event parameter.
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State005SendReplyWmsDataReceived.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State005SendReplyWmsDataReceived.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State005SendReplyWmsDataReceived.stop();
			return null;
		}
		// Other events go to the running submachine first and are consumed if it handles them.
		// CANCEL, FINAL, INIT, ENTRY and EXIT are never forwarded. An event the submachine
		// declines, or any event while it is not running, falls through to this state's own
		// transitions.
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State005SendReplyWmsDataReceived.isRunning())
		{
			if (m_submachineOf_State005SendReplyWmsDataReceived.handleEvent(pEvent))
				return null;
		}

		 // Entry does nothing itself; the submachine is started only through the REINIT branch
		 // above.
		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			// The submachine exits and its debug state is cleared before the outer exit chain
			// continues toward the target.
			m_submachineOf_State005SendReplyWmsDataReceived.exit();
            m_submachineOf_State005SendReplyWmsDataReceived.debugClear("Leaving submachine of State005SendReplyWmsDataReceived");
			return null; // exit state
		 }

	    // Once the data-received reply completes, parsing starts in State004ParseData. Both
	    // E_REPLY and the wait timer lead here.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State004ParseData;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State005SendReplyWmsDataReceived"
	} // State005SendReplyWmsDataReceived( LIEvent pEvent )
	
	// STATE State006SendReplyInvalidWmsInput
	//-------------------------
	protected
	StateFunc State006SendReplyInvalidWmsInput ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State006SendReplyInvalidWmsInput.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State006SendReplyInvalidWmsInput.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State006SendReplyInvalidWmsInput.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State006SendReplyInvalidWmsInput.isRunning())
		{
			if (m_submachineOf_State006SendReplyInvalidWmsInput.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State006SendReplyInvalidWmsInput.exit();
            m_submachineOf_State006SendReplyInvalidWmsInput.debugClear("Leaving submachine of State006SendReplyInvalidWmsInput");
			return null; // exit state
		 }

	    // After the invalid-input reply the machine reaches State007ErrorParseJobData, so both
	    // values of isErrorForInvalidDataShown end in the same error handling.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State007ErrorParseJobData;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State006SendReplyInvalidWmsInput"
	} // State006SendReplyInvalidWmsInput( LIEvent pEvent )
	
	// STATE State007ErrorParseJobData
	//-------------------------
	protected
	StateFunc State007ErrorParseJobData ( LIEvent pEvent )
	{
	    // Runs processParseError on entry and ignores its result. The state is left only on signal
	    // 17, which it handles here exactly as State003 would.
	    if ( pEvent.type == LIEventType.ENTRY )
	    {
	      #line 84 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      executeActionEvent(processParseError, pEvent.param, "processParseError", "ErrorParseJobData", "SM_InputFromWms");
	      #line default 
	      return null; // internal transition
	    }

	    if ( pEvent.signal == 17 )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State007ErrorParseJobData"
	} // State007ErrorParseJobData( LIEvent pEvent )
	
	// STATE State010RequestTruckLocation
	//-------------------------
	protected
	StateFunc State010RequestTruckLocation ( LIEvent pEvent )
	{
	    // Sends the truck-location request on entry and ignores the result. The machine then waits
	    // for signal 17 to finish.
	    if ( pEvent.type == LIEventType.ENTRY )
	    {
	      #line 91 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      executeActionEvent(sendRequestTruckLocation, pEvent.param, "sendRequestTruckLocation", "RequestTruckLocation", "SM_InputFromWms"); 
	      #line default 
	      return null; // internal transition
	    }

	    if ( pEvent.signal == 17 )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State010RequestTruckLocation"
	} // State010RequestTruckLocation( LIEvent pEvent )
	
	// STATE State011SendReplyBeforeSendRequestTruckLocation
	//-------------------------
	protected
	StateFunc State011SendReplyBeforeSendRequestTruckLocation ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.isRunning())
		{
			if (m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.exit();
            m_submachineOf_State011SendReplyBeforeSendRequestTruckLocation.debugClear("Leaving submachine of State011SendReplyBeforeSendRequestTruckLocation");
			return null; // exit state
		 }

	    // The reply to WMS goes out first; only after E_REPLYDONE does State010 send the
	    // truck-location request.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State010RequestTruckLocation;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State011SendReplyBeforeSendRequestTruckLocation"
	} // State011SendReplyBeforeSendRequestTruckLocation( LIEvent pEvent )
	
	// STATE State012ProcessRs232Data
	//-------------------------
	protected
	StateFunc State012ProcessRs232Data ( LIEvent pEvent )
	{
	    // RS232 processing starts on entry. The state waits for E_RS232DATASENT, then replies
	    // through State017 before finishing.
	    if ( pEvent.type == LIEventType.ENTRY )
	    {
	      #line 118 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      executeActionEvent(processAndSendRs232Data, pEvent.param, "processAndSendRs232Data", "ProcessRs232Data", 
                            "SM_InputFromWms"); 
	      #line default 
	      return null; // internal transition
	    }

	    if ( pEvent.signal == InputFromWmsEvents.E_RS232DATASENT )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State017SendReplyForRs232Send;
	      execExitChain(execute, exitState, pEvent.param);
	      // If setEventRs232DataSent returns false, the reply state is not entered even though
	      // this state has already been exited.
	      if (!executeActionEvent(setEventRs232DataSent, pEvent.param, "setEventRs232DataSent", "ProcessRs232Data", 
          "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State012ProcessRs232Data"
	} // State012ProcessRs232Data( LIEvent pEvent )
	
	// STATE State014TruckJobTrigger
	//-------------------------
	protected
	StateFunc State014TruckJobTrigger ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State014TruckJobTrigger.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State014TruckJobTrigger.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State014TruckJobTrigger.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State014TruckJobTrigger.isRunning())
		{
			if (m_submachineOf_State014TruckJobTrigger.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State014TruckJobTrigger.exit();
            m_submachineOf_State014TruckJobTrigger.debugClear("Leaving submachine of State014TruckJobTrigger");
			return null; // exit state
		 }

	    // Signal 17 is checked only after the submachine has had the event. If SM_SendTruckJob
	    // consumes it, the host stays in State014.
	    if ( pEvent.signal == 17 )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State014TruckJobTrigger"
	} // State014TruckJobTrigger( LIEvent pEvent )
	
	// STATE State015SendReplyAfterReceivingSameJob
	//-------------------------
	protected
	StateFunc State015SendReplyAfterReceivingSameJob ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State015SendReplyAfterReceivingSameJob.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State015SendReplyAfterReceivingSameJob.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State015SendReplyAfterReceivingSameJob.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State015SendReplyAfterReceivingSameJob.isRunning())
		{
			if (m_submachineOf_State015SendReplyAfterReceivingSameJob.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State015SendReplyAfterReceivingSameJob.exit();
            m_submachineOf_State015SendReplyAfterReceivingSameJob.debugClear("Leaving submachine of State015SendReplyAfterReceivingSameJob");
			return null; // exit state
		 }

	    // After the repeated-job reply, the same isJobSkipped test and guard chain as in State004
	    // picks the target, but without the repeated-job branches. No target here leads back to
	    // State015 or State019.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	    #line 175 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
        if (internalVariables.isJobSkipped==0 
          && executeGuardEvent(isJobTruckData, "isJobTruckData", "SendReplyAfterReceivingSameJob", "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State014TruckJobTrigger;
	          execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "SendReplyAfterReceivingSameJob", "SM_InputFromWms")) return null;
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
	        else if (internalVariables.isJobSkipped==0 &&
            executeGuardEvent(isJobRs232Data, "isJobRs232Data", "SendReplyAfterReceivingSameJob", "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State012ProcessRs232Data;
	          execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "SendReplyAfterReceivingSameJob", "SM_InputFromWms")) return null;
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
	        else if (internalVariables.isJobSkipped==0 &&
            executeGuardEvent(IsJobJustAutoIdTrigger, "IsJobJustAutoIdTrigger", "SendReplyAfterReceivingSameJob", 
			  "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State002FinalState;
	          execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
              "SendReplyAfterReceivingSameJob", "SM_InputFromWms")) return null;
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
	        else if (internalVariables.isJobSkipped==0 &&
  	            executeGuardEvent(isJobTruckLocation, "isJobTruckLocation", "SendReplyAfterReceivingSameJob", 
                "SM_InputFromWms"))
  	        {
  	            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
  	            StateFunc   exitState = State011SendReplyBeforeSendRequestTruckLocation;
  	            execExitChain(execute, exitState, pEvent.param);
                if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", 
                  "SendReplyAfterReceivingSameJob", "SM_InputFromWms")) return null;
                if (!executeActionEvent(setEventWmsBeforeSendToTruck, pEvent.param, "setEventWmsBeforeSendToTruck", 
                  "SendReplyAfterReceivingSameJob", "SM_InputFromWms")) return null;
  	            execEntryChain(execute, exitState, pEvent.param);
  	            return null; // explicit transition
  	        }
  	      else if (internalVariables.isJobSkipped==1)
          {
            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
            StateFunc   exitState = State002FinalState;
            execExitChain(execute, exitState, pEvent.param);
            if (!executeActionEvent(logSkipJob, pEvent.param, "logSkipJob", "SendReplyAfterReceivingSameJob", 
              "SM_InputFromWms")) return null;
            execEntryChain(execute, exitState, pEvent.param);
            return null; // explicit transition
          }
        #line default 
	    }

	return State003InputFromWms; // superstate of "State015SendReplyAfterReceivingSameJob"
	} // State015SendReplyAfterReceivingSameJob( LIEvent pEvent )
	
	// STATE State017SendReplyForRs232Send
	//-------------------------
	protected
	StateFunc State017SendReplyForRs232Send ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State017SendReplyForRs232Send.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State017SendReplyForRs232Send.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State017SendReplyForRs232Send.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State017SendReplyForRs232Send.isRunning())
		{
			if (m_submachineOf_State017SendReplyForRs232Send.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State017SendReplyForRs232Send.exit();
            m_submachineOf_State017SendReplyForRs232Send.debugClear("Leaving submachine of State017SendReplyForRs232Send");
			return null; // exit state
		 }

	    // The RS232 path ends here: completion of the reply goes to the final state.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State017SendReplyForRs232Send"
	} // State017SendReplyForRs232Send( LIEvent pEvent )
	
	// STATE State019Conversion
	//-------------------------
	protected
	StateFunc State019Conversion ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State019Conversion.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State019Conversion.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State019Conversion.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State019Conversion.isRunning())
		{
			if (m_submachineOf_State019Conversion.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State019Conversion.exit();
            m_submachineOf_State019Conversion.debugClear("Leaving submachine of State019Conversion");
          #line 234 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
          // Runs on any exit from State019, whether through E_CONVERSIONDONE, signal 27 or the
          // inherited signal 17. It always comes after the submachine has exited, and its result
          // is ignored.
          executeActionEvent(rewriteTruckJob, pEvent.param, "rewriteTruckJob", "Conversion", "SM_InputFromWms"); 
          #line default 
			return null; // exit state
		 }

	    // A finished conversion returns to the repeated-job reply in State015, which dispatches
	    // the job after rewriteTruckJob has run on exit.
	    if ( pEvent.signal == InputFromWmsEvents.E_CONVERSIONDONE )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State015SendReplyAfterReceivingSameJob;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    // Signal 27 leaves the conversion straight for the final state without the State015 reply.
	    if ( pEvent.signal == 27 )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State002FinalState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State019Conversion"
	} // State019Conversion( LIEvent pEvent )
	
	// STATE State022ReceiveData
	//-------------------------
	protected
	StateFunc State022ReceiveData ( LIEvent pEvent )
	{
	    if ( pEvent.type == LIEventType.ENTRY )
	    {
	    #line 24 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	    // The entry hooks run in a fixed order. A false result from setIsConversionUsed or
	    // preCheckIgnoreDataIn stops the remaining hooks, and the result of preParseJobData is
	    // ignored.
	    if (!executeActionEvent(setIsConversionUsed, pEvent.param, "setIsConversionUsed", "ReceiveData", 
                                       "SM_InputFromWms")) return null;
	    if (!executeActionEvent(preCheckIgnoreDataIn, pEvent.param, "preCheckIgnoreDataIn", "ReceiveData", 
                                       "SM_InputFromWms")) return null;
	    executeActionEvent(preParseJobData, pEvent.param, "preParseJobData", "ReceiveData", 
                                       "SM_InputFromWms"); 
	    #line default 
	    return null;
	    }

	    // Same error handling as in State004, so invalid data is routed the same way whether it is
	    // found during the pre-check or during parsing.
	    if ( pEvent.signal == InputFromWmsEvents.E_ERRORINPUT
	          && // ERROR FALL BACK STRATEGY
                internalVariables.isErrorForInvalidDataShown == 0
	   )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State007ErrorParseJobData;
	      #line 156 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidData, pEvent.param, "setEventWmsInvalidData", "ReceiveData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    if ( pEvent.signal == InputFromWmsEvents.E_ERRORINPUT
	          && // ERROR FALL BACK STRATEGY
                internalVariables.isErrorForInvalidDataShown == 1
	   )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State006SendReplyInvalidWmsInput;
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidData, pEvent.param, "setEventWmsInvalidData", "ReceiveData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    // E_REPLY acknowledges receipt first and starts parsing once that reply completes in
	    // State005. E_WAIT reaches the same acknowledgment only after timer 0 expires in State025.
	    if ( pEvent.signal == InputFromWmsEvents.E_REPLY )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State005SendReplyWmsDataReceived;
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", "ReceiveData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    if ( pEvent.signal == InputFromWmsEvents.E_WAIT )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State025waitState;
	      execExitChain(execute, exitState, pEvent.param);
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    // Signal 36 acknowledges receipt and then dispatches from State024 without passing through
	    // State004, so parseJobData never runs on this path.
	    if ( pEvent.signal == 36 )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State024SendReplyWmsDataReceivedWithoutMoreParsing;
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", "ReceiveData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }
	    // Only HAS_INVALID_ACTION leads to the invalid-input reply in this state; HAS_INVALID_JOB
	    // is acted on in State004.
	    if ( pEvent.signal == InputFromWmsEvents.HAS_INVALID_ACTION )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State006SendReplyInvalidWmsInput;
	      #line 164 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsInvalidAction, pEvent.param, "setEventWmsInvalidAction", "ReceiveData", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	return State003InputFromWms; // superstate of "State022ReceiveData"
	} // State022ReceiveData( LIEvent pEvent )
	
	// STATE State024SendReplyWmsDataReceivedWithoutMoreParsing
	//-------------------------
	protected
	StateFunc State024SendReplyWmsDataReceivedWithoutMoreParsing ( LIEvent pEvent )
	{
		 if ( pEvent.type == LIEventType.REINIT )
		 {
			m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.reinit(pEvent.param);
			return null; // internal transition
		 }
		if (pEvent.type == LIEventType.REENTRY)
		{
			m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.reentry();
			return null;
		}
		if (pEvent.type == LIEventType.STOPMACHINE)
		{
			m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.stop();
			return null;
		}
		if (!(pEvent.type == LIEventType.CANCEL ||
			pEvent.type == LIEventType.FINAL ||
			pEvent.type  == LIEventType.INIT ||
			pEvent.type == LIEventType.ENTRY ||
			pEvent.type == LIEventType.EXIT) && m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.isRunning())
		{
			if (m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.handleEvent(pEvent))
				return null;
		}

		 if ( pEvent.type == LIEventType.ENTRY )
		 {
			return null; // internal transition
		 }
		 if ( pEvent.type  == LIEventType.EXIT) 
		 {
			m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.exit();
            m_submachineOf_State024SendReplyWmsDataReceivedWithoutMoreParsing.debugClear("Leaving submachine of State024SendReplyWmsDataReceivedWithoutMoreParsing");
			return null; // exit state
		 }

	    if ( pEvent.signal == InputFromWmsEvents.E_REPLYDONE )
	    {
	    #line 171 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
	        // Dispatch after the acknowledgment uses the usual guard order but neither tests
	        // isJobSkipped nor sets the data-received event, because State022 already set that
	        // event on its way here.
	        if (executeGuardEvent(isJobTruckData, "isJobTruckData", "SendReplyWmsDataReceivedWithoutMoreParsing", 
	          "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State014TruckJobTrigger;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
	        else if (executeGuardEvent(isJobRs232Data, "isJobRs232Data", 
	          "SendReplyWmsDataReceivedWithoutMoreParsing", "SM_InputFromWms"))
	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State012ProcessRs232Data;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
	        }
  	        else if (executeGuardEvent(IsJobJustAutoIdTrigger, "IsJobJustAutoIdTrigger", 
  	          "SendReplyWmsDataReceivedWithoutMoreParsing", "SM_InputFromWms"))
  	        {
	          StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	          StateFunc   exitState = State002FinalState;
	          execExitChain(execute, exitState, pEvent.param);
	          execEntryChain(execute, exitState, pEvent.param);
	          return null; // explicit transition
  	        }
  	        else if (executeGuardEvent(isJobTruckLocation, "isJobTruckLocation", 
  	          "SendReplyWmsDataReceivedWithoutMoreParsing", "SM_InputFromWms"))
  	        {
  	            StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
  	            StateFunc   exitState = State011SendReplyBeforeSendRequestTruckLocation;
  	            execExitChain(execute, exitState, pEvent.param);
                // As elsewhere, the truck-location path sets the before-send event and replies
                // through State011 before State010 sends the request.
                if (!executeActionEvent(setEventWmsBeforeSendToTruck, pEvent.param, "setEventWmsBeforeSendToTruck", 
                  "SendReplyWmsDataReceivedWithoutMoreParsing", "SM_InputFromWms")) return null;
  	            execEntryChain(execute, exitState, pEvent.param);
  	            return null; // explicit transition
  	        }
        #line default 
	    }

	return State003InputFromWms; // superstate of "State024SendReplyWmsDataReceivedWithoutMoreParsing"
	} // State024SendReplyWmsDataReceivedWithoutMoreParsing( LIEvent pEvent )
	
	// STATE State025waitState
	//-------------------------
	protected
	StateFunc State025waitState ( LIEvent pEvent )
	{
		if ( pEvent.type  == LIEventType.ENTRY )
	    {
           #line 30 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
           // Arms timer 0 with waitingTime as due time and a period of -1, so it fires once
           // without repeating.
           m_timer[0].Change(internalVariables.waitingTime, -1);
           #line default
           return null;
		}
		 else if ( pEvent.type  == LIEventType.EXIT )
		{
           #line 31 "D:\CVS_LE\logserver_prozess\SM_InputFromWms.ssc"
           // Exit increments the counter for slot 0 and disarms the timer with -1, -1, so leaving
           // by any route keeps the timer from firing later.
           m_curTimerCount[0]++; m_timer[0].Change(-1, -1);
           #line default
           return null;
		}
	    else if (pEvent.type == LIEventType.TIMER 
           && pEvent.param.Equals(0) )
	    {
	      StateFunc[] execute   = new StateFunc[CHAIN_TOTAL_LENGTH];
	      StateFunc   exitState = State005SendReplyWmsDataReceived;
	      execExitChain(execute, exitState, pEvent.param);
	      if (!executeActionEvent(setEventWmsDataReceived, pEvent.param, "setEventWmsDataReceived", "waitState", 
	                           "SM_InputFromWms")) return null;
	      execEntryChain(execute, exitState, pEvent.param);
	      return null; // explicit transition
	    }

	// The superstate is TopState, not State003, so signal 17 and the other State003 transitions do
	// not apply while waiting. Only the timer or a REINIT can move the machine on.
	return TopState; // superstate of "State025waitState"
	} // State025waitState( LIEvent pEvent )

	// STATE State002FinalState
	//-------------------------
	protected
	StateFunc State002FinalState ( LIEvent pEvent )
	{
	if ( pEvent.type == LIEventType.ENTRY )
	{
	    // Entering the final state stops this machine. Its superstate is TopState, so State003's
	    // signal 17 transition never reaches it.
	    stop();
	    return null; // internal transition
	}

	return TopState; // superstate of "State002FinalState"
	} // State002FinalState( LIEvent pEvent )
	
    } // class SM_InputFromWms
} // LogistikInterface.Statemachines
