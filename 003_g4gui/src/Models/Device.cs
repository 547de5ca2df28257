using CLI;
using g4gui.Types.DeviceStatus;
using Prism.Mvvm;

namespace g4gui.Models
{
    /// <summary>
    /// The connected device as the driver reports it.
    /// </summary>
    public class Device : BindableBase
    {
        private DevInfo _devInfo = new DevInfo(0);

        /// <summary>
        /// Replaced, and so raised, when the device's variant changes.
        /// </summary>
        public DevInfo devInfo
        {
            get { return _devInfo; }
            set { SetProperty(ref _devInfo, value); }
        }

        public DeviceStatusModel deviceStatus { get; } = new DeviceStatusModel();

        /// <summary>
        /// Takes what the driver reports now.
        /// </summary>
        public void Update(GestureEngine engine)
        {
            if (devInfo.prod_id != engine.ProductId)
                devInfo = new DevInfo(engine.ProductId);

            deviceStatus.ConnectionState = (ConnectionStates)engine.ConnectionState;
            deviceStatus.BatteryLevel = engine.BatteryLevel;
            deviceStatus.FirmwareVersion = engine.FirmwareVersion;
        }
    }

    public class DeviceStatusModel : BindableBase
    {
        private ConnectionStates _ConnectionState;
        public ConnectionStates ConnectionState
        {
            get { return _ConnectionState; }
            set { SetProperty(ref _ConnectionState, value); }
        }

        private int _BatteryLevel = -1;
        /// <summary>
        /// In percent; -1 while unknown.
        /// </summary>
        public int BatteryLevel
        {
            get { return _BatteryLevel; }
            set { SetProperty(ref _BatteryLevel, value); }
        }

        private int _FirmwareVersion;
        /// <summary>
        /// As 103 for 1.03.
        /// </summary>
        public int FirmwareVersion
        {
            get { return _FirmwareVersion; }
            set { SetProperty(ref _FirmwareVersion, value); }
        }
    }
}
