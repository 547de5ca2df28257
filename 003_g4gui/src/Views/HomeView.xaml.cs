using g4gui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace g4gui.Views
{
    /// <summary>
    /// The hovered button's tag is the home page's MouseOverItem, which its command acts on.
    /// </summary>
    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            InitializeComponent();
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            ((HomePageViewModel)DataContext).MouseOverItem = ((FrameworkElement)sender).Tag;
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            ((HomePageViewModel)DataContext).MouseOverItem = "0";
        }
    }
}
