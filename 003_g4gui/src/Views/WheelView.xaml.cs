using g4gui.ViewModels;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Views
{
    /// <summary>
    /// While a macro records, the keys pressed go to the script instead of the controls.
    /// </summary>
    public partial class WheelView : UserControl
    {
        public WheelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is read from the DataContext on each use, so it follows a replaced DataContext.
        /// </summary>
        private CustomWheelFunctionViewModel Functions
        {
            get { return ((WheelSettingsViewModel)DataContext).CustomFunctionsViewModel; }
        }

        /// <summary>
        /// Preview events reach this view before the focused control. Marking them handled keeps
        /// recorded keys from typing into boxes or moving focus.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Functions.IsRecording)
            {
                Functions.AddKeyDown(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Key-ups are recorded too, so the script holds each release as well as each press.
        /// </summary>
        private void UserControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (Functions.IsRecording)
            {
                Functions.AddKeyUp(e);
                e.Handled = true;
            }
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            // Shortcuts (.lnk) are offered beside .exe files, and "All files" lets any path
            // through.
            OpenFileDialog dialog = new OpenFileDialog { Filter = "Applications|*.exe;*.lnk|All files|*.*" };
            // ShowDialog returns bool?, and a cancel gives false. Only OK passes the path to
            // BrowseCommand.
            if (dialog.ShowDialog() == true)
                ((WheelSettingsViewModel)DataContext).BrowseCommand.Execute(dialog.FileName);
        }
    }
}
