/*
 * Turns device connection and battery state, plus application and firmware update state, into
 * bindable glyphs, colours, visibilities and commands for the status bar. It listens to
 * PropertyChanged from the update model, the device and the device's status. Most of its display
 * properties are plain auto-properties with no notification of their own, so handlers assign them
 * and then raise a change with a null name, which tells WPF bindings to refresh every property.
 * The update commands open either an updater window or the application's firmware upgrade window,
 * with the recovery command passing true where the update command passes false.
 */
using CLI;
using g4gui.Models;
using g4gui.Resources;
using g4gui.Types.DeviceStatus;
using g4gui.Views;
using Prism.Mvvm;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Drawing;
using System.Diagnostics;

namespace g4gui.ViewModels
{
    /// <summary>
    /// Populates the status bar at the bottom of the window with relevant information
    /// about the application, including Model, Profile, Gesture info, Battery and
    /// state, setting colours and alerts according to connection and battery levels
    /// </summary>
    public class StatusBarViewModel : BindableBase
    {
        /// <summary>
        /// Indexed directly by the numeric ConnectionState, so it needs an entry for each state
        /// value from 0 to 2; index 0 is a blank glyph.
        /// </summary>
        static public char[] ConnectionStateGlyphLookup = new char[] {
            ' ',
            (char)0xF287,
            (char)0xF293,
        };

        /// <summary>
        /// Five battery glyphs from lowest band to highest, sharing their index with
        /// BatteryColourLookup; DeviceStatus_PropertyChanged picks the index from the battery
        /// level.
        /// </summary>
        static public char[] BatteryGlyphLookup = new char[] {
            (char)0xF244,
            (char)0xF243,
            (char)0xF242,
            (char)0xF241,
            (char)0xF240
        };

        /// <summary>
        /// Resource keys looked up in Application.Current.Resources, using the same index as
        /// BatteryGlyphLookup.
        /// </summary>
        static public string[] BatteryColourLookup =
        {
            "Battery0Brush",
            "Battery25Brush",
            "Battery50Brush",
            "Battery75Brush",
            "Battery100Brush"
        };

        private GestureEngine BackEndDriver;
        private Visibility _FirmwareRecoveryVisibility;
        private VariantImagesViewModel _variantImagesViewModel;

        /// <summary>
        /// Data Binding property for associated BindableBase DeviceModel and
        /// standard DeviceLocation and device information fields
        /// </summary>
        public Device DeviceModel { get; }
        public int ConnectionState { get { return ( int )DeviceModel.deviceStatus.ConnectionState; } }
        public int BatteryLevel { get { return DeviceModel.deviceStatus.BatteryLevel; } }
        public object IconStyle { get; set; }
        public object IconColour { get; set; }
        public object ConnectionStateGlyph { get; set; }
        public object BatteryIcon { get; set; }
        public object BatteryIconColour { get; set; }
        public object BatteryIconVisibility { get; set; }
        public ProfileSetting ProfileIndex { get; set; }
        public ConfigElement GesturesState { get; set; }
        public string DisplayVersion { get; set; }

        public bool IsControlPanelUpdateAvailable
        {
            get { return updateModel.IsUpdateAvailable; }
        }

        /// <summary>
        /// An available control panel update takes precedence: a firmware update is reported only
        /// when no application update is pending.
        /// </summary>
        public bool IsFirmwareUpdateAvailable
        {
            get
            {
                if (this.IsControlPanelUpdateAvailable == true)
                    return false;
                else
                    return updateModel.IsFwUpgradeAvailable;
            }
        }

        public bool IsFirmwareRecoveryAvailable
        {
            get
            {
                // Recovery is offered for every product id except the PROPOINT's.
                if (DeviceModel.devInfo.prod_id == (int)DevInfo.eVariant.PROPOINT)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// The setter also raises IsDisplayVersionAvailable, which is derived from this value and
        /// has no notification of its own.
        /// </summary>
        public Visibility FirmwareRecoveryVisibility
        {
            get { return _FirmwareRecoveryVisibility; }

            set
            {
                _FirmwareRecoveryVisibility = value;
                RaisePropertyChanged("FirmwareRecoveryVisibility");
                RaisePropertyChanged("IsDisplayVersionAvailable");
            }
        }

        public bool IsDisplayVersionAvailable
        {
            get
            {
                // True for both Collapsed and Hidden, so the version shows wherever the recovery
                // control is not visible.
                return this.FirmwareRecoveryVisibility != Visibility.Visible;
            }
        }

        public RelayCommand UpdateFirmwareCommand { get; set; }
        public RelayCommand RecoverFirmwareCommand { get; set; }
        public RelayCommand UpdateApplicationCommand { get; set; }

        public VariantImagesViewModel VariantImagesViewModel
        {
            get { return _variantImagesViewModel; }
            set { _variantImagesViewModel = value; }
        }

        //Class object representing values of the update state
        public UpdateModel updateModel { get; set; }

        /// <summary>
        /// Constructor.  Hooks the status bar up to the device and update models
        /// </summary>
        /// <param name="backendDriver">Gesture engine backend</param>
        /// <param name="deviceModel">Device whose status is shown</param>
        /// <param name="updateModel">Update state of application and firmware</param>
        public StatusBarViewModel(GestureEngine backendDriver, Device deviceModel, UpdateModel updateModel)
        {
            // Recovery starts collapsed, so IsDisplayVersionAvailable starts true.
            this.FirmwareRecoveryVisibility = Visibility.Collapsed;
            this._variantImagesViewModel = new VariantImagesViewModel(deviceModel);

            this.BackEndDriver = backendDriver;
            this.DeviceModel = deviceModel;
            this.updateModel = updateModel;

            // Three change sources are watched: the update state, the device status (connection
            // and battery) and the device itself.
            this.updateModel.PropertyChanged += UpdateModel_PropertyChanged;

            DeviceModel.deviceStatus.PropertyChanged += DeviceStatus_PropertyChanged;
            DeviceModel.PropertyChanged += DeviceModel_PropertyChanged;
            ProfileIndex = new ProfileSetting(0, 1);

            // Stays hidden until the first BatteryLevel notification brings a non-negative level.
            BatteryIconVisibility = Visibility.Collapsed;

            // DisplayVersion is the file version of the running assembly, read once here.
            this.DisplayVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            
            // Only the firmware update command has a CanExecute check; the recovery and
            // application update commands are always enabled.
            UpdateFirmwareCommand = new RelayCommand(UpgradeButtonClicked, CanUpgrade);
            RecoverFirmwareCommand = new RelayCommand(ForceRecoveryClicked);
            UpdateApplicationCommand = new RelayCommand(UpgradeApplicationClicked);
            
        }

        private void UpgradeApplicationClicked(object param)
        {
            // Each window checks afresh, with its own download.
            UpdatesWindow updateWindow = new UpdatesWindow(new UpdaterViewModel(this.updateModel.ShutdownCmd));
            updateWindow.Show();
        }

        private void UpgradeButtonClicked(object param)
        {
            (Application.Current as App).ShowFirmwareUpgradeWindow(false);
        }

        private void ForceRecoveryClicked(object param)
        {
            (Application.Current as App).ShowFirmwareUpgradeWindow(true);
        }

        /// <summary>
        /// Blocks a firmware update while the device is in the CONNECTING state; every other state
        /// allows it.
        /// </summary>
        public bool CanUpgrade(object obj)
        {
            return ConnectionState != (int)ConnectionStates.CONNECTING;
        }

        private void UpdateModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null property name refreshes every binding, since IsControlPanelUpdateAvailable
            // and IsFirmwareUpdateAvailable both read the update model.
            RaisePropertyChanged(null);
        }

        //Called when the event for a property change in the Device Status class is
        //fired.  Raises the event.
        private void DeviceStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectionState")
            {
                ConnectionStateGlyph = $"{ConnectionStateGlyphLookup[ConnectionState]}";

                if ((ConnectionStates)ConnectionState == ConnectionStates.DEVICE_OPENED)
                {
                    IconColour = Application.Current.Resources["BtBlue"];
                    IconStyle = Application.Current.Resources["UiIconBrand"];
                }
                else if ((ConnectionStates)ConnectionState == ConnectionStates.CONNECTING)
                {
                    // This branch assigns a System.Drawing.Color rather than a resource from the
                    // application dictionary.
                    IconColour = Color.Black;
                    IconStyle = Application.Current.Resources["UiIconBrand"];
                }
                else
                {
                    // Any state other than opened or connecting also hides the battery icon.
                    BatteryIconVisibility = Visibility.Collapsed;

                    IconColour = Application.Current.Resources["DcRed"];
                    IconStyle = Application.Current.Resources["UiIconSolid"];
                }
                // The properties just set have no notification of their own, so a null name
                // refreshes all bindings.
                RaisePropertyChanged(null);
            }

            if (e.PropertyName == "BatteryLevel")
            {
                // Each threshold passed adds one, giving -1 for a negative level, 0 for 0 to 30, 1
                // for 31 to 40, 2 for 41 to 74, 3 for 75 to 90 and 4 above 90. For example, a
                // level of 80 passes four checks and selects index 3 and Battery75Brush.
                int batteryIndex = -1;
                
                if (BatteryLevel >= 0) { batteryIndex++; }
                if (BatteryLevel > 30) { batteryIndex++; }
                if (BatteryLevel > 40) { batteryIndex++; }
                if (BatteryLevel > 74) { batteryIndex++; }
                if (BatteryLevel > 90) { batteryIndex++; }

                if (batteryIndex >= 0)
                {
                    BatteryIcon = $"{BatteryGlyphLookup[batteryIndex]}";
                    BatteryIconColour = Application.Current.Resources[BatteryColourLookup[batteryIndex]];

                    BatteryIconVisibility = Visibility.Visible;
                    RaisePropertyChanged(null);
                }
                else
                {
                    BatteryIconVisibility = Visibility.Collapsed;
                    // A negative level shows no icon and stores a '-' character and the Black
                    // resource.
                    BatteryIcon = '-';
                    BatteryIconColour = Application.Current.Resources["Black"];
                    RaisePropertyChanged(null);
                }
            }
            // Every device status change is also forwarded under its own name, so bindings to
            // ConnectionState and BatteryLevel here, which read through to the device status,
            // refresh with it.
            RaisePropertyChanged(e.PropertyName);
        }

        private void DeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any device change refreshes all bindings, since several properties read through
            // DeviceModel.
            RaisePropertyChanged(null);
        }
    }
}
