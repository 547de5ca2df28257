using System.Windows.Controls;

namespace g4gui.Views
{
    public partial class HealthView : UserControl
    {
        /// <summary>
        /// The view has no logic of its own beyond loading its XAML.
        /// </summary>
        public HealthView()
        {
            InitializeComponent();
        }
    }
}
