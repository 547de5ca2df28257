/*
 * Keeps the tab visibility list and the presenter tab's state in step with the device, the
 * settings store and the device configuration. TabVisibilityViewModel holds one Visibility per
 * main tab and collapses the tilt, presenter, wheel and health tabs when the device lacks them.
 * PresenterViewModel owns the spotlight, laser, highlighter and magnifier models and forwards each
 * of their changes to the presenter interface. It also keeps six gesture button view models:
 * PopulateGestures loads their actions from a CLI.Configuration, and later changes are written
 * back to that same configuration. Settings are saved to and reset from Presenter.Default, and the
 * highlighted button decides which button overlays show.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using g4gui.Models;
using g4gui.Properties;
using g4gui.Interfaces;
using CLI;
using CLI.Desktop;
using g4gui.Types;
using g4gui.Resources;
using g4gui.WpfInfrastructure.Converters;
using System.ComponentModel;
using g4Config;
using g4gui.UserControls;
using System.Windows.Controls;
using Prism.Mvvm;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using Visibility = System.Windows.Visibility;
using g4gui.WpfInfrastructure;


namespace g4gui.ViewModels
{
    /// <summary>
    /// Holds one Visibility per main tab, indexed by eTabIndex, for the view to bind to.
    /// </summary>
    public class TabVisibilityViewModel : BindableBase
    {
        /// <summary>
        /// The members are indexes into TabVisibilities, so their order must match the tab order.
        /// eNum is the count (9) and not a tab.
        /// </summary>
        public enum eTabIndex : int
        {
            eHomeTab = 0,
            eMouseSettingsTab,
            eTiltSettingsTab,
            ePresenterTab,
            eVirtualMeetingTab,
            eHealthTab,
            eWheelTab,
            eHelpTab,
            eAboutTab,
            eNum
        };

        ObservableCollection<Visibility> _TabVisibilities;
        public ObservableCollection<Visibility> TabVisibilities
        {
            get { return _TabVisibilities; }
            set
            {
                SetProperty(ref _TabVisibilities, value);
            }
        }

        /// <summary>
        /// Fills exactly eNum (9) entries, so every eTabIndex value below eNum is a valid index
        /// from the start.
        /// </summary>
        public TabVisibilityViewModel()
        {
            TabVisibilities = new ObservableCollection<Visibility>();
            // initialising all to visible, although these are likely redundant as visibilities should
            // be set correctly once connected to device.
            for (int i = 0; i < (int)eTabIndex.eNum; i++ )
                TabVisibilities.Add(Visibility.Visible);
        }

        /// <summary>
        /// Only these four tabs depend on the device; all the others keep the Visible set in the
        /// constructor. Replacing an entry in the ObservableCollection raises a Replace change, so
        /// bound tabs update without resetting the whole collection.
        /// </summary>
        public void UpdateTabVisibilities(Device deviceModel)
        {
            TabVisibilities[(int)eTabIndex.eTiltSettingsTab] = (deviceModel.devInfo.HasTiltGestures) ? Visibility.Visible : Visibility.Collapsed;
            TabVisibilities[(int)eTabIndex.ePresenterTab] = (deviceModel.devInfo.HasPresenter) ? Visibility.Visible : Visibility.Collapsed;
            TabVisibilities[(int)eTabIndex.eWheelTab] = (deviceModel.devInfo.HasWheel) ? Visibility.Visible : Visibility.Collapsed;
            TabVisibilities[(int)eTabIndex.eHealthTab] = (deviceModel.devInfo.HasHealth) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// ViewModel for presenter / desktop tab
    /// </summary>
    public class PresenterViewModel : BindableBase
    {
        /// <summary>
        /// Values are stored as ints in SelectedTab; eNum is the count and not a tab.
        /// </summary>
        public enum eTabIndex: int
        {
            eTracking = 0,
            eDesktopPresenter,
            eSpotlight,
            eLaser,
            eHighlighter,
            eNum
        };

        /// <summary>
        /// Indexes into PresenterGestureActions and the HighlightId of each button. The two-digit
        /// names are button pairs, such as MB21 for buttons 2 and 1. PRESENTER_GESTURE_NUM (6) is
        /// the count, and it is also used as the "no single highlight" value, which makes every
        /// button overlay visible.
        /// </summary>
        public enum eButtonHighlight : int
        {
            MB1 = 0,
            MB2,
            MB3,
            MB21,
            MB23,
            MB32,
            PRESENTER_GESTURE_NUM
        }


        public delegate void MouseEnterDelegate(object sender, MouseEventArgs e, HelpItems.eHelpItems eHelp);

        public event Models.PresenterGesture.PresenterGestureChangedEventHandler PresenterGestureChanged;

        private int _SelectedTab;
        /// <summary>
        /// Holds a PresenterViewModel.eTabIndex value as an int. DeviceModel_PropertyChanged may
        /// move it off eTracking.
        /// </summary>
        public int SelectedTab
        {
            get
            {
                return _SelectedTab;
            }

            set
            {
                SetProperty(ref _SelectedTab, value);
            }
        }

        private PresenterButtonViewModel presenterButtons;

        public PresenterButtonViewModel PresenterButtons
        {
            get { return presenterButtons; }
            set
            {
                SetProperty(ref presenterButtons, value);
            }
        }

        /// <summary>
        /// Six entries, one per eButtonHighlight value below PRESENTER_GESTURE_NUM, built in the
        /// constructor. The list must exist before UpdateText or PopulateGestures runs.
        /// </summary>
        public List<PresenterButtonViewModel> PresenterGestureActions { get; set; }

        private FeatureUnavailableViewModel _FeatureUnavailableViewModel;
        public FeatureUnavailableViewModel FeatureUnavailableViewModel
        {
            get { return _FeatureUnavailableViewModel; }
            set { SetProperty(ref _FeatureUnavailableViewModel, value); }
        }


        public bool HasPresenter { get; set; }
        public Interfaces.PresenterInterface presenterInterface {get; set;}
   
        // Referenced Models
        public VariantImagesViewModel VariantImagesViewModel { get; set; }
        public MainWindowViewModel MainWindow_ViewModel { get; set; }

        // Models owner by presenter tab
        public Device DeviceModel {get; set;}
        public SpotlightModel spotlightModel { get; set; }
        public HighlighterModel highlighterModel { get; set; }
        public LaserModel laserModel { get; set; }
        public MagnifierModel magnifierModel { get; set; }

        public RelayCommand RestoreDefaultCommand { get; set; }

        // UI Properties
        public Object _HighlightedButton;
        /// <summary>
        /// The value must be a boxed eButtonHighlight, because UpdateVisibility unboxes it with a
        /// cast; a value of any other type throws InvalidCastException there.
        /// </summary>
        public object HighlightedButton
        {
            // When the highlighted button changes, update the visibility
            get { return this._HighlightedButton; }
            set
            {
                this.SetProperty(ref _HighlightedButton, value);
                UpdateVisibility();
            }
        }

        public Object _MB1ButtonVisibility;
        public Object MB1ButtonVisibility
        {
            get { return this._MB1ButtonVisibility; }
            set { this.SetProperty(ref _MB1ButtonVisibility, value); }
        }

        public Object _MB2ButtonVisibility;
        public Object MB2ButtonVisibility
        {
            get { return this._MB2ButtonVisibility; }
            set { this.SetProperty(ref _MB2ButtonVisibility, value); }
        }


        /// <summary>
        /// Any value other than Hidden is kept only when DeviceModel is set and the device has
        /// three buttons. Otherwise Hidden is stored, so MB3's overlay never shows on two-button
        /// devices, even in the default case of UpdateVisibility.
        /// </summary>
        public Object _MB3ButtonVisibility;
        public Object MB3ButtonVisibility
        {
            get { return this._MB3ButtonVisibility; }
            set
            {
                if (DeviceModel != null && DeviceModel.devInfo.Is3Button)
                    this.SetProperty(ref _MB3ButtonVisibility, value);
                else
                    this.SetProperty(ref _MB3ButtonVisibility, Visibility.Hidden);
            }
        }

        /// <summary>
        /// Assigned in PopulateGestures and used by WriteConfig, so PopulateGestures must run
        /// before any gesture change is written.
        /// </summary>
        CLI.Configuration Cfg;

        public void PresenterButton_MouseEnter(object sender, MouseEventArgs e, HelpItems.eHelpItems eHelp)
        {
        }


        /// <summary>
        /// Joins the first space-separated word of first with the whole of last, e.g. "Left Button"
        /// and "Right Button" give "Left &amp; Right Button". Any exception, such as first being
        /// null, yields an empty string instead.
        /// </summary>
        private string Add2ButtonStrings(string first, string last)
        {
            try
            {
                string[] words1 = first.Split(' ');
                string[] words2 = last.Split(' ');

                return words1[0] + " & " + last;
            }
            catch (Exception)
            {
                return "";
            }
        }


        /// <summary>
        /// Sets the single-button labels straight from the variant names. Each pair label starts
        /// with the first word of the button named first in the pair, so MB21 reads as button 2
        /// then button 1.
        /// </summary>
        private void UpdateText()
        {
            PresenterGestureActions[(int)eButtonHighlight.MB1].ButtonName = (string)VariantImagesViewModel.Mb1Name;
            PresenterGestureActions[(int)eButtonHighlight.MB2].ButtonName = (string)VariantImagesViewModel.Mb2Name;
            PresenterGestureActions[(int)eButtonHighlight.MB3].ButtonName = (string)VariantImagesViewModel.Mb3Name;

            PresenterGestureActions[(int)eButtonHighlight.MB21].ButtonName = Add2ButtonStrings((string)VariantImagesViewModel.Mb2Name, (string)VariantImagesViewModel.Mb1Name);
            PresenterGestureActions[(int)eButtonHighlight.MB23].ButtonName = Add2ButtonStrings((string)VariantImagesViewModel.Mb2Name, (string)VariantImagesViewModel.Mb3Name);
            PresenterGestureActions[(int)eButtonHighlight.MB32].ButtonName = Add2ButtonStrings((string)VariantImagesViewModel.Mb3Name, (string)VariantImagesViewModel.Mb2Name);
        }

        /// <summary>
        /// Hides all three overlays first, so each case only has to turn on the buttons it needs.
        /// PRESENTER_GESTURE_NUM and any other value outside the named cases fall to the default
        /// and show all three.
        /// </summary>
        private void UpdateVisibility()
        {
            MB1ButtonVisibility = Visibility.Hidden;
            MB2ButtonVisibility = Visibility.Hidden;
            MB3ButtonVisibility = Visibility.Hidden;

            switch ((eButtonHighlight)HighlightedButton)
            {
                case eButtonHighlight.MB1:
                    MB1ButtonVisibility = Visibility.Visible;
                    break;
                case eButtonHighlight.MB2:
                    MB2ButtonVisibility = Visibility.Visible;
                    break;
                case eButtonHighlight.MB3:
                    MB3ButtonVisibility = Visibility.Visible;
                    break;
                case eButtonHighlight.MB21:
                    MB1ButtonVisibility = Visibility.Visible;
                    MB2ButtonVisibility = Visibility.Visible;
                    break;
                case eButtonHighlight.MB23:
                case eButtonHighlight.MB32:
                    MB2ButtonVisibility = Visibility.Visible;
                    MB3ButtonVisibility = Visibility.Visible;
                    break;
                default:
                    MB1ButtonVisibility = Visibility.Visible;
                    MB2ButtonVisibility = Visibility.Visible;
                    MB3ButtonVisibility = Visibility.Visible;
                    break;
            }

        }

        /// <summary>
        /// The order here matters: presenterInterface must be set before
        /// SpotlightModel_PropertyChanged is called, and the gesture list must exist before
        /// UpdateText runs.
        /// </summary>
        public PresenterViewModel(Device deviceModel, VariantImagesViewModel variantImagesViewModel,
                                  PresenterInterface presenterInterface, MainWindowViewModel mainWindowViewModel)
        {
            SelectedTab = (int)PresenterViewModel.eTabIndex.eTracking;
            this.presenterInterface = presenterInterface;

            // create spotlight, laser, highlight and magrinfier models
            spotlightModel = new SpotlightModel();
            laserModel = new LaserModel();
            highlighterModel = new HighlighterModel();
            magnifierModel = new MagnifierModel();

            // Passing nulls leaves the text empty until DeviceModel_PropertyChanged fills it in.
            FeatureUnavailableViewModel = new FeatureUnavailableViewModel(null, null);

            MainWindow_ViewModel = mainWindowViewModel;

            // obtain reference to VariantImagesViewModel so we can update button text
            VariantImagesViewModel = variantImagesViewModel;
            VariantImagesViewModel.PropertyChanged += new PropertyChangedEventHandler(VariantImagesViewModel_PropertyChanged);            

            // listen for changes in the Spotlight Model
            spotlightModel.PropertyChanged += new PropertyChangedEventHandler(SpotlightModel_PropertyChanged);
            laserModel.PropertyChanged += new PropertyChangedEventHandler(LaserModel_PropertyChanged);
            highlighterModel.PropertyChanged += new PropertyChangedEventHandler(HighlighterModel_PropertyChanged);
            magnifierModel.PropertyChanged += new PropertyChangedEventHandler(MagnifierModel_PropertyChanged);

            // Pushes the spotlight model's starting radius and opacity to the presenter interface
            // at once. The other models send their values only when they change.
            SpotlightModel_PropertyChanged(null, null);

            // Setting this runs UpdateVisibility before DeviceModel is assigned, so MB3 is forced
            // to Hidden at this point. The UpdateVisibility call below repeats the work once the
            // device is known.
            HighlightedButton = eButtonHighlight.PRESENTER_GESTURE_NUM;

            DeviceModel = deviceModel;
            DeviceModel.PropertyChanged += new PropertyChangedEventHandler(DeviceModel_PropertyChanged);

            PresenterGestureActions = new List<PresenterButtonViewModel>();
            for (int i = 0; i < (int)eButtonHighlight.PRESENTER_GESTURE_NUM; i++)
            {
                // Each button reports action changes through
                // PresenterButton_PresenterGestureChanged. HighlightId is its eButtonHighlight
                // index.
                PresenterButtonViewModel buttonModel = new PresenterButtonViewModel();
                buttonModel.PresenterGestureChanged += new PresenterGesture.PresenterGestureChangedEventHandler(PresenterButton_PresenterGestureChanged);
                buttonModel.HighlightId = i;
                PresenterGestureActions.Add(buttonModel);
            }

            // call here so handles notify on any property changed
            UpdateText();
            UpdateVisibility();

            RestoreDefaultCommand = new RelayCommand(RestoreDefaults);
        }

        #region Load & Save

        /// <summary>
        /// Reset restores the stored settings to their defaults. The models are then reloaded from
        /// them and saved back, so the view and the store agree before the gesture config and the
        /// desktop presenter are reset.
        /// </summary>
        private void RestoreDefaults(object obj)
        {
            // reset saved settings to defaults
            Presenter.Default.Reset();

            // update views
            RestorePresenter_Settings();
            SavePresenter_Settings();

            // update saved settings
            RestorePresenter_ConfigSettings();
            MainWindow_ViewModel.desktopPresenterViewModel.RestoreDefaults();
        }

        /// <summary>
        /// e.m_OutputAction.Id is the config gesture index that PopulateGestures gave that action.
        /// The config is written only when something is subscribed to PresenterGestureChanged.
        /// </summary>
        private void PresenterButton_PresenterGestureChanged(object sender, PresenterGesture.PresenterGestureChangedEventArgs e)
        {
            if (PresenterGestureChanged != null)
            {
                WriteConfig((int)e.m_OutputAction.Id, e.m_OutputAction);

                // In the View Model, just want to fire on action changed
                PresenterGestureChanged(sender, e);
            }
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Copies the configured action, custom key and modifier into each button's ActionsArray
        /// and stores the config gesture index in Id so later edits write back to the same slot.
        /// The buttons' hold pickers are then rebuilt from those actions.
        /// </summary>
        public void PopulateGestures(CLI.Configuration cfg)
        {

            Cfg = cfg;

            // Grab the regular tap settings
            for (int presActionIdx = 0; presActionIdx < 4; presActionIdx++)
            {
                // Config gestures 0 to 11 belong to single buttons MB1 to MB3 across ActionsArray
                // slots 0 to 3, as presActionIdx * 3 + presGestIdx. For example, slot 2 of MB2
                // (index 1) is gesture 2 * 3 + 1 = 7.
                for (int presGestIdx = 0; presGestIdx <= 2; presGestIdx++)
                {
                    OutputAction act = PresenterGestureActions[presGestIdx].Gesture.ActionsArray[presActionIdx];
                    int presGest = presActionIdx * 3 + presGestIdx;

                    act.Id = presGest;
                    act.ActionIdx = cfg.GetAssignedPresAction(presGest);
                    act.CustomKey = cfg.GetPresCustomKey(presGest);
                    act.CustomMod = cfg.GetPresCustomKeyMod(presGest);

                    CLI.Configuration.ePresenterGestures presGestEnum = (CLI.Configuration.ePresenterGestures)(presGest);
                    CLI.Configuration.eActions presActionEnum = (CLI.Configuration.eActions)(act.ActionIdx);
                    Log.Info(String.Format("Retrieving Presenter {0} :: {1}, {2} {3} : {4}",
                                        presGestEnum.ToString(), presActionEnum.ToString(),
                                         act.ActionIdx, act.CustomMod, act.CustomKey));
                }
            }

            // Grab the hold settings
            for (int presActionIdx = 1; presActionIdx < 4; presActionIdx++)
            {
                // The pair buttons MB21, MB23 and MB32 use only ActionsArray slots 1 to 3, mapped
                // to config gestures 12 to 20. For example, MB23 (presGestId 4) in slot 2 gives 12
                // + 1 + 3 = 16.
                for (int presGestId = 3; presGestId < 6; presGestId++)
                {
                    OutputAction outputAction = PresenterGestureActions[presGestId].Gesture.ActionsArray[presActionIdx];


                    int holdIndex = 12 + (presGestId - 3) + ((presActionIdx - 1) * 3);
                    CLI.Configuration.ePresenterGestures presGestEnum = (CLI.Configuration.ePresenterGestures)(holdIndex);

                    outputAction.Id = holdIndex;
                    outputAction.ActionIdx = cfg.GetAssignedPresAction(holdIndex);
                    outputAction.CustomKey = cfg.GetPresCustomKey(holdIndex);
                    outputAction.CustomMod = cfg.GetPresCustomKeyMod(holdIndex);

                    CLI.Configuration.eActions presActionEnum = (CLI.Configuration.eActions)(outputAction.ActionIdx);
                    Log.Info(String.Format("Retrieving Presenter {0} :: {1}, {2} {3} : {4}",
                                        presGestEnum.ToString(), presActionEnum.ToString(),
                                         outputAction.ActionIdx, outputAction.CustomMod, outputAction.CustomKey));
                }
            }

            // Grab presenter hold index from retreived config
            for (int i = 0; i < (int)eButtonHighlight.PRESENTER_GESTURE_NUM; i++)
            {
                // Slot 1 holds each button's hold action, which is turned back into the
                // PresenterHolds value the hold picker shows.
                OutputAction outputAction = PresenterGestureActions[i].Gesture.ActionsArray[1];
                CLI.Configuration.eActions action = (CLI.Configuration.eActions)(outputAction.ActionIdx);
                PresenterGestureActions[i].Gesture.m_PresenterHolds = PresenterHoldConverter.LookupHoldAction(action);
            }
            
        }

        /// <summary>
        /// Speed modifier 4 is reset to the default presenter speed. The first button taps to go
        /// forward and holds for the laser, while the second and third tap to go backward and hold
        /// for the spotlight. The pair buttons are not changed.
        /// </summary>
        public void RestorePresenter_ConfigSettings()
        {
            // Ensure the Config is updated
            MainWindow_ViewModel.SpeedMods[4].Speed = SpeedModifier.kDefaultPresenterSpeed;

            PresenterGestureActions[0].Gesture.TapAction.ActionIdx = (int)CLI.Configuration.eActions.PRESENTER_FORWARD;
            PresenterGestureActions[1].Gesture.TapAction.ActionIdx = (int)CLI.Configuration.eActions.PRESENTER_BACKWARD;
            PresenterGestureActions[2].Gesture.TapAction.ActionIdx = (int)CLI.Configuration.eActions.PRESENTER_BACKWARD;

            PresenterGestureActions[0].Gesture.m_PresenterHolds = (int)OutputActionEnums.PresenterHolds.LASER;
            PresenterGestureActions[1].Gesture.m_PresenterHolds = (int)OutputActionEnums.PresenterHolds.SPOTLIGHT;
            PresenterGestureActions[2].Gesture.m_PresenterHolds = (int)OutputActionEnums.PresenterHolds.SPOTLIGHT;

            // Turns each chosen hold back into its config action in ActionsArray slot 1, for the
            // three single buttons only.
            for (int i = 0; i < 3; i++)
            {
                SetHoldFunction(i, (OutputActionEnums.PresenterHolds)PresenterGestureActions[i].Gesture.m_PresenterHolds);
            }
        }

        public void RestorePresenter_Settings()
        {
            spotlightModel.LoadSettings();
            laserModel.LoadSettings();
            magnifierModel.LoadSettings();
            highlighterModel.LoadSettings();
        }

        /// <summary>
        /// Copies the current model values into Presenter.Default and persists them with Save.
        /// RestoreDefaults relies on this to store the reset values that were just loaded.
        /// </summary>
        public void SavePresenter_Settings()
        {
            Presenter.Default.LaserRadius = this.laserModel.Radius;
            Presenter.Default.LaserRGB = this.laserModel.ColourOffset;
            Presenter.Default.LaserThickness = this.laserModel.Thickness;

            Presenter.Default.SpotlightOpacity = this.spotlightModel.Opacity;
            Presenter.Default.SpotlightRadius = this.spotlightModel.Radius;

            Presenter.Default.HighlighterRadius = this.highlighterModel.Radius;
            Presenter.Default.HighlighterRGB = this.highlighterModel.ColourOffset;
            Presenter.Default.HighlighterOpacity = this.highlighterModel.Opacity;

            Presenter.Default.Magnification = magnifierModel.MagnificationLevel;
            Presenter.Default.MagnifierHeight = magnifierModel.Height;
            Presenter.Default.MagnifierWidth = magnifierModel.Width;

            Presenter.Default.Save();
        }

        #endregion

        #region Model property changed events

        /// <summary>
        /// The interface takes an area, so the radius is squared, e.g. a radius of 40 is sent as
        /// 1600. Every property change resends both values, whichever property changed.
        /// </summary>
        private void SpotlightModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // call downstream update
            presenterInterface.SetSpotlightArea(spotlightModel.Radius * spotlightModel.Radius); // convert to area
            presenterInterface.SetSpotlightOpacity(spotlightModel.Opacity);
        }

        private void LaserModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            presenterInterface.SetLaserThickness(laserModel.Thickness);
            presenterInterface.SetLaserColour(laserModel.ARGBColour);
            // The radius is squared here too, e.g. a radius of 10 gives 100.
            presenterInterface.SetLaserArea(laserModel.Radius * laserModel.Radius);
        }

        private void HighlighterModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // SetPenRadius is also given the squared radius, e.g. 12 becomes 144.
            presenterInterface.SetPenRadius(highlighterModel.Radius * highlighterModel.Radius); // square radius for area
            presenterInterface.SetPenColour(highlighterModel.ARGBColour);
            presenterInterface.SetPenOpacity(highlighterModel.Opacity);
        }

        private void MagnifierModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            presenterInterface.SetMagnifierWidth(magnifierModel.Width);
            presenterInterface.SetMagnifierHeight(magnifierModel.Height);
            presenterInterface.SetMagnifierMagnification(magnifierModel.MagnificationLevel);
        }

        /// <summary>
        /// On a device that is not a pen grip, the tracking tab is left for the desktop presenter
        /// tab. Other tab choices are kept as they are.
        /// </summary>
        private void DeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as Device;
            if (model != null)
            {
                if (model.devInfo.IsPenGrip == false)
                {
                    if (SelectedTab == (int)PresenterViewModel.eTabIndex.eTracking)
                        SelectedTab = (int)PresenterViewModel.eTabIndex.eDesktopPresenter;
                }
            }
            // update the test in the Feature Unavailable user control
            FeatureUnavailableViewModel.Text = DisplayStrings.FeatureUnavailableHelpText;

            string modelList = "";
            // Builds a comma-separated list of every variant with presenter support in dictionary
            // order. For example, variants named X and Y give "X, Y"; if there are none, the
            // placeholder becomes an empty string.
            foreach (var entry in DevInfo.variantCapsDict)
            {
                DevInfo.VariantCaps cap = entry.Value;
                if (cap.hasPresenter)
                {
                    if (modelList != "") modelList += ", ";
                    modelList += cap.name;
                }
            }
            FeatureUnavailableViewModel.Text = FeatureUnavailableViewModel.Text.Replace("<MODELS>", modelList);
        }
        #endregion

        /// <summary>
        /// Raises a change notification named "Notify" for anything listening to this view model.
        /// </summary>
        public void Notify()
        {
            RaisePropertyChanged("Notify");
        }

        /// <summary>
        /// Any property change on the variant images view model rebuilds all six button labels, not
        /// just the one that changed.
        /// </summary>
        private void VariantImagesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateText();
        }

        private void WriteConfig(int inPresGesture, OutputAction action)
        {           
            Cfg.SetAssignedPresAction(inPresGesture, action.ActionIdx, action.CustomMod, action.CustomKey);
        }

        /// <summary>
        /// Sets the hold of the button at inPresGesture in PresenterGestureActions, which shows in
        /// its hold picker and is written to the config as a hold picked there is.
        /// </summary>
        private void SetHoldFunction(int inPresGesture, OutputActionEnums.PresenterHolds holdFn)
        {
            // Does a reverse lookup in HoldLookup: the first key whose value is holdFn becomes the
            // action index. If no entry matches, First throws InvalidOperationException.
            PresenterGestureActions[inPresGesture].Gesture.ActionsArray[1].ActionIdx = (int)PresenterHoldConverter.HoldLookup.First(x => x.Value == holdFn).Key;
        }

    }
}
