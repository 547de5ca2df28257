using g4gui.Types;
using g4gui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Views
{
    public partial class MouseSettingsView : UserControl
    {
        public MouseSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's tag names the help item it highlights.
        /// </summary>
        private void HelpButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // The Tag must hold an eHelpItems value, not its name as a string, or the unboxing
            // cast throws.
            HelpItems.eHelpItems item = (HelpItems.eHelpItems)((FrameworkElement)sender).Tag;
            ((MainWindowViewModel)DataContext).VariantImagesViewModel.PointPanHelpButton_MouseEnter(sender, e, item);
        }
    }
}
