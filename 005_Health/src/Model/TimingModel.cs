/*
 * Bindable timeout with minimum and maximum bounds; HealthLogic compares Timeout with active
 * seconds, and BreakTimerModel reacts to its change notifications.
 */
using Prism.Mvvm;

namespace Health.Model
{
    public class TimingModel : BindableBase
    {
        /// <summary>
        /// Each argument is scaled by timebase, in the order maximum, minimum, timeout. Example:
        /// (240, 30, 90, 60) stores a maximum of 14400, a minimum of 1800 and a timeout of 5400.
        /// </summary>
        public TimingModel(double maxTimeout, double minTimeout, double timeout, double timebase)
        {
            Timeout = timeout * timebase;
            MinTimeout = minTimeout * timebase;
            MaxTimeout = maxTimeout * timebase;
        }

        private double _MaxTimeout;
        private double _MinTimeout;
        private double _Timeout;
        private string _Name;

        public double MaxTimeout
        {
            get
            {
                return _MaxTimeout;
            }
            set
            {
                SetProperty(ref _MaxTimeout, value);
            }
        }
        public double MinTimeout
        {
            get
            {
                return _MinTimeout;
            }
            set
            {
                SetProperty(ref _MinTimeout, value);
            }
        }
        public double Timeout
        {
            get
            {
                return _Timeout;
            }
            set
            {
                SetProperty(ref _Timeout, value);
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                SetProperty(ref _Name, value);
            }
        }

        public TimingModel Copy()
        {
            return (TimingModel)MemberwiseClone();
        }

        /// <summary>
        /// Copies only Timeout; the minimum and maximum bounds stay as they are.
        /// </summary>
        public void CopyDefaults(TimingModel model)
        {
            Timeout = model.Timeout;
        }
    }
}
