/*
 * Keeps the driver's desktop presenter in step with the UI. Setting Mode switches the driver on or
 * off and opens or closes the toolbar window, and each toolbar command sends a tool name or an
 * action string to the same DesktopPresenter. The mirror mode and area come from the driver config
 * and are sent at construction, after the user places the frame, and after a restore of defaults.
 */
using CLI.Desktop;
using g4gui.Config;
using g4gui.Models;
using g4gui.Views;
using Prism.Mvvm;
using System.Windows;

namespace g4gui.ViewModels
{
    /// <summary>
    /// The desktop presenter: while it is on, its toolbar (DesktopPresenterPopup) shows, and each
    /// toolbar command is passed to the driver's desktop presenter.
    /// </summary>
    public class DesktopPresenterViewModel : BindableBase
    {
        private readonly DesktopPresenter m_presenter;
        private DesktopPresenterPopup m_popup;

        private DesktopPresenterModel.Modes _Mode;
        public DesktopPresenterModel.Modes Mode
        {
            get { return _Mode; }
            set
            {
                // An unchanged value returns here; this also ends the re-entry from the toolbar's
                // Closed handler when Mode is already DISABLED.
                if (!SetProperty(ref _Mode, value))
                    return;

                m_presenter.Set("Enabled", value == DesktopPresenterModel.Modes.ENABLED);
                if (value == DesktopPresenterModel.Modes.ENABLED)
                {
                    m_popup = new DesktopPresenterPopup(this);
                    // Closed by its own window button, the toolbar turns the presenter off as Off does.
                    m_popup.Closed += (sender, e) =>
                    {
                        // Only the current toolbar counts: a Closed from a toolbar that has since
                        // been replaced leaves the new one and the mode alone.
                        if (sender == m_popup)
                        {
                            // Cleared before Mode is set, so the DISABLED branch finds no window
                            // to close a second time.
                            m_popup = null;
                            Mode = DesktopPresenterModel.Modes.DISABLED;
                        }
                    };
                    m_popup.Show();
                }
                else
                {
                    // Null-conditional, because the toolbar may already have closed itself and
                    // cleared m_popup.
                    m_popup?.Close();
                    m_popup = null;
                }
            }
        }

        public RelayCommand MouseButtonCommand { get; }
        public RelayCommand SpotlightButtonCommand { get; }
        public RelayCommand LaserButtonCommand { get; }
        public RelayCommand PenButtonCommand { get; }
        public RelayCommand TextButtonCommand { get; }
        public RelayCommand MagnifierButtonCommand { get; }
        public RelayCommand EraseCommand { get; }
        public RelayCommand ClearAllAnnotationsCommand { get; }
        public RelayCommand ScreenshotCommand { get; }
        public RelayCommand OpenSettingsCommand { get; }
        public RelayCommand CloseWindowCommand { get; }
        public RelayCommand SetMirrorSourceBoundary { get; }

        public DesktopPresenterViewModel(DesktopPresenter presenter)
        {
            m_presenter = presenter;

            // The tool buttons differ only in the name they send under the Tool key, which
            // ToolCommand builds.
            MouseButtonCommand = ToolCommand("Mouse");
            SpotlightButtonCommand = ToolCommand("Spotlight");
            LaserButtonCommand = ToolCommand("Laser");
            PenButtonCommand = ToolCommand("Pen");
            TextButtonCommand = ToolCommand("Text");
            MagnifierButtonCommand = ToolCommand("Magnifier");
            EraseCommand = ToolCommand("Eraser");
            // One-off actions go through Run rather than Set.
            ClearAllAnnotationsCommand = new RelayCommand(obj => m_presenter.Run("ClearAll"));
            ScreenshotCommand = new RelayCommand(obj => m_presenter.Run("Screenshot"));
            OpenSettingsCommand = new RelayCommand(obj =>
            {
                // Show comes before Activate, so a hidden main window is made visible and then
                // brought to the front.
                Application.Current.MainWindow.Show();
                Application.Current.MainWindow.Activate();
            });
            CloseWindowCommand = new RelayCommand(obj => Mode = DesktopPresenterModel.Modes.DISABLED);
            SetMirrorSourceBoundary = new RelayCommand(SetMirrorSource);

            // Sends the saved mirror mode and area once at start, so the driver has them before
            // the user ever opens the frame.
            SendMirrorSource();
        }

        private RelayCommand ToolCommand(string tool)
        {
            return new RelayCommand(obj => m_presenter.Set("Tool", tool));
        }

        /// <summary>
        /// Shows a frame over the mirrored area; where the user moves and sizes it becomes the
        /// config's mirror source.
        /// </summary>
        private void SetMirrorSource(object obj)
        {
            Presenter.SourceDimensions source = DriverConfigInterface.GetConfig().Presenter.SourceWindow;
            Window frame = new Window
            {
                Title = Resources.DisplayStrings.MirrorSourceLabel,
                Left = source.X,
                Top = source.Y,
                Width = source.Width,
                Height = source.Height,
                Opacity = 0.5,
                Topmost = true,
                WindowStyle = WindowStyle.ToolWindow
            };
            // ShowDialog blocks until the user closes the frame, so the lines that follow read its
            // final position and size.
            frame.ShowDialog();

            // The casts truncate toward zero, so a Left of 100.7 becomes 100.
            source.X = (int)frame.Left;
            source.Y = (int)frame.Top;
            source.Width = (int)frame.Width;
            source.Height = (int)frame.Height;
            DriverConfigInterface.SaveConfig();
            SendMirrorSource();
        }

        private void SendMirrorSource()
        {
            Presenter config = DriverConfigInterface.GetConfig().Presenter;
            m_presenter.Set("MirrorMode", config.PresenterMirrorMode);
            // The area goes as an array in the order X, Y, Width, Height.
            m_presenter.Set("MirrorSource", new[] { config.SourceWindow.X, config.SourceWindow.Y, config.SourceWindow.Width, config.SourceWindow.Height });
        }

        /// <summary>
        /// Turns the desktop presenter off and puts the config's presenter section back to its
        /// defaults.
        /// </summary>
        public void RestoreDefaults()
        {
            // Turning the presenter off first closes the toolbar and disables the driver, and only
            // then are its settings replaced.
            Mode = DesktopPresenterModel.Modes.DISABLED;
            DriverConfigInterface.GetConfig().Presenter = new Presenter();
            DriverConfigInterface.SaveConfig();
            // Sends the default mirror mode and area, so the driver matches the reset config.
            SendMirrorSource();
        }
    }
}
