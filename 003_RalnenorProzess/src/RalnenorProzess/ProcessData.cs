/*
 * Holds one shared record of truck-job state: the job being handled, the job before it, the latest
 * jobs that moved load or fork position, and the last events set for truck jobs and for repeated
 * replies. newTruckJobReceived moves CurrentJob into LastJob and starts an empty job.
 * updateHistoryVariables later copies the CurrentJob reference into the history slots according to
 * its sub action. Wrappers call setEvents with each event they raise. TruckPositionData is a
 * separate job-data holder with default values.
 */
using System;
using LogistikInterface;
using LogistikInterface.Statemachines;

namespace RalnenorProzess
{
    internal class ProcessData
    {
        #region singleton
        /// <summary>
        /// Created by Instance on first access and kept from then on.
        /// </summary>
        private static ProcessData instance;
        #endregion
        #region properties
        internal TruckJobData CurrentJob { get; set; }
        internal TruckJobData LastJob { get; set; }
        internal TruckJobData LastPickingOrRetrievalJob { get; set; }
        internal TruckJobData LastPositionJob { get; set; }
        internal GlobalContext.Events TruckJobEvent { get; private set; }
        internal GlobalContext.Events RepeatReplyEvent { get; private set; }
        #endregion
        #region constructor
        private ProcessData()
        {
            CurrentJob = null;
            LastJob = null;
            LastPickingOrRetrievalJob = null;
            LastPositionJob = null;
        }
        public static ProcessData Instance
        {
            get
            {
                return instance ?? (instance = new ProcessData());
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// Either, both or neither property may change. RepeatReplyEvent changes only for events in
        /// the configured repeat-reply list, and TruckJobEvent only when the job kind is TRUCK_JOB,
        /// so an AUTO_ID event never changes TruckJobEvent.
        /// </summary>
        internal void setEvents(GlobalContext.Events event2Set, GlobalContext.JobKind jobKind)
        {
            if (GlobalContext.Instance.iniRepliesOptional_UsedEventsForRepeatReplyAfterReceivedSameJobAsLast.Contains(event2Set))
            {
                this.RepeatReplyEvent = event2Set;
            }
            if (jobKind.Equals(GlobalContext.JobKind.TRUCK_JOB))
            {
                this.TruckJobEvent = event2Set;
            }
        }
        /// <summary>
        /// Save current job in LastJob. Initialize CurrentJob with new job data.
        /// Use for fresh truck job.
        /// </summary>
        internal void newTruckJobReceived()
        {
            // References are moved, not copies, so LastJob may be the same object that a history
            // slot still holds.
            this.LastJob = this.CurrentJob;
            this.CurrentJob = new TruckJobData();
        }
        /// <summary>
        /// Keep last position of lifting forks
        /// </summary>
        internal void updateHistoryVariables()
        {
            // CurrentJob must be non-null here, so call this after newTruckJobReceived. PICKING,
            // RETRIEVAL and RELOCATION update both slots, the other listed actions update only
            // LastPositionJob, and any other action changes neither.
            if (CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RETRIEVAL) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION))
            {
                this.LastPickingOrRetrievalJob = this.CurrentJob;
            }
            if (CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RETRIEVAL) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PUTAWAY) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.EMPTY_PAL_COLLECT) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.GOTO_CABIN) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.GOTO_FORKS) ||
                CurrentJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION))
            {
                this.LastPositionJob = this.CurrentJob;
            }

        }
        #endregion
    }
    /// <summary>
    /// Job-data holder that starts with message id 0, an empty RegexGroupData and an empty
    /// WmsInput.
    /// </summary>
    class TruckPositionData : JobDataInterface
    {
        public int SendDataToTruckMsgId { get; set; }

        public RegexGroupData RegexGroupData { get; set; }
        public string WmsInput { get; set; }

        public TruckPositionData()
        {
            //Initialize variables and stuff
            this.SendDataToTruckMsgId = 0;
            this.RegexGroupData = new RegexGroupData();
            this.WmsInput = String.Empty;
        }
    }
}
