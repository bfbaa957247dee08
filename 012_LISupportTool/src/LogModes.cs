namespace LISupportTool
{
    /// <summary>
    /// This Enum defines the <b>LogModes</b>
    /// </summary>
    /// <remarks>
    /// The user chooses the dates of log files using a radiobutton selection mechanism which directs pressing the RunButton to the right supporting data collection. The Enum defines all possible radiobutton conditions and is also used in Compression related classes.
    /// </remarks>
    public enum LogModes
    {
        /// <summary>
        /// Values start at 0 and follow declaration order; LogsNothing has no radio button of its
        /// own and matches the state Configuration mode leaves behind.
        /// </summary>
        LogsAll = 0,    // Log mode: All, all logs of the LogisticsInterface log folders shall be collected
        LogsToday,      // Log mode: Today, only todays log of the LogisticsInterface shall be collected
        LogsYesterday,  // Log mode: Yesterday, only yesterdays log of the LogisticsInterface shall be collected
        LogsNothing     // Log mode: Nothing, no log files shall be collected
    }
}
