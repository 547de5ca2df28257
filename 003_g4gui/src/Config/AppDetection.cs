namespace g4gui.Config
{
    /// <summary>
    /// The applications whose detection the driver acts on, by process name.
    /// </summary>
    public class AppDetection
    {
        public const int kCurrentVersion = 1;

        public int Version { get; set; }
        public string[] Applications { get; set; }

        /// <summary>
        /// Brings a section read from an older or partial file up to date: a missing list starts
        /// empty, and the section takes the current version.
        /// </summary>
        public void UpgradeApplicationConfig()
        {
            if (Applications == null)
                Applications = new string[0];

            Version = kCurrentVersion;
        }
    }
}
