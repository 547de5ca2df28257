/*
 * Floating toolbar window that turns button clicks into commands on the DesktopPresenterViewModel
 * it gets at construction, which also serves as its data context. Clicks are handled once, on the
 * panel, by reading each source button's string Tag. A shared IsDragActive flag is set when the
 * left button goes down on the border and cleared on release. While that flag is set, mouse moves
 * drag the window and clicks are ignored. When loaded, the window docks to the right edge of the
 * primary screen, and it fades to 0.2 opacity when the mouse leaves.
 */
using Prism.Commands;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace g4gui.Views
{
    /// <summary>
    /// Interaction logic for DesktopPresenterPopup.xaml
    /// </summary>
    public partial class DesktopPresenterPopup : Window
    {

        RelayCommand command1 { get; set; }

        /// <summary>
        /// True from a left-button press on the border until that button is released. While true,
        /// the click handlers ignore presses so a drag does not also run a command.
        /// </summary>
        public bool IsDragActive { get; set; }

        public ViewModels.DesktopPresenterViewModel desktopPresenterViewModel { get; set; }

        private Point InitialPoint;

        public DesktopPresenterPopup(ViewModels.DesktopPresenterViewModel desktopPresentervm)
        {
            InitializeComponent();
            // Positioning waits for Loaded so that Width and Height hold the window's final size.
            this.Loaded += this.DesktopPresenterPopup_Loaded;
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // The pack URI resolves the icon from the application's own resources.
            bitmap.UriSource = new Uri("pack://application:,,,/Assets/telbedex_ico.ico", UriKind.RelativeOrAbsolute);
            bitmap.EndInit();
            Icon = bitmap;

            IsDragActive = false;

            InitialPoint = new Point(0, 0);

            desktopPresenterViewModel = desktopPresentervm;
            DataContext = desktopPresenterViewModel;

            // Fires every 1000 ms until the window closes.
            System.Timers.Timer t = new System.Timers.Timer();
            t.Interval = 1000;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
            t.Elapsed += Topmost_Elapsed;

            t.Start();
            // Disposing the timer on Closed stops further ticks once the window is gone.
            Closed += (sender, e) => t.Dispose();


            // Only Button children of the mirror panel get the right-click handler. Any other
            // child is skipped by the null check.
            foreach (var child in m_MirrorControls.Children)
            {
                Button b = child as Button;
                if (b != null)
                {
                    b.MouseRightButtonDown += Button_MouseRightButtonDown;
                }
            }
        }

        private void Button_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = false;
            Button b = sender as Button;
            if (b != null)
                if (!IsDragActive)
                {
                    string stag = b.Tag as string;
                    if (stag != null)
                    {
                        switch(stag)
                        {
                            case "MirrorSpotlight":
                                break;
                        }
                    }
                }
        }

        void Topmost_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Invoke moves the work onto the UI thread, because the window and its handle may only
            // be touched from the thread that created it.
            Dispatcher.Invoke(() =>
            {
                var window = Window.GetWindow(this);

                System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(window);
                var handle = helper.Handle;

            }  );
        }


        protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // Any mouse movement over the window restores full opacity, undoing the 0.2 fade set
            // in parent_MouseLeave.
            m_buttonPanel.Opacity = 1;

            if (IsDragActive)
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {

                    // DragMove only works while the left button is held, so it is called only when
                    // the button is pressed during an active drag.
                    this.DragMove();
                    
                }
                else
                {
                    // Once the button is released, a mouse move ends the drag, even if the border
                    // never received the button-up.
                    IsDragActive = false;
                }

            base.OnPreviewMouseMove(e);
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsDragActive = true;
        }

        private void Border_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsDragActive = false;
        }

        private void DesktopPresenterPopup_Loaded(object sender, RoutedEventArgs e)
        {
            var screenWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
            var screenHeight = System.Windows.SystemParameters.PrimaryScreenHeight;
            var width = this.Width;
            var height = this.Height;
            this.Left = screenWidth - width;
            // The window sits against the right edge with its bottom at the screen's vertical
            // middle. For a 1920×1080 screen and an 80×400 window, Left = 1840 and Top = 540 − 400
            // = 140.
            this.Top = (screenHeight / 2) - height;
        }

        private void StackPanel_Click(object sender, RoutedEventArgs e)
        {
            // if we handled this event directly on the button's click we wouldn't be able to 
            // drag the window, so we do the processing on the panel here.
            e.Handled = false;

            // e.Source is the button that raised the bubbled Click, even though this handler is on
            // the panel.
            Button b = e.Source as Button;
            if (b != null)
                if (!IsDragActive)
                {
                    string stag = b.Tag as string;
                    if (stag != null)
                    {

                        // Tags must match exactly, including case. Unknown tags fall through to
                        // default and do nothing. The ?. operator skips any command the view model
                        // leaves null.
                        switch (stag)
                        {
                            case "Mouse":
                                desktopPresenterViewModel.MouseButtonCommand?.Execute(this);
                                break;
                            case "Spotlight":
                                desktopPresenterViewModel.SpotlightButtonCommand?.Execute(this);
                                // The Spotlight and Laser tools also set Topmost, keeping the
                                // toolbar above other windows once they start.
                                Topmost = true;
                                break;
                            case "Laser":
                                desktopPresenterViewModel.LaserButtonCommand?.Execute(this);
                                Topmost = true;
                                break;
                            case "Highligher":
                                desktopPresenterViewModel.PenButtonCommand?.Execute(this);
                                break;
                            case "TextTool":
                                desktopPresenterViewModel.TextButtonCommand?.Execute(this);
                                break;
                            case "Magnifier":
                                desktopPresenterViewModel.MagnifierButtonCommand?.Execute(this);
                                break;
                            case "Erase":
                                desktopPresenterViewModel.EraseCommand?.Execute(this);
                                break;
                            case "ClearAll":
                                desktopPresenterViewModel.ClearAllAnnotationsCommand?.Execute(this);
                                break;
                            case "Screenshot":
                                desktopPresenterViewModel.ScreenshotCommand?.Execute(this);
                                break;
                            case "Settings":
                                desktopPresenterViewModel.OpenSettingsCommand?.Execute(this);
                                break;
                            case "Exit":
                                desktopPresenterViewModel.CloseWindowCommand?.Execute(this);
                                break;
                            case "ResizeMirrorBounds":
                                desktopPresenterViewModel.SetMirrorSourceBoundary?.Execute(this);
                                break;
                            default:
                                break;
                        }
                    }
                }

        }

        private void parent_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_buttonPanel.Opacity = 0.2;
        }

        private void stackPanel_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = false;

            // This handler reads sender rather than e.Source, so it acts only when it is attached
            // directly to a button. If sender is a panel, b is null and nothing happens.
            Button b = sender as Button;
            if (b!=null)
            if(!IsDragActive)
            {
                string stag = b.Tag as string;
                if (stag != null)
                {
                    switch (stag)
                    {
                        case "MirrorSpotlight":
                            // Right-clicking a MirrorSpotlight button runs the same spotlight
                            // command as a left click on Spotlight, and it also makes the window
                            // topmost.
                            desktopPresenterViewModel.SpotlightButtonCommand?.Execute(this);
                            Topmost = true;
                            break;
                    }
                }
            }

        }
    }
}
