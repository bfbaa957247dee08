using System;
using System.Linq;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;
using LogistikInterface;

namespace RalnenorProzess.Wrapper
{
    /// <summary>
    /// Wrapper Class for SM_TruckAnswerSingleAndMultiJobs
    /// </summary>
    internal class TruckAnswerSingleAndMultiJobsWrapper : BasicStatemachineWrapper<SM_TruckAnswerSingleAndMultiJobs>
    {
        /// <summary>
        /// Fixed to truck jobs; every event in this class is set with JobKind.TRUCK_JOB.
        /// </summary>
        private const GlobalContext.JobKind jobKind = GlobalContext.JobKind.TRUCK_JOB;

        private readonly ReplyToWmsWrapper sendReplyStartedReachedDone;
        private TruckJobData truckJobData;


        /// <summary>
        /// TruckAnswerSingleAndMultiJobsWrapper-Constructor
        /// </summary>
        /// <param name="msg">LogistikInterface-Message which is the current consumed message</param>
        /// <param name="statemachine">SM_TruckAnswerSingleAndMultiJobs State Machine</param>
        /// <param name="stateFramework">Statemachine-Framework which the depending statemachine should embed</param>
        /// <param name="timerEventHandler">TimerEvent which this Wrapper and the depending statemachine should listen to</param>
        public TruckAnswerSingleAndMultiJobsWrapper(LIMessage msg, SM_TruckAnswerSingleAndMultiJobs statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler)
            : base(msg, statemachine, stateFramework, timerEventHandler)
        {
            // Registered for message delegation so answers for the reply sub-machine are routed to
            // that wrapper.
            sendReplyStartedReachedDone = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State011SendReplyStartedReachedDone(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyStartedReachedDone);
        }


        /// <summary>
        /// Initializes the statemachine of the wrapper object
        /// </summary>
        protected override void initStatemachine()
        {
            // Set before base initialization so the framework treats this machine as a sub-machine
            // of TruckAnswerReceived.
            base.IsSubmachine = true;

            //Assign Action and Guard Methodhandling
            Statemachine.setEventForReply += new ActionEventHandler(Statemachine_setEventForReply);
            Statemachine.setTruckActionVariablesForRelocation += new ActionEventHandler(Statemachine_setTruckActionVariablesForRelocation);
            Statemachine.setTruckActionVariables += new ActionEventHandler(Statemachine_setTruckActionVariables);
            Statemachine.processRelocationSubRetrieval += new ActionEventHandler(Statemachine_processRelocationSubRetrieval);
            Statemachine.sendSecondJobPart += new ActionEventHandler(Statemachine_sendSecondJobPart);
            Statemachine.triggerBackToTruckAnswerReceived += new ActionEventHandler(Statemachine_triggerBackToTruckAnswerReceived);

            // Call base method to complete missing initializations
            base.initStatemachine();
        }


        /// <summary>
        /// Set the local TruckJobData variable with the current value.
        /// </summary>
        /// <param name="truckJob">TruckJobDta value of the current job</param>
        internal void setTruckJobData(TruckJobData truckJob)
        {
            truckJobData = truckJob;
        }


        /// <summary>
        /// Trigger back action for back to parent-parent-trigger in truck answer received.
        /// </summary>
        /// <param name="sender">Current state machine</param>
        /// <param name="param">Parameters</param>
        private void Statemachine_triggerBackToTruckAnswerReceived(LIBaseStatemachine sender, object param)
        {
            // Hands the job data to the parent as the signal parameter; the parent's
            // setPickingAssist casts it back to TruckJobData.
            statemachine.triggerSignal((int)SM_TruckAnswerSingleAndMultiJobs.Signal.backParent, truckJobData, false);
        }


        /// <summary>
        /// Action-Process echos back sendSecondJobPart
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_sendSecondJobPart(LIBaseStatemachine sender, object param)
        {
            //In wms there is no difference in the job-data, if first or second part of job ist sent, so we have to adapt the truck-act-code, because we need to call the truck with deposit-position
            truckJobData.TruckActionCode = 1;
            // Passes true for the third argument; this is the only place in these files that sends
            // a job part to the truck.
            GlobalContext.Instance.sendToTruckDependingOnCoversion(truckJobData, GlobalContext.JobKind.TRUCK_JOB, true);
            statemachine.trigger((int)SM_TruckAnswerSingleAndMultiJobs.Event.SECOND_JOB_PART_SENT);
        }


        /// <summary>
        /// Action-Process echos back processRelocationSubRetrieval
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_processRelocationSubRetrieval(LIBaseStatemachine sender, object param)
        {
            // Maps the generic truck event to its source-side event for the retrieval part of a
            // relocation; any other event leaves the event unchanged.
            GlobalContext.Events currentEvent = ProcessData.Instance.TruckJobEvent;
            try
            {
                if (currentEvent.Equals(GlobalContext.Events.TRUCK_STARTED))
                {
                    sendReplyStartedReachedDone.setJobData(truckJobData, GlobalContext.Events.TRUCK_SOURCE_STARTED);
                    ProcessData.Instance.setEvents(GlobalContext.Events.TRUCK_SOURCE_STARTED, GlobalContext.JobKind.TRUCK_JOB);
                }
                else if (currentEvent.Equals(GlobalContext.Events.TRUCK_AT_DESTINATION))
                {
                    sendReplyStartedReachedDone.setJobData(truckJobData, GlobalContext.Events.TRUCK_SOURCE_AT_DESTINATION);
                    ProcessData.Instance.setEvents(GlobalContext.Events.TRUCK_SOURCE_AT_DESTINATION, GlobalContext.JobKind.TRUCK_JOB);
                }
                else if (currentEvent.Equals(GlobalContext.Events.TRUCK_DONE))
                {
                    sendReplyStartedReachedDone.setJobData(truckJobData, GlobalContext.Events.TRUCK_SOURCE_DONE);
                    ProcessData.Instance.setEvents(GlobalContext.Events.TRUCK_SOURCE_DONE, GlobalContext.JobKind.TRUCK_JOB);
                    // Only the DONE event sets the flag to 1 and returns early; every other path,
                    // including an exception, falls through and sets it to 0.
                    Statemachine.internalVariables.isSubRetrievalDone = 1;
                    return;
                }
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in TruckAnswerSingleAndMultiJobs - processRelocationSubRetrieval.");
            }
            Statemachine.internalVariables.isSubRetrievalDone = 0;
        }


        /// <summary>
        /// Sets the event for the reply
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_setEventForReply(LIBaseStatemachine sender, object param)
        {
            // Takes whatever event the guards last stored in ProcessData, so the guards must run
            // before this action.
            sendReplyStartedReachedDone.setJobData(truckJobData, ProcessData.Instance.TruckJobEvent);
            statemachine.trigger((int)SM_TruckAnswerSingleAndMultiJobs.Event.NEXT);
        }


        /// <summary>
        /// Sets the truck action variables depending on the truck action code.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_setTruckActionVariables(LIBaseStatemachine sender, object param)
        {
            //Variable-control for Delete information from truck.
            if (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.DELETE))
            {
                // For DELETE jobs, "started" and "at destination" cannot be matched to the job, so
                // they end as INVALID instead of being reported to the WMS.
                if (ProcessData.Instance.TruckJobEvent.Equals(GlobalContext.Events.TRUCK_STARTED))
                {
                    GlobalContext.Instance.submitErrorLog("Received info NewJobAcceptedByTruckAndNowActive for Delete (either in the message or our expected job) which is not valid. Ignore this truck event.");
                    statemachine.trigger((int)SM_TruckAnswerSingleAndMultiJobs.Event.INVALID);
                    return;
                }
                else if (ProcessData.Instance.TruckJobEvent.Equals(GlobalContext.Events.TRUCK_AT_DESTINATION))
                {
                    GlobalContext.Instance.submitLog("Could not coordinate truck-reached-dest message to current state. curWmsJob.subTruckAction is: DELETE. Ignore this truck event.");
                    statemachine.trigger((int)SM_TruckAnswerSingleAndMultiJobs.Event.INVALID);
                    return;
                }
            }

            //Truck-Action-Code switch
            statemachine.trigger((int)SM_TruckAnswerSingleAndMultiJobs.Event.SINGLE_JOB);
        }

        /// <summary>
        /// Special variables are set during retrieval for allowing multi-job handling.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_setTruckActionVariablesForRelocation(LIBaseStatemachine sender, object param)
        {
            //checks condition and assigns operation
            if (!truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION))
            {
                // For non-relocation jobs the flags stay at whatever value they had; they are
                // never cleared here.
                return;
            }

            Statemachine.internalVariables.isMainTruckActionRelocation = 1;
            // Action code 2 marks the retrieval part of a relocation. The second part is later
            // sent with code 1.
            if (truckJobData.TruckActionCode == 2)
            {
                Statemachine.internalVariables.isSubTruckActionRetrieval = 1;
            }
        }


        /// <summary>
        /// This method gets called if a pending message has been answered
        /// </summary>
        /// <param name="id">ID of the guaranteed message</param>
        /// <param name="msg">Answer message</param>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of TruckAnswerSingleAndMultiJobs.");
        }
    }
}
