namespace RalnenorProzess
{
    /// <summary>
    /// Provides all data-properties necessary for an rs232 job.
    /// </summary>
    class Rs232JobData : JobDataInterface
    {
        /// <summary>
        /// Unique id for communication event. Necessary for connecting
        /// truck job and rs232 job.
        /// When a truck job is started, a SendDataToTruckMsgId is created,
        /// with wich the rs232 employee can search for the corresponding
        /// rs232 job.
        /// </summary>
        public int SendDataToTruckMsgId { get; set; }
        /// <summary>
        /// The constructor builds this from the configured G maximum, so the global context must be
        /// initialised before an Rs232JobData is created.
        /// </summary>
        public RegexGroupData RegexGroupData { get; set; }
        public string WmsInput { get; set; }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public Rs232JobData()
            : base()
        {
            // 0 means no message id has been assigned yet.
            this.SendDataToTruckMsgId = 0;
            this.RegexGroupData = new RegexGroupData();
            this.WmsInput = string.Empty;
        }
    }
}
