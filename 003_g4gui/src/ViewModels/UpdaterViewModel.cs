/*
 * Drives an updater window through a chain of asynchronous callbacks. WindowLoaded starts
 * downloading an update metadata file; when that completes, a newer version starts the driver
 * download with progress reporting, and otherwise the window reports that the version is up to
 * date. Once the driver file arrives, the ready flag enables UpgradeCmd, which runs the upgrade
 * through the AutoUpdater and, if that succeeds, executes the shutdown command passed to the
 * constructor. StatusText, Progress and IsIndeterminate carry each stage to the view, and
 * Cancel_Command aborts a running download.
 */
using log4net;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Security.Policy;
using System.Windows;
using System.Windows.Input;

namespace g4gui.ViewModels
{
    public class UpdaterViewModel : BindableBase
    {
        private ICommand _upgradeCmd = null;
        public ICommand UpgradeCmd
        {
            get
            {
                if (_upgradeCmd == null)
                {
                    // Created on first read; its can-execute reads the ready flag, which only
                    // becomes true after the driver download completes without error.
                    _upgradeCmd = new RelayCommand(
                        param => DoUpgrade(),
                        param => _isUpdateReady);
                }
                return _upgradeCmd;
            }
        }

        private bool _isUpdateReady;
        private bool IsUpdateReady
        {
            get
            {
                return _isUpdateReady;
            }
            set
            {
                SetProperty(ref _isUpdateReady, value);
            }
        }

        private AutoUpdater autoUpdater = null;
        private object _StatusText = null;
        public object StatusText
        {
            get { return _StatusText; }
            set { SetProperty(ref _StatusText, value); }
        }

        private double _Progress;
        public double Progress
        {
            get { return _Progress; }
            set { SetProperty(ref _Progress, value); }
        }

        private bool _isIndeterminate;
        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set { SetProperty(ref _isIndeterminate, value); }
        }

        private DelegateCommand ShutdownCmd;

        public UpdaterViewModel(DelegateCommand shutdownCmd)
        {
            ShutdownCmd = shutdownCmd;
            StatusText = g4gui.Resources.DisplayStrings.CheckingForUpdatesLabel;
            Progress = 0;
            IsIndeterminate = true;
            autoUpdater = new AutoUpdater();
            IsUpdateReady = false;
        }

        public void WindowLoaded()
        {
            // The handler is attached before the download starts so its completion cannot be
            // missed.
            autoUpdater.OnMetaFileDownloaded += OnMetaFileDownloaded;
            autoUpdater.DownloadUpdateMetaFile();
            IsIndeterminate = true;
        }

        private void OnMetaFileDownloaded(object o, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                string err = g4gui.Resources.DisplayStrings.ErrorOccuredLabel;
                // The label's <err> placeholder becomes a line break followed by the exception
                // message.
                err = err.Replace("<err>", "\n" + e.Error.Message);
                StatusText = err;
            }
            else
            {
                // RemoveExistingMsiFiles runs whenever the metadata download succeeds, before the
                // metadata is parsed.
                autoUpdater.RemoveExistingMsiFiles();
                string status;
                if (autoUpdater.ParseUpdateMetaFile() == true)
                {
                    StatusText = g4gui.Resources.DisplayStrings.DownloadingUpdateLabel;
                    // The label is read back as a string so its <version> placeholder can take
                    // LatestVersion.
                    status = StatusText as string;
                    StatusText = status.Replace("<version>", autoUpdater.LatestVersion.ToString());
                    // Both handlers are attached before DownloadDriverFile so no progress or
                    // completion event is lost.
                    autoUpdater.OnDownloadedProgressChanged += AutoUpdater_OnDownloadedProgressChanged;
                    autoUpdater.OnDriverFileDownloaded += AutoUpdater_OnDriverFileDownloaded;
                    autoUpdater.DownloadDriverFile();
                }
                else
                {
                    StatusText = g4gui.Resources.DisplayStrings.YourVersionIsUptoDateLabel;
                    IsIndeterminate = false;
                    Progress = 100;
                }
            }
        }

        private void AutoUpdater_OnDriverFileDownloaded(object o, AsyncCompletedEventArgs e)
        {
            // A failed or cancelled download shows its error and leaves the upgrade disabled.
            if (e.Error != null)
            {
                StatusText = g4gui.Resources.DisplayStrings.ErrorOccuredLabel.Replace("<err>", "\n" + e.Error.Message);
                return;
            }
            IsUpdateReady = true;
            StatusText = g4gui.Resources.DisplayStrings.DownloadCompleteLabel;
            string status = StatusText as string;
            StatusText = status.Replace("<version>", autoUpdater.LatestVersion.ToString());
            // Asks WPF to re-check command states, so UpgradeCmd's can-execute is evaluated again
            // with the ready flag now set.
            CommandManager.InvalidateRequerySuggested();
        }

        private void AutoUpdater_OnDownloadedProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Below 10 percent the bar stays indeterminate; for example 7 shows an animated bar,
            // while 10 shows a bar filled to 10.
            if (e.ProgressPercentage < 10)
            {
                IsIndeterminate = true;
            }
            else
            {
                IsIndeterminate = false;
            }
            Progress = e.ProgressPercentage;
        }

        private void DoUpgrade()
        {
            // The shutdown command runs only when InvokeUpgrade returns true; otherwise the window
            // stays open with the ready flag still set.
            if (autoUpdater.InvokeUpgrade() == true)
            {
                ShutdownCmd.Execute();
            }
        }
        public void Cancel_Command()
        {
            autoUpdater.AbortDownload();
        }
    }
}
