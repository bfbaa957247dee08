using System;

namespace RalnenorProzess
{
    /// <summary>
    /// Provides all data-properties necessary for a truck job.
    /// </summary>
    class TruckJobData : JobDataInterface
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
        /// Created in the constructor; EqualsJobId relies on it not being null.
        /// </summary>
        public RegexGroupData RegexGroupData { get; set; }
        public string WmsInput { get; set; }
        /// <summary>
        /// Starts false; once true, replies from the truck for this job are meant to be ignored.
        /// </summary>
        public bool SkipAllFurtherTruckRepliesForThisJob { get; set; }

        #region properties of all elements that need to be kept during the job

        public GlobalContext.TruckActions WmsSubTruckAction { get; set; }
        public int TruckActionCode { get; set; }
        public string WmsLocation { get; set; }
        public string WmsLocationTurn { get; set; }
        public string WmsRelocation { get; set; }
        public string WmsRelocationTurn { get; set; }
        public string TruckConverterLocation { get; set; }
        public string TruckConverterLocationTurn { get; set; }
        public string TruckConverterRelocation { get; set; }
        public string TruckConverterRelocationTurn { get; set; }
        public string TruckLocation { get; set; }
        public string TruckLocationTurn { get; set; }
        public string TruckRelocation { get; set; }
        public string TruckRelocationTurn { get; set; }
        public int EmptyPalStackingHeightOffset { get; set; }
        #endregion

        /// <summary>
        /// Lifecycle identifier.
        /// </summary>
        public GlobalContext.TruckJobLifecycleEvents LifecycleEvent { get; set; }

        /// <summary>
        /// Constructor. Sets all elements to default value.
        /// </summary>
        public TruckJobData()
            : base()
        {
            this.SendDataToTruckMsgId = 0;
            // The constructor depends on the configured G maximum, so the global context must be
            // ready before a TruckJobData is built.
            this.RegexGroupData = new RegexGroupData();
            this.WmsInput = string.Empty;
            this.TruckActionCode = 0;
            this.SkipAllFurtherTruckRepliesForThisJob = false;
            this.WmsSubTruckAction = GlobalContext.TruckActions.INITIAL_NO_TRUCK_ACTION;
            // Every job starts in INIT with no truck action and empty locations; the comparison
            // helpers below rely on these fields never being null.
            this.LifecycleEvent = GlobalContext.TruckJobLifecycleEvents.INIT;
            this.WmsLocation = string.Empty;
            this.WmsLocationTurn = string.Empty;
            this.WmsRelocation = string.Empty;
            this.WmsRelocationTurn = string.Empty;
            this.TruckConverterLocation = string.Empty;
            this.TruckConverterLocationTurn = string.Empty;
            this.TruckConverterRelocation = string.Empty;
            this.TruckConverterRelocationTurn = string.Empty;
            this.TruckLocation = string.Empty;
            this.TruckLocationTurn = string.Empty;
            this.TruckRelocation = string.Empty;
            this.TruckRelocationTurn = string.Empty;
            this.EmptyPalStackingHeightOffset = 0;
        }

        /// <summary>
        /// Überschreibt die Methode "equals" von System.Object.
        /// Vergleicht die Eingabe der WmsInputs. Nur wenn beide gleich sind, ist der TruckJob
        /// derselbe, den wir vermuten bzw. suchen.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or non-TruckJobData argument never matches.
            if (obj == null)
            {
                return false;
            }

            TruckJobData comparer = obj as TruckJobData;
            if (comparer == null)
            {
                return false;
            }
            // Two jobs with the same WmsInput count as equal even when their job ids or locations
            // differ. GetHashCode is not overridden to match, so hash-based collections will not
            // use this equality.
            return this.WmsInput.Equals(comparer.WmsInput);
        }

        /// <summary>
        /// Compares the jobId of the current TruckJobData object with a given jobId
        /// provided as string.
        /// </summary>
        /// <param name="compareValue">JobId as string to compare to</param>
        /// <returns>true if jobIDs match else false</returns>
        public bool EqualsJobId(string compareValue)
        {
            // When the jobid group was never set JobId is empty, so this matches an empty
            // compareValue. It throws if RegexGroupData has been set to null.
            return this.RegexGroupData.JobId.Equals(compareValue);
        }

        /// <summary>
        /// Überprüft, ob der Wert, der in "WmsSubTruckAction" gespeichert ist,
        /// gleich dem übergebenen Parameter "truckAction" ist.
        /// </summary>
        public bool EqualsWmsSubTruckAction(GlobalContext.TruckActions truckAction)
        {
            return this.WmsSubTruckAction.Equals(truckAction);
        }

        /// <summary>
        /// Überprüft, ob der Wert, der in "WmsRelocation" gespeichert ist,
        /// gleich dem übergebenen Paramter "relocation" ist.
        /// </summary>
        public bool EqualsWmsRelocation(string relocation)
        {
            // An ordinal, case-sensitive comparison; a null argument returns false, but a null
            // WmsRelocation would throw.
            return this.WmsRelocation.Equals(relocation);
        }

        /// <summary>
        /// Gleicht den Location-Wert mit dem Location-Wert des vorhandenen Eingabe-Wertes ab.
        /// </summary>
        /// <param name="location">Location zum abgleichen</param>
        public bool EqualsWmsLocation(string location)
        {
            // A case-sensitive comparison; empty matches empty, so a job whose location was never
            // set matches an empty location.
            return this.WmsLocation.Equals(location);
        }
    }
}
