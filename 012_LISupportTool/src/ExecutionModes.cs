namespace LISupportTool
{
    /// <summary>
    /// This Enum defines the <b>ExecutionModes</b>
    /// </summary>
    /// <remarks>
    /// The user decides which files should be added in the Zip file using a radiobutton selection mechanism, which directs pressing the RunButton to the right supporting data collection
    /// </remarks>
    public enum ExecutionModes
    {
        /// <summary>
        /// Values start at 0 and follow declaration order, so reordering members changes their
        /// numeric values.
        /// </summary>
        All             = 0,    // Execution mode - All, all files in the LISupportTool directory shall be collected and zipped
        ConfigurationOnly,      // Execution mode - Configuration, only files that include configuration data shall be collected and zipped
        LogsOnly,               // Execution mode - Logs, only files that include logs shall be collected and zipped
    }
}
