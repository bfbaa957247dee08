namespace LIAutostartCleaner{
    /// <summary>
    /// Global context of the application.
    /// </summary>
    public sealed class GlobalContext 
    {
        /// <summary>
        /// Holds no state; constructing it has no effect.
        /// </summary>
        public GlobalContext() {

        }
    }
}
