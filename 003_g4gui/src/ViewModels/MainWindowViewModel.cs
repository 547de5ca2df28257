/*
 * Builds the main window's object graph at start: a GestureEngine opened on the settings folder,
 * the device model and every view model. Each editable value is wired so that a change goes
 * straight to the engine or its configuration. The order of construction matters, because later
 * view models take objects from earlier ones, and the device is read from the driver only after
 * they all exist.
 */
using CLI;
using CLI.Desktop;
using g4gui.Interfaces;
using g4gui.Models;
using g4gui.Resources;
using g4gui.Types;
using g4gui.MacroLibrary;
using Health.Logic;
using Health.ViewModels;
using Health.Views;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace g4gui.ViewModels
{
    /// <summary>
    /// Creates the device from the driver and every view model of the main window, and joins
    /// them.
    /// </summary>
    public class MainWindowViewModel : BindableBase
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(MainWindowViewModel));

        private readonly GestureEngine m_engine;
        private HealthLogic m_healthLogic;

        public StartFlags StartFlags { get; } = new StartFlags();
        public Device DeviceModel { get; } = new Device();
        public UpdateModel UpdateModel { get; }
        public StatusBarViewModel StatusBarViewModel { get; }
        public HomePageViewModel HomePageViewModel { get; }
        public TabVisibilityViewModel TabVisibilityViewModel { get; }
        public VariantImagesViewModel VariantImagesViewModel { get; }
        public DesktopPresenterViewModel desktopPresenterViewModel { get; }
        public PresenterViewModel PresenterViewModel { get; }
        public TiltButtonGestureViewModel TiltButtonGestureViewModel { get; }
        public WheelSettingsViewModel WheelSettingsViewModel { get; }
        public HealthViewModel HealthViewModel { get; }

        /// <summary>
        /// Tracking, horizontal, vertical and scroll speed, then the presenter speed.
        /// </summary>
        public ObservableCollection<SpeedModifier> SpeedMods { get; } = new ObservableCollection<SpeedModifier>();

        public MainWindowViewModel(string settingsFolder)
        {
            // settingsFolder is joined to the file name without a separator, so it must already
            // end in one.
            m_engine = new GestureEngine(settingsFolder + "device.ini");

            // UpdateModel must come first because the status bar takes it; VariantImagesViewModel
            // is then taken from the status bar and shared with the presenter and tilt view
            // models.
            UpdateModel = new UpdateModel(new DelegateCommand(() => Application.Current.Shutdown()), DeviceModel);
            StatusBarViewModel = new StatusBarViewModel(m_engine, DeviceModel, UpdateModel);
            VariantImagesViewModel = StatusBarViewModel.VariantImagesViewModel;
            // HomePageViewModel receives this while TabVisibilityViewModel and the later view
            // models are still unset and SpeedMods is still empty.
            HomePageViewModel = new HomePageViewModel(this);

            TabVisibilityViewModel = new TabVisibilityViewModel();
            // Any property change on the device model, whichever property it is, recomputes the
            // tab visibilities.
            DeviceModel.PropertyChanged += (sender, e) => TabVisibilityViewModel.UpdateTabVisibilities(DeviceModel);

            for (int i = 0; i < 5; i++)
            {
                // A copy is made for each pass; otherwise the lambda below would capture the
                // shared loop variable and, after the loop, write every speed to index 5.
                int index = i;
                // Each speed starts from the engine's value and sends every later change straight
                // back through SetSpeed.
                SpeedModifier speed = new SpeedModifier(m_engine.GetSpeed(index));
                speed.PropertyChanged += (sender, e) => m_engine.SetSpeed(index, speed.Speed);
                SpeedMods.Add(speed);
            }

            // One DesktopPresenter is shared: the desktop presenter view model drives it directly,
            // and PresenterViewModel drives it through DesktopPresenterInterface.
            DesktopPresenter desktopPresenter = new DesktopPresenter();
            desktopPresenterViewModel = new DesktopPresenterViewModel(desktopPresenter);
            PresenterViewModel = new PresenterViewModel(DeviceModel, VariantImagesViewModel, new DesktopPresenterInterface(desktopPresenter), this);
            PresenterViewModel.PopulateGestures(m_engine.Configuration);
            // Subscribed only now, so that loading the gestures writes nothing back.
            PresenterViewModel.PresenterGestureChanged += (sender, e) =>
                Log.Info(string.Format("Presenter gesture {0} set to {1}", e.m_OutputAction.Id, (Configuration.eActions)e.m_OutputAction.ActionIdx));

            // Axis 0 is horizontal and 1 is vertical; FromDriver has already attached the handlers
            // that write each change back to the configuration.
            TiltButtonGestureViewModel = new TiltButtonGestureViewModel(GestureOutputAction.FromDriver(m_engine.Configuration, 0),
                                                                        GestureOutputAction.FromDriver(m_engine.Configuration, 1), VariantImagesViewModel);

            WheelSettingsViewModel = new WheelSettingsViewModel();
            WheelSettingsViewModel.liveRadial = new RadialMenuManager(m_engine);
            WheelSettingsViewModel.OverrideActionsToShowContextMenu();
            WheelSettingsViewModel.UpdateLiveMenu();

            // The device as the driver reports it; this sets the variant's theme, images and tabs.
            DeviceModel.Update(m_engine);
            // BeginInvoke queues the update on the application's dispatcher without waiting; when
            // Application.Current is null, the change is dropped.
            m_engine.DeviceChanged += (sender, e) =>
                Application.Current?.Dispatcher.BeginInvoke(new Action(() => DeviceModel.Update(m_engine)));

            // Health runs only when both the start flag and the device allow it; otherwise
            // HealthViewModel stays null and Close skips it.
            if (StartFlags.hasHealth && DeviceModel.devInfo.HasHealth)
            {
                HealthViewModel = new HealthViewModel(
                    new List<string> { DisplayStrings.MicroRestLabel, DisplayStrings.RestBreakLabel, DisplayStrings.DailyLimitLabel },
                    new List<string> { DisplayStrings.MicroRestDescription, DisplayStrings.RestBreakDescription, DisplayStrings.DailyLimitDescription });
                m_healthLogic = new HealthLogic(HealthViewModel.breakTimers, HealthViewModel.healthControl);
                m_healthLogic.OnBreakRequest += HealthLogic_OnBreakRequest;
                m_healthLogic.Register();
                HealthViewModel.healthControl.Enable();
            }
        }

        /// <summary>
        /// Shows the break in a balloon at the bottom right of the screen, counting down the
        /// break's duration, until it is clicked.
        /// </summary>
        private void HealthLogic_OnBreakRequest(object sender, HealthTimerArgs e)
        {
            BreakPopupViewModel popup = new BreakPopupViewModel(e.Model.Name, e.Model.Description, e.Model.Duration.Timeout, e.Model.HasDuration);
            BreakBalloon balloon = new BreakBalloon(popup);
            Window window = new Window
            {
                Content = balloon,
                Title = e.Model.Name,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true
            };
            // With SizeToContent, ActualWidth and ActualHeight are known only after layout, so the
            // window is moved to the work area's bottom-right corner in Loaded rather than before
            // Show.
            window.Loaded += (s, args) =>
            {
                window.Left = SystemParameters.WorkArea.Right - window.ActualWidth;
                window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight;
            };
            balloon.OnClick += (s, args) => window.Close();
            // However the window closes, by a click or by its own close button, the countdown
            // stops.
            window.Closed += (s, args) => popup.StopCountdown();
            popup.StartCountdown();
            window.Show();
        }

        /// <summary>
        /// Saves the presenter tools' settings and stops what runs in the background.
        /// </summary>
        public void Close()
        {
            // The null-conditional calls cover the case where health was never created.
            PresenterViewModel.SavePresenter_Settings();
            m_healthLogic?.Close();
            HealthViewModel?.SaveSettings();
        }
    }
}
