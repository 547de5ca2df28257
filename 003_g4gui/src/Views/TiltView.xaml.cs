using g4gui.Types;
using g4gui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Views
{
    public partial class TiltView : UserControl
    {
        public TiltView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's tag names the tilt direction it shows.
        /// </summary>
        private void TiltHelpButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // The Tag must hold an eHelpItems value. Here the DataContext is a
            // TiltButtonGestureViewModel, not the main window's.
            HelpItems.eHelpItems item = (HelpItems.eHelpItems)((FrameworkElement)sender).Tag;
            ((TiltButtonGestureViewModel)DataContext).VariantImagesViewModel.TiltHelpButton_MouseEnter(sender, e, item);
        }
    }
}
