/*
 * Holds a reference to the array of break timer view models it is given.
 */
using Health.Logic;
using Health.Views;

namespace Health.ViewModels
{
    public class MasterTimerViewModel
    {
        BreakTimerViewModel[] TimerViewModels = null;
        public MasterTimerViewModel(BreakTimerViewModel[] viewModels, int timerWindowCount = 3)
        {
            this.TimerViewModels = viewModels;
        }
    }
}
