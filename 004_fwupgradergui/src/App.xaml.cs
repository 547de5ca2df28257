using System;
using System.Windows;

namespace fw_upgrader_gui
{
    /// <summary>
    /// Starts the wizard. The control panel passes /recovery when it starts a firmware recovery.
    /// </summary>
    public partial class App : Application
    {
        public const string RecoveryFlag = "/recovery";

        /// <summary>
        /// The version of the firmware that the wizard writes, as 103 for 1.03.
        /// </summary>
        public const int FirmwareVersion = 103;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool recovery = Array.IndexOf(e.Args, RecoveryFlag) >= 0;
            new MainWindow(recovery).Show();
        }
    }
}
