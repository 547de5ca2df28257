using g4gui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Views
{
    public partial class PresenterView : UserControl
    {
        public PresenterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The gesture under the pointer highlights its buttons.
        /// </summary>
        private void Gesture_MouseEnter(object sender, MouseEventArgs e)
        {
            ((PresenterViewModel)DataContext).HighlightedButton = ((FrameworkElement)sender).Tag;
        }

        /// <summary>
        /// Leaving sets HighlightedButton to PRESENTER_GESTURE_NUM, whichever gesture was left.
        /// </summary>
        private void Gesture_MouseLeave(object sender, MouseEventArgs e)
        {
            ((PresenterViewModel)DataContext).HighlightedButton = PresenterViewModel.eButtonHighlight.PRESENTER_GESTURE_NUM;
        }
    }
}
