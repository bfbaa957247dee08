/*
 * Handles one received auto-ID message. The statemachine asks the wrapper to parse the message
 * text, and the result triggers the valid, not-valid or parse-error event. Parsing checks the text
 * against the configured auto-ID regex and splits it into group values, which are stored in an
 * AutoIdData. When the statemachine then raises a data-received or not-valid event, the wrapper
 * passes the AutoIdData and that event to the reply submachine wrapper. It also records the event
 * in ProcessData under the AUTO_ID job kind.
 */
using System;
using System.Collections.Generic;

using LogistikInterface;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;
using LogistikInterface.Statemachines.Statemachines.GenericStatemachines;
using LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_TransportControl;
using LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_OrderControl;

namespace RalnenorProzess.Wrapper
{
    class AutoIdReceivedWrapper : BasicStatemachineWrapper<SM_AutoIdReceived>
    {
        private const GlobalContext.JobKind jobKind = GlobalContext.JobKind.AUTO_ID;

        /// <summary>
        /// Wraps this statemachine's reply submachine and is registered with WrapperManager in the
        /// constructor so that messages for it are delegated to it.
        /// </summary>
        private readonly ReplyToWmsWrapper sendReplyAutoId;

        /// <summary>
        /// Null until Statemachine_parseAutoIdData runs, after which it holds either the parsed
        /// data or an empty instance.
        /// </summary>
        private AutoIdData autoIdData;

        public AutoIdReceivedWrapper(LIMessage msg, LIStateFramework stateFramework, TimerEventHandler timerEventHandler)
            : base(msg, new SM_AutoIdReceived(), stateFramework, timerEventHandler)
        {
            this.sendReplyAutoId = new ReplyToWmsWrapper(this.Statemachine.GetSubmachine_State005SendReplyAutoId(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(this.sendReplyAutoId);
        }
        //override!
        protected override void initStatemachine()
        {
            // The handlers are attached before base.initStatemachine is called.
            this.Statemachine.parseAutoIdData += Statemachine_parseAutoIdData;
            this.Statemachine.setEventAutoIdDataNotValid += Statemachine_setEventAutoIdDataNotValid;
            this.Statemachine.setEventAutoIdDataReceived += Statemachine_setEventAutoIdDataReceived;

            base.initStatemachine();
        }

        private void Statemachine_setEventAutoIdDataReceived(LIBaseStatemachine sender, object param)
        {
            helperSetEvent(GlobalContext.Events.AUTO_ID_DATA_RECEIVED);
        }

        private void Statemachine_setEventAutoIdDataNotValid(LIBaseStatemachine sender, object param)
        {
            helperSetEvent(GlobalContext.Events.AUTO_ID_DATA_NOT_VALID);
        }
        private void Statemachine_parseAutoIdData(LIBaseStatemachine sender, object param)
        {
            try
            {
                // msg.data must be an object array whose second element is the text. A wrong type
                // or a too-short array throws, and the catch then triggers E43 instead of E40 or
                // E42.
                string data = (string)((object[])this.msg.data)[1];
                if (helperParseAutoIdData(data))
                {
                    statemachine.trigger((int)SM_AutoIdReceived.Events.E40_AutoIdDataValid);
                }
                else
                {
                    //"Dummy" to get the correct process Flow
                    autoIdData = new AutoIdData();
                    statemachine.trigger((int)SM_AutoIdReceived.Events.E42_AutoIdDataNotValid);
                }
            }
            catch (Exception e)
            {
                GlobalContext.Instance.submitErrorLog("Error parsing the data of sickDataReceived Information: " + e.Message);
                statemachine.trigger((int)SM_AutoIdReceived.Events.E43_ErrorWhileParsingData);
            }
        }
        private void helperSetEvent(GlobalContext.Events event2Set)
        {
            // The reply wrapper receives the same event that is recorded in ProcessData.
            sendReplyAutoId.setJobData(this.autoIdData, event2Set);
            ProcessData.Instance.setEvents(event2Set, jobKind);
        }

        private bool helperParseAutoIdData(string data)
        {
            // Text that does not match leaves autoIdData unchanged and yields false.
            if (!LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniAutoIdRegexAutoIdDataIn, data))
                return false;
            // No group is required, action and jobid may be missing, and the A, X and G groups can
            // hold several values. A null result counts as invalid.
            Dictionary<string, string> regexDataParsedFromMessageData = GlobalContext.Instance.matchAndSortInputInConsiderationOfGlobalGroupG(
                GlobalContext.Instance.iniAutoIdRegexAutoIdDataIn, data, new string[0]/*non-optional*/, new string[] { "action", "jobid" } /*optional*/
                , new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarA
                                       , GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG });
            if (regexDataParsedFromMessageData == null)
                return false;
            this.autoIdData = new AutoIdData()
            {
                RegexGroupData =
                    {
                        GroupValues = regexDataParsedFromMessageData,
                    },
                WmsInput = data
            }; 
            return true;
        }
        /// <summary>
        /// This wrapper expects no pending messages, so any id is only logged.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of AutoIdReceived.");
        }
    }
}
