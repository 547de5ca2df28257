/*
 * Builds the main window over a MainWindowViewModel made from the settings folder. A double click
 * on the version text reveals firmware recovery when the status bar allows it.
 */
using g4gui.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;

namespace g4gui
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel m_viewModel;

        public MainWindow()
        {
            InitializeComponent();
            m_viewModel = new MainWindowViewModel(App.SettingsFolder);
            DataContext = m_viewModel;
        }

        private void Version_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StatusBarViewModel status = m_viewModel.StatusBarViewModel;
            if (e.ClickCount == 2 && status.IsFirmwareRecoveryAvailable)
                status.FirmwareRecoveryVisibility = Visibility.Visible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the window closes the view model too.
            m_viewModel.Close();
        }
    }
}
