using CLI;
using g4gui.Models;
using g4gui.WpfInfrastructure.Converters;
using Prism.Mvvm;
using System.ComponentModel;

namespace g4gui.ViewModels
{
    /// <summary>
    /// One presenter button (or two-button chord) and its gesture. A change of its tap or hold
    /// action is raised as PresenterGestureChanged with the changed action.
    /// </summary>
    public class PresenterButtonViewModel : BindableBase
    {
        public event PresenterGesture.PresenterGestureChangedEventHandler PresenterGestureChanged;

        private string _ButtonName;
        public string ButtonName
        {
            get { return _ButtonName; }
            set { SetProperty(ref _ButtonName, value); }
        }

        /// <summary>
        /// The PresenterViewModel.eButtonHighlight that hovering this button highlights.
        /// </summary>
        public int HighlightId { get; set; }

        public PresenterGesture Gesture { get; } = new PresenterGesture();

        public PresenterButtonViewModel()
        {
            foreach (OutputAction action in Gesture.ActionsArray)
            {
                action.PropertyChanged += Action_PropertyChanged;
            }
        }

        private void Action_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(OutputAction.ActionIdx))
                return;

            OutputAction action = (OutputAction)sender;
            if (action == Gesture.ActionsArray[1])
            {
                Gesture.m_PresenterHolds = PresenterHoldConverter.LookupHoldAction((Configuration.eActions)action.ActionIdx);
            }
            PresenterGestureChanged?.Invoke(this, new PresenterGesture.PresenterGestureChangedEventArgs(action));
        }
    }
}
