namespace g4gui.WpfInfrastructure
{
    public static class UiConstants
    {
        public const string ApplicationUniqueMutexName = "01CAA00E-0FBD-4375-B866-7352E72BFFC5";
        public const string ApplicationUniqueEventName = "BA36C321-B0E2-4B24-89ED-EAAD0ED0DDA5";
        /// <summary>
        /// The folder under LocalAppData; App.SettingsFolder is its full path.
        /// </summary>
        public const string SettingsPath = @"\Telbedex\ProPointDriver\";
    }
}
