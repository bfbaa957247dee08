/*
 * Waits for and evaluates the converter's reply to a storage location conversion request, running
 * on the SM_ConversionWaitAndReceiveAnswer state machine. initStatemachine attaches the machine's
 * actions to private handlers. The caller stores the sent message id, which isWaitingMsgIdEquals
 * later compares, and passes the reply to triggerConverterAnswered, which keeps it in msg and
 * fires ConverterAnswered. processConverterAnswer then parses msg into convertedData and fires a
 * success or DontKnow trigger, and the success handler signals that array upward. Handlers log
 * errors and, only when isEventSet is true, raise process events and hand the current job and
 * event to the ReplyToWmsWrapper child built in the constructor.
 */
using System.Windows.Forms;

using LIMessage = LogistikInterface.LIMessage;
using LIBaseStatemachine = LogistikInterface.Statemachines.LIBaseStatemachine;
using LIStateFramework = LogistikInterface.Statemachines.LIStateFramework;
using ActionEventHandler = LogistikInterface.Statemachines.ActionEventHandler;
using TimerEventHandler = LogistikInterface.Statemachines.TimerEventHandler;
using SM_ConversionWaitAndReceiveAnswer = LogistikInterface.Statemachines.SM_ConversionWaitAndReceiveAnswer;
using BasicStatemachineWrapper = LogistikInterface.Statemachines.Wrapper.BasicStatemachineWrapper<LogistikInterface.Statemachines.SM_ConversionWaitAndReceiveAnswer>;

namespace RalnenorProzess.Wrapper
{ 
    /// <summary>
    /// Handles the transformation of LakPlaetze into LPK understanding LakPlaetze.
    /// </summary>
    class ConversionWaitAndReceiveAnswerWrapper : BasicStatemachineWrapper
    {
        /// <summary>
        /// Four-field result of the last successful parse (level, location, turn, stacking offset).
        /// It is null until the first success and is not cleared on failure.
        /// </summary>
        private object[] convertedData;

        // this statemachine shall (in case of error) set a event immediately
        private readonly bool isEventSet;

        // used to veriy if the right answer was received
        private int msgIdOfConversionToWaitFor;

        // for event saving purpose
        private readonly GlobalContext.JobKind jobKind;

        /**
         * Helper wrapper to send the reply and to wait for the answer.
         */
        private readonly ReplyToWmsWrapper sendRelpyConversionAndReceiveAnswerWrapper;

        /// <summary>
        /// The wrapper is built once per owner, so its child wrapper is built here too, not per
        /// run. With isEventSet false, setEvent does nothing and the general-timeout handler only
        /// logs.
        /// </summary>
        public ConversionWaitAndReceiveAnswerWrapper(SM_ConversionWaitAndReceiveAnswer statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler, GlobalContext.JobKind jobKind, bool isEventSet)
            : base(null, statemachine, stateFramework, timerEventHandler)
        {
            // this statehamchine will be created only once but used multiple times
            // therefore we need to (re)create the depending StateMachines directly
            sendRelpyConversionAndReceiveAnswerWrapper = new ReplyToWmsWrapper(statemachine.GetSubmachine_State005SendReplyConversionWaitAndReceiveAnswer(), this.stateFramework, this.timerEventHandler, false);
            // Registers the child with the framework's WrapperManager, using the same call as for
            // this wrapper's own owner.
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendRelpyConversionAndReceiveAnswerWrapper);

            this.jobKind = jobKind;
            convertedData = null;
            this.isEventSet = isEventSet;
        }

        protected override void initStatemachine()
        {
            // Set before base.initStatemachine runs, as in PickingAssistSendWrapper.
            IsSubmachine = true;
            statemachine.processConverterAnswer += new ActionEventHandler(Statemachine_processConverterAnswer);
            statemachine.setEventConversionTakesTooLong += new ActionEventHandler(Statemachine_setEventConversionTakesTooLong);
            statemachine.setEventConversionInProcess += new ActionEventHandler(Statemachine_setEventConversionInProcess);
            statemachine.setEventConversionFailed += new ActionEventHandler(Statemachine_setEventConversionFailed);
            statemachine.setEventConversionTimeout += new ActionEventHandler(Statemachine_setEventConversionTimeout);
            statemachine.logTimeout += new ActionEventHandler(Statemachine_logTimeout);
            statemachine.logConversionFailed += new ActionEventHandler(Statemachine_logConversionFailed);
            statemachine.logGeneralTimeout += new ActionEventHandler(Statemachine_logGeneralTimeout);
            statemachine.triggerBackConversionTimeout += new ActionEventHandler(Statemachine_triggerBackConversionTimeout);
            statemachine.triggerBackConversionFailed += new ActionEventHandler(Statemachine_triggerBackConversionFailed);
            statemachine.triggerBackConversionSuccessful += new ActionEventHandler(Statemachine_triggerBackConversionSuccessful);
            
            // Runs last, after every handler above is attached.
            base.initStatemachine();
        }

        /// <summary>
        /// Any later reply whose id differs from this value fails isWaitingMsgIdEquals. Until this
        /// is called the stored id is 0.
        /// </summary>
        public void setMessageIdOfConversionToWaitFor(int waitForThisMsgId)
        {
            msgIdOfConversionToWaitFor = waitForThisMsgId;
        }

        public void triggerConverterAnswered(LIMessage liMessage)
        {
            // The reply must be stored before the trigger, because processConverterAnswer reads
            // msg and not a parameter.
            msg = liMessage;
            statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.ConverterAnswered);
        }

        #region state machines events

        private void Statemachine_setEventConversionTimeout(LIBaseStatemachine sender, object param)
        {
            // Like the other setEvent handlers below, this does nothing when isEventSet is false.
            setEvent(GlobalContext.Events.WMS_DATA_CONVERSION_TIMEOUT);
        }

        private void Statemachine_setEventConversionFailed(LIBaseStatemachine sender, object param)
        {
            setEvent(GlobalContext.Events.WMS_DATA_CONVERSION_FAILED);
        }

        private void Statemachine_logConversionFailed(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitErrorLog("Conversion failed.");
        }

        private void Statemachine_triggerBackConversionSuccessful(LIBaseStatemachine sender, object param)
        {
            // convertedData is the signal payload, and the parent reads element 1 of it. It is
            // null if no reply has parsed yet.
            statemachine.triggerSignal((int)SM_ConversionWaitAndReceiveAnswer.Signal.ConversionWaitAndReceiveAnswerSucceeded, convertedData, false);
        }

        private void Statemachine_triggerBackConversionFailed(LIBaseStatemachine sender, object param)
        {
            // A failed conversion is fed back into this machine as DontKnow, the same trigger used
            // by the parse error paths below.
            statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.DontKnow);
        }

        private void Statemachine_triggerBackConversionTimeout(LIBaseStatemachine sender, object param)
        {
            statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.Timeout2);
        }

        private void Statemachine_logGeneralTimeout(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitErrorLog("Second timeout. Transformation takes too long. Cancel.");

            // This path raises the event directly. Unlike setEvent, it does not pass the job data
            // to the reply wrapper.
            if (isEventSet)
            {
                ProcessData.Instance.setEvents(GlobalContext.Events.WMS_DATA_CONVERSION_TIMEOUT, jobKind);
            }
        }

        private void Statemachine_logTimeout(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitErrorLog("Transformation takes too long. LagerPlatzKonvertierer not optimized.");
        }

        private void Statemachine_setEventConversionTakesTooLong(LIBaseStatemachine sender, object param)
        {
            setEvent(GlobalContext.Events.WMS_DATA_CONVERSION_TAKES_TOO_LONG);
        }

        private void Statemachine_setEventConversionInProcess(LIBaseStatemachine sender, object param)
        {
            setEvent(GlobalContext.Events.WMS_DATA_CONVERSION_IN_PROCESS);
        }





        private void Statemachine_processConverterAnswer(LIBaseStatemachine sender, object param)
        {
            // The catch turns any exception into DontKnow. Examples are a null msg.data, which
            // passes the string test and then throws on GetType, a wrongly typed element, and an
            // array shorter than four.
            try
            {
                // Error?
                if (msg.data is string)
                {
                    // A string reply is the converter's error text.
                    string text = (string)msg.data;

                    GlobalContext.Instance.submitErrorLog("Transformation failed: " + text);
                    
                    statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.DontKnow);
                }

                // StringArray?
                else if (msg.data.GetType() == typeof(object[]))
                {
                    // Example: the array {2, "A-01", "L", 5} gives level 2, location "A-01", turn
                    // "L" and offset 5, in that order.
                    object[] data = (object[])msg.data;
                        // Data 4 fields
                        /**
                         * iLevel,sStorageLocationNo,sStorageLocationTurn,iStackingHeightOffset
                         * 
                         */
                        int i_Level = (int)data[0];
                        // Element 1 is the converted storage location; the receivers of the
                        // signalled array read it there, so the order of these four fields
                        // matters to them.
                        string s_StorageLocationToSend = (string)data[1];
                        // An element that is not the cast type, such as a long where an int is
                        // read, throws and ends in the catch below.
                        string s_Turn = (string)data[2];
                        int i_StackingHeightOffset = (int)data[3];

                        // A new array is built from the four parsed values instead of keeping
                        // msg.data. Any elements after index 3 are dropped.
                        convertedData = new object[] { i_Level, s_StorageLocationToSend, s_Turn, i_StackingHeightOffset };

                        statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.ConversionSucceded);
                }

                else
                {
                    // Reached for any other reply type, including typed arrays such as string[],
                    // because the test above needs the exact type object[].
                    GlobalContext.Instance.submitErrorLog("Unknown data - reply performStorageLocationTransformation.");
                    statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.DontKnow);
                }
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error - reply performStorageLocationTransformation.");
                statemachine.trigger((int)SM_ConversionWaitAndReceiveAnswer.Trigger.DontKnow);
            }
        }

        #endregion

        #region additional functions

        internal bool isWaitingMsgIdEquals(int compareMsgId)
        {
            return msgIdOfConversionToWaitFor == compareMsgId;
        }

        private void setEvent(GlobalContext.Events event2Set)
        {
            // Neither the event nor the child's job data is set when this wrapper was built with
            // isEventSet false.
            if (!isEventSet)
                return;

            ProcessData.Instance.setEvents(event2Set, jobKind);
            // The child gets the event just raised together with the current job from ProcessData.
            sendRelpyConversionAndReceiveAnswerWrapper.setJobData(ProcessData.Instance.CurrentJob, event2Set);
        }

        #endregion
        #region pure virtual

        /// <summary>
        /// This wrapper takes its reply only through triggerConverterAnswered, so any pending
        /// message routed here is logged and dropped.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of ConversionWaitAndReceiveAnswer");
        }

        #endregion
    }
}
