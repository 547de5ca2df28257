using Prism.Commands;
using Prism.Mvvm;

namespace g4gui.Models
{
    /// <summary>
    /// Whether a newer control panel or newer firmware is available.
    /// </summary>
    public class UpdateModel : BindableBase
    {
        private readonly Device m_device;

        /// <summary>
        /// Ends the control panel, for the installer that an updates window starts.
        /// </summary>
        public DelegateCommand ShutdownCmd { get; }

        private bool _IsUpdateAvailable;
        /// <summary>
        /// From the update metadata, checked once at start.
        /// </summary>
        public bool IsUpdateAvailable
        {
            get { return _IsUpdateAvailable; }
            private set { SetProperty(ref _IsUpdateAvailable, value); }
        }

        /// <summary>
        /// The device's firmware is older than the firmware that the upgrade wizard writes.
        /// </summary>
        public bool IsFwUpgradeAvailable
        {
            get
            {
                int firmware = m_device.deviceStatus.FirmwareVersion;
                return firmware > 0 && firmware < fw_upgrader_gui.App.FirmwareVersion;
            }
        }

        public UpdateModel(DelegateCommand shutdownCmd, Device device)
        {
            m_device = device;
            m_device.deviceStatus.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(DeviceStatusModel.FirmwareVersion))
                    RaisePropertyChanged(nameof(IsFwUpgradeAvailable));
            };
            ShutdownCmd = shutdownCmd;

            AutoUpdater checker = new AutoUpdater();
            checker.OnMetaFileDownloaded += (sender, e) =>
                IsUpdateAvailable = e.Error == null && !e.Cancelled && checker.ParseUpdateMetaFile();
            checker.DownloadUpdateMetaFile();
        }
    }
}
