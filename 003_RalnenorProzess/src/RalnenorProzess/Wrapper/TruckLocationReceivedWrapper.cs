/*
 * Handles a message that reports a truck's location by driving a state machine whose actions are
 * the handlers below. The check handler reads an information code and location from the message,
 * then the ini flag chooses between sending the location to the converter (the answer returns
 * through the conversion submachine and is stored by processConverterData) or storing it unchanged
 * (saveTruckLoc). Both paths add the location to the stored position's regex groups, and the reply
 * handler then hands that position to the reply submachine and sets the answer event.
 * informationCode and currentTruckLocation are written by the check handler and read by the later
 * handlers.
 */
using System;

namespace RalnenorProzess.Wrapper
{
    class TruckLocationReceivedWrapper : LogistikInterface.Statemachines.Wrapper.BasicStatemachineWrapper<LogistikInterface.Statemachines.SM_TruckLocationReceived>
    {
        const GlobalContext.JobKind jobKind = GlobalContext.JobKind.TRUCK_LOCATION_MONITORING;

        /// <summary>
        /// Regex group key under which the location is added to the stored position's group values.
        /// </summary>
        const string TRUCK_LOC_REGEX_GROUP = "truckLoc";

        /// <summary>
        /// Indexes into the object array carried in msg.data.
        /// </summary>
        const int PARAMETER_INFORMATION_CODE = 0;
        const int PARAMETER_TRUCK_LOCATION = 7;

        /// <summary>
        /// Position data of the pending request; null means no request is known, which the check
        /// handler rejects.
        /// </summary>
        readonly TruckPositionData copyOfParkingWaitingTruckPosition;
        /// <summary>
        /// Code read from index 0 of the message and passed along with the location to the
        /// converter.
        /// </summary>
        int informationCode;
        string currentTruckLocation;
        /// <summary>
        /// Submachine wrapper for waiting on the converter's answer; its message id is set when the
        /// location is sent.
        /// </summary>
        readonly ConversionWaitAndReceiveAnswerWrapper conversionWaitAndReceiveAnswerWrapper;
        readonly ReplyToWmsWrapper sendReplyTruckLocationReceived;

        public TruckLocationReceivedWrapper(LogistikInterface.LIMessage msg, LogistikInterface.Statemachines.LIStateFramework stateFramework, LogistikInterface.Statemachines.TimerEventHandler timerEventHandler, TruckPositionData parkingWaitTruckPos)
            : base(msg, new LogistikInterface.Statemachines.SM_TruckLocationReceived(), stateFramework, timerEventHandler)
        {
            // init conversion
            this.conversionWaitAndReceiveAnswerWrapper = new ConversionWaitAndReceiveAnswerWrapper(this.Statemachine.GetSubmachine_State013WaitForConverterAnswer(), this.stateFramework,this.timerEventHandler, GlobalContext.JobKind.TRUCK_LOCATION_MONITORING, true);
            // Registers the sub-wrapper with the manager so messages belonging to that submachine
            // are delegated to it.
            this.stateFramework.WrapperManager.InitializeMessageDelegation(this.conversionWaitAndReceiveAnswerWrapper);

            // if there exist a copy, overwrite it anyway, since it's from a previous statemachine, which wasn't declared as 'completed'
            if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position != null)
            {
                // This branch only logs; the global slot is actually replaced later in
                // Statemachine_initWaitForConverterAnswerSm.
                GlobalContext.Instance.submitDetailedLog("Overwrite saved conversionWaitAndReceiveAnswer_Position statemachine.");
            }

            // Wrapper for the submachine that sends the location answer back to the WMS.
            this.sendReplyTruckLocationReceived=new ReplyToWmsWrapper(this.Statemachine.GetSubmachine_State014SendReplyTruckLocationReceived(),this.stateFramework,this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(this.sendReplyTruckLocationReceived);

            // store position copy for pending use (when a truck goes to the parking while waiting for an answer)
            this.copyOfParkingWaitingTruckPosition = parkingWaitTruckPos;
        }

        protected override void initStatemachine()
        {
            // Each named state machine action is bound to its handler before base initialisation
            // runs.
            Statemachine.checkProcessingOfReceivedLocation += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_checkProcessingOfReceivedLocation);
            Statemachine.sendTruckLocationToConverter += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_sendTruckLocationToConverter);
            Statemachine.processConverterData += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_processConverterData);
            Statemachine.setEventGetTruckLocationAnswer+=new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_setEventGetTruckLocationAnswer);

            Statemachine.saveTruckLoc += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_saveTruckLoc);

            // parking
            Statemachine.initWaitForConverterAnswerSm += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_initWaitForConverterAnswerSm);
            Statemachine.resetParkingConversionWaitAndReceiveAnswerWrapper += new LogistikInterface.Statemachines.ActionEventHandler(Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper);

            base.initStatemachine();
        }

        private void Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // Clears the global slot so no later answer is routed to this wrapper's conversion
            // submachine.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position = null;
        }

        private void Statemachine_initWaitForConverterAnswerSm(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // Publishes this conversion wrapper in a global slot so it can still be reached while
            // the truck is at parking.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position = this.conversionWaitAndReceiveAnswerWrapper;
        }

        void Statemachine_saveTruckLoc(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // Path where no conversion is configured: the location as received is stored.
            addTruckLocToRegexGroups();
        }

        void Statemachine_setEventGetTruckLocationAnswer(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // set event
            this.sendReplyTruckLocationReceived.setJobData(this.copyOfParkingWaitingTruckPosition, GlobalContext.Events.TRUCK_GET_LOCATION_ANSWER);
            // Passes the stored position to the reply wrapper first, then raises the event for the
            // truck location monitoring job.
            ProcessData.Instance.setEvents(GlobalContext.Events.TRUCK_GET_LOCATION_ANSWER, GlobalContext.JobKind.TRUCK_LOCATION_MONITORING);
        }

        void Statemachine_processConverterData(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            try
            {
                // The converted location is expected at index 1 of the parameter array; a wrong
                // type or a shorter array lands in the catch.
                this.currentTruckLocation = (string)((object[])param)[1];

                addTruckLocToRegexGroups();
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in converter answer. Data couldn't be parsed.");
                // On failure an empty location is stored, so the regex group still gets an entry.
                this.currentTruckLocation = string.Empty;
                addTruckLocToRegexGroups();
            }
        }

        void Statemachine_sendTruckLocationToConverter(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // The returned message id lets the conversion wrapper match the converter's answer to
            // this request.
            var convMsgId = GlobalContext.Instance.sendMessageToLpk(this.informationCode, this.currentTruckLocation, string.Empty, -1, GlobalContext.Instance.iniTruckLocationMonitoringComponentName);
            this.conversionWaitAndReceiveAnswerWrapper.setMessageIdOfConversionToWaitFor(convMsgId);
        }

        void Statemachine_checkProcessingOfReceivedLocation(LogistikInterface.Statemachines.LIBaseStatemachine sender, object param)
        {
            // sent request was lost maybe due to occupied lane system
            if (copyOfParkingWaitingTruckPosition == null)
            {
                this.helperSubmitErrorLogAndTriggerQuit("Received truck location answer, but no request was sent. Ignore truck answer");
                return;
            }

            // Parsing failures (non-array data, a non-int code, a short array, or a null location
            // whose Equals call throws) all end in the catch with a quit. On success the ini flag
            // picks the input: yes leads to conversion, no to storing as received.
            try
            {
                // Parse given data
                object[] msgParams = (object[])msg.data;
                informationCode = (int)msgParams[PARAMETER_INFORMATION_CODE];

                this.currentTruckLocation = (string)msgParams[PARAMETER_TRUCK_LOCATION];
                if (currentTruckLocation.Equals(string.Empty))
                {
                    this.helperSubmitErrorLogAndTriggerQuit("Error: No truck location received.");
                    return;
                }

                // check if the received location should be converted
                this.statemachine.trigger((GlobalContext.Instance.iniTruckLocationMonitoringConvertReceivedLocInput) ? (int)LogistikInterface.Statemachines.StateMachineInputs.checkResult_Yes : (int)LogistikInterface.Statemachines.StateMachineInputs.checkResult_No);
            }
            catch
            {
                this.helperSubmitErrorLogAndTriggerQuit("Error parsing the data in processSendCommandToLSTruckInformation");
                return;
            }
        }

        void addTruckLocToRegexGroups()
        {
            // Dereferences the stored position, so it depends on the null check made in the check
            // handler.
            this.copyOfParkingWaitingTruckPosition.RegexGroupData.GroupValues.Add(TRUCK_LOC_REGEX_GROUP, this.currentTruckLocation);
        }

        void helperSubmitErrorLogAndTriggerQuit(string logText)
        {
            GlobalContext.Instance.submitErrorLog(logText);
            // Logs, then drives the state machine to its quit input.
            statemachine.trigger((int)LogistikInterface.Statemachines.StateMachineInputs.sendCommandToLS_Quit);
        }

        /// <summary>
        /// Pending messages are not expected for this job; any call only logs an error.
        /// </summary>
        public override void processPendingMessage(int id, LogistikInterface.LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of TruckLocationReceived.");
        }
    }
}
