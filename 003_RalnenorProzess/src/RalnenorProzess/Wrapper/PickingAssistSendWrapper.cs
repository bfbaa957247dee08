/*
 * Runs the picking-assist step of a truck job on SM_PickingAssistSend. initializePickingAssist
 * chooses the branch from the remembered pick position in GlobalContext and the ini settings.
 * sendPositionToLpk sends the truck position and stores the returned message id in the owned
 * ConversionWaitAndReceiveAnswerWrapper, which is built for the wait-for-answer submachine with
 * TRUCK_JOB and events enabled. That child's success signal reaches processConvertedData, which
 * keeps the converted location, and checkReceivedOppSideWithLpkAnswer compares it with the
 * remembered position. State shared with other code sits in GlobalContext.Instance:
 * pickingRemember, the same-position and opposite-side flags, the timestamp and the parking slot
 * for the conversion wrapper.
 */
using System.Windows.Forms;

using LIMessage = LogistikInterface.LIMessage;
using LIBaseStatemachine = LogistikInterface.Statemachines.LIBaseStatemachine;
using LIStateFramework = LogistikInterface.Statemachines.LIStateFramework;
using ActionEventHandler = LogistikInterface.Statemachines.ActionEventHandler;
using TimerEventHandler = LogistikInterface.Statemachines.TimerEventHandler;
using SM_PickingAssistSend = LogistikInterface.Statemachines.SM_PickingAssistSend;
using BasicStatemachineWrapper = LogistikInterface.Statemachines.Wrapper.BasicStatemachineWrapper<LogistikInterface.Statemachines.SM_PickingAssistSend>;

namespace RalnenorProzess.Wrapper
{
    /// <summary>
    /// This Wrapper handles the sending of (Truck) Locations to LPK. Started by SM_PickingAssistSend.
    /// If the is also an opposite side picking assist positions will also be send.
    /// The answers from LPK will trigger the Signals which are send via Statemachine.
    /// </summary>
    class PickingAssistSendWrapper : BasicStatemachineWrapper
    {
        // Helper variable to hold the temporary locationconversion
        private string destinationAfterConversion;
        /// <summary>
        /// The job whose location is sent and remembered. Where a location is chosen, TruckLocation
        /// is used unless empty, and then TruckConverterLocation.
        /// </summary>
        private readonly TruckJobData truckJobData;

        private readonly ConversionWaitAndReceiveAnswerWrapper conversionWaitAndReceiveAnswerWrapper;

        public PickingAssistSendWrapper(SM_PickingAssistSend statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler, TruckJobData truckJob)
            : base(null, statemachine, stateFramework, timerEventHandler)
        {
            // this statehamchine will be created only once but used multiple times
            // therefore we need to (re)create the depending StateMachines directly
            conversionWaitAndReceiveAnswerWrapper = new ConversionWaitAndReceiveAnswerWrapper(statemachine.GetSubmachine_State010WaitForConverterAnswer(), this.stateFramework, this.timerEventHandler, GlobalContext.JobKind.TRUCK_JOB, true);
            // The child is registered the same way ConversionWaitAndReceiveAnswerWrapper registers
            // its own child.
            this.stateFramework.WrapperManager.InitializeMessageDelegation(conversionWaitAndReceiveAnswerWrapper);

            // This only logs. The slot stays set until initWaitForConverterAnswerSm replaces it or
            // the reset handler clears it.
            if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist != null)
            {
                GlobalContext.Instance.submitDetailedLog("Overwrite saved conversionWaitAndReceiveAnswer_PickingAssist statemachine.");
            }

            this.truckJobData = truckJob;
        }

        protected override void initStatemachine()
        {
            // set the following flag to avoid a reset of this StateMachine
            IsSubmachine = true;

            // Each handler below matches one action; base.initStatemachine runs after all are
            // attached.
            statemachine.initializePickingAssist += new ActionEventHandler(Statemachine_initializePickingAssist);
            statemachine.sendPositionToLpk += new ActionEventHandler(Statemachine_sendPositionToLpk);
            statemachine.processConvertedData += new ActionEventHandler(Statemachine_processConvertedData);
            statemachine.checkReceivedOppSideWithLpkAnswer += new ActionEventHandler(Statemachine_checkReceivedOppSideWithLpkAnswer);
            statemachine.setDataForSamePosition += new ActionEventHandler(Statemachine_setDataForSamePosition);
            statemachine.setDataForOppSide += new ActionEventHandler(Statemachine_setDataForOppSide);
            statemachine.memorizePickPosition += new ActionEventHandler(Statemachine_memorizePickPosition);
            statemachine.memorizePickPositionAndTimestamp += new ActionEventHandler(Statemachine_memorizePickPositionAndTimestamp);
            statemachine.initWaitForConverterAnswerSm += new ActionEventHandler(Statemachine_initWaitForConverterAnswerSm);
            statemachine.resetParkingConversionWaitAndReceiveAnswerWrapper += new ActionEventHandler(Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper);

            base.initStatemachine();
        }

        #region state machines events

        private void Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper(LIBaseStatemachine sender, object param)
        {
            // Clears the global slot filled by Statemachine_initWaitForConverterAnswerSm.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist = null;
        }

        private void Statemachine_initWaitForConverterAnswerSm(LIBaseStatemachine sender, object param)
        {
            // Publishes this instance's conversion wrapper in GlobalContext, overwriting any
            // wrapper stored earlier.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist = conversionWaitAndReceiveAnswerWrapper;
        }

        private void Statemachine_memorizePickPositionAndTimestamp(LIBaseStatemachine sender, object param)
        {
            string memory = string.Empty;
            // Example: TruckLocation "" and TruckConverterLocation "K7" give memory "K7"; a
            // non-empty TruckLocation wins.
            if (truckJobData.TruckLocation.Equals(string.Empty))
            {
                memory = truckJobData.TruckConverterLocation;
            }
            else
            {
                memory = truckJobData.TruckLocation;
            }

            GlobalContext.Instance.pickingRemember = memory;
            // The timestamp is the only difference from Statemachine_memorizePickPosition; both
            // then fire PositionsSent.
            GlobalContext.Instance.pickingAssistTimestamp = GlobalContext.Instance.getTimestampNow();
            statemachine.trigger((int)SM_PickingAssistSend.Trigger.PositionsSent);
        }

        private void Statemachine_memorizePickPosition(LIBaseStatemachine sender, object param)
        {
            string memory = string.Empty;
            if (truckJobData.TruckLocation.Equals(string.Empty))
            {
                memory = truckJobData.TruckConverterLocation;
            }
            else
            {
                memory = truckJobData.TruckLocation;
            }

            GlobalContext.Instance.pickingRemember = memory;
            statemachine.trigger((int)SM_PickingAssistSend.Trigger.PositionsSent);
        }

        private void Statemachine_setDataForOppSide(LIBaseStatemachine sender, object param)
        {
            // The flag stays true after this handler. Nothing in this class sets it back to false.
            GlobalContext.Instance.pickingAssistOppositeSide = true;
            statemachine.trigger((int)SM_PickingAssistSend.Trigger.ResetJob);
        }

        private void Statemachine_setDataForSamePosition(LIBaseStatemachine sender, object param)
        {
            // Like the opposite-side flag, this is only set to true here, and ResetJob follows.
            GlobalContext.Instance.pickingAssistSamePos = true;
            statemachine.trigger((int)SM_PickingAssistSend.Trigger.ResetJob);
        }

        private void Statemachine_checkReceivedOppSideWithLpkAnswer(LIBaseStatemachine sender, object param)
        {
            // destinationAfterConversion is null before the first converted answer and empty after
            // a parse error. A null never matches, so the NotOppSide trigger fires.
            if (GlobalContext.Instance.pickingRemember.Equals(destinationAfterConversion))
            {
                statemachine.trigger((int)SM_PickingAssistSend.Trigger.ReceivedOppSideWithLpk);
            }
            else
            {
                statemachine.trigger((int)SM_PickingAssistSend.Trigger.ReceivedNotOppSideWithLpk);
            }
        }

        private void Statemachine_processConvertedData(LIBaseStatemachine sender, object param)
        {
            try
            {
                // param is the array signalled by the child on success, with element 0 the level.
                // A null or short array ends in the catch.
                object[] data = (object[])param;
                // Element 1 of the signalled array is the converted location (element 0 is the
                // level).
                destinationAfterConversion = (string)data[1];
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in picking assist converter answer. Data couldn't be parsed.");
                destinationAfterConversion = string.Empty;
            }
        }

        private void Statemachine_sendPositionToLpk(LIBaseStatemachine sender, object param)
        {
            // Sends TruckLocation as it is, without the converter-location fallback. The returned
            // id is what the child matches the converter's reply against.
            int sendMessageId = GlobalContext.Instance.sendMessageToLpk(truckJobData.TruckActionCode, truckJobData.TruckLocation, truckJobData.TruckLocationTurn, truckJobData.EmptyPalStackingHeightOffset, GlobalContext.Instance.iniPickingAssistOppositeSideLocCheckComponent);
            conversionWaitAndReceiveAnswerWrapper.setMessageIdOfConversionToWaitFor(sendMessageId);
        }

        /// <summary>
        /// The branches are tried in order. A null memory gives NoMemory. A match with whereTo and
        /// same position enabled gives SamePosition. Opposite side enabled gives OppSideOnlyTruck
        /// or OppSideWithLogic, depending on the mode. Anything else gives NoMemory. Example:
        /// remembered "B", whereTo "B", same position disabled, opposite side with TRUCK_AND_LOGIC
        /// gives OppSideWithLogic.
        /// </summary>
        private void Statemachine_initializePickingAssist(LIBaseStatemachine sender, object param)
        {
            // Truck without memory
            if (GlobalContext.Instance.pickingRemember == null)
            {
                statemachine.trigger((int)SM_PickingAssistSend.Trigger.NoMemory);
            }
            else
            {
                string whereTo = string.Empty;
                if (truckJobData.TruckLocation.Equals(string.Empty))
                {
                    whereTo = truckJobData.TruckConverterLocation;
                }
                else
                {
                    whereTo = truckJobData.TruckLocation;
                }

                // Truck with memory, same position and lpk_platz in initialization
                if (GlobalContext.Instance.pickingRemember.Equals(whereTo) && GlobalContext.Instance.iniPickingAssistUseSamePositionPickingAssistant == true)
                {
                    statemachine.trigger((int)SM_PickingAssistSend.Trigger.SamePosition);
                }
                else
                {
                    // Opposite Lagerort active in initialization and only TruckAnswer active in initialization and send this data to LPK
                    if (GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant && GlobalContext.Instance.iniPickingAssistOppositeSideMode.Equals(GlobalContext.PickingAssistOppositeSideMode.ONLY_TRUCK_ANSWER))
                    {
                        statemachine.trigger((int)SM_PickingAssistSend.Trigger.OppSideOnlyTruck);
                    }
                    else
                    {
                        // Opposite Lagerort and Logic active in initialization
                        if (GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant && GlobalContext.Instance.iniPickingAssistOppositeSideMode.Equals(GlobalContext.PickingAssistOppositeSideMode.TRUCK_AND_LOGIC))
                        {
                            statemachine.trigger((int)SM_PickingAssistSend.Trigger.OppSideWithLogic);
                        }
                        else
                        {
                            // here we have a situation when there is a memory inactive and only send the data to LPK
                            statemachine.trigger((int)SM_PickingAssistSend.Trigger.NoMemory);
                        }
                    }
                }
            }
        }

        #endregion

        #region pure virtual

        /// <summary>
        /// Nothing is expected through this path, so a message arriving here is only logged.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of PickingAssistSend.");
        }

        #endregion
    }
}
