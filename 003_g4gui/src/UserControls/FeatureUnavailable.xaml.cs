using System.Windows.Controls;

namespace g4gui.UserControls
{
    /// <summary>
    /// Shown in place of a feature that the device lacks.
    /// </summary>
    public partial class FeatureUnavailable : UserControl
    {
        public FeatureUnavailable()
        {
            InitializeComponent();
        }
    }
}
