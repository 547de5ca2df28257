namespace g4gui.Types
{
    /// <summary>
    /// Stores the hardware dependencies required for the application
    /// to run.
    /// </summary>
    public class StartFlags
    {
        /// <summary>
        /// Defaults to true, so it stays on unless a caller clears it.
        /// </summary>
        public bool hasHealth = true; // default to ON
        
    }
}
