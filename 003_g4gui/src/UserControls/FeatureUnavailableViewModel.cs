using Prism.Mvvm;

namespace g4gui.UserControls
{
    /// <summary>
    /// What the FeatureUnavailable control shows in place of a feature the device lacks: a title
    /// and an explanation.
    /// </summary>
    public class FeatureUnavailableViewModel : BindableBase
    {
        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }

        private string _Text;
        public string Text
        {
            get { return _Text; }
            set { SetProperty(ref _Text, value); }
        }

        public FeatureUnavailableViewModel(string title, string text)
        {
            Title = title;
            Text = text;
        }
    }
}
