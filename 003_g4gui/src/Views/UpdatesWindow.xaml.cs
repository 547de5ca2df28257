using g4gui.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace g4gui.Views
{
    /// <summary>
    /// Interaction logic for UpdatesWindow.xaml
    /// </summary>
    public partial class UpdatesWindow : Window
    {
        private readonly UpdaterViewModel m_viewModel;

        public UpdatesWindow(UpdaterViewModel viewModel)
        {
            InitializeComponent();
            m_viewModel = viewModel;
            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            m_viewModel.WindowLoaded();
        }

        /// <summary>
        /// A download still running stops with the window.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            m_viewModel.Cancel_Command();
        }
    }
}
