/*
 * Keeps one control panel per session with a named mutex. A later start signals a named event and
 * exits. The first start waits on that event from the thread pool and, on each signal, shows and
 * activates its window on the UI thread. It then creates the settings folder, loads the driver
 * config and opens the main window.
 */
using g4gui.Config;
using g4gui.WpfInfrastructure;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace g4gui
{
    /// <summary>
    /// Runs once a session: a second start wakes the running control panel and ends.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Built by plain concatenation, so any separator comes from SettingsPath; other code
        /// appends file names straight onto it.
        /// </summary>
        public static readonly string SettingsFolder = string.Concat(Environment.GetEnvironmentVariable("LocalAppData"), UiConstants.SettingsPath);

        /// <summary>
        /// Kept in a field for the app's lifetime, so the named mutex stays open and later starts
        /// find it.
        /// </summary>
        private Mutex m_instanceMutex;
        private EventWaitHandle m_wakeEvent;

        protected override void OnStartup(StartupEventArgs e)
        {
            bool firstInstance;
            m_instanceMutex = new Mutex(true, UiConstants.ApplicationUniqueMutexName, out firstInstance);
            if (!firstInstance)
            {
                EventWaitHandle wake;
                if (EventWaitHandle.TryOpenExisting(UiConstants.ApplicationUniqueEventName, out wake))
                    wake.Set();
                Shutdown();
                return;
            }

            m_wakeEvent = new EventWaitHandle(false, EventResetMode.AutoReset, UiConstants.ApplicationUniqueEventName);
            // A timeout of -1 with executeOnlyOnce false keeps the wait armed for every signal.
            // The auto-reset event releases it once per Set, and BeginInvoke moves the window work
            // onto the UI thread.
            ThreadPool.RegisterWaitForSingleObject(m_wakeEvent, (state, timedOut) => Dispatcher.BeginInvoke(new Action(ShowMainWindow)), null, -1, false);

            base.OnStartup(e);

            // The driver config, the macro library and the break statistics live here.
            Directory.CreateDirectory(SettingsFolder);
            DriverConfigInterface.LoadConfig();

            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        private void ShowMainWindow()
        {
            MainWindow.Show();
            if (MainWindow.WindowState == WindowState.Minimized)
                MainWindow.WindowState = WindowState.Normal;
            MainWindow.Activate();
        }

        /// <summary>
        /// Starts the firmware upgrade wizard, which ships beside the control panel.
        /// </summary>
        public void ShowFirmwareUpgradeWindow(bool recovery)
        {
            string wizard = Path.Combine(AppContext.BaseDirectory, "fw_upgrader_gui.exe");
            Process.Start(wizard, recovery ? fw_upgrader_gui.App.RecoveryFlag : string.Empty);
        }
    }
}
