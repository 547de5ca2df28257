/*
 * Wraps one BreakTimerModel for display. It turns the model's interval, duration, active and rest
 * seconds into formatted strings and its enabled flag into a 0/1 index. It subscribes to
 * PropertyChanged on the model and on its Interval and Duration timing models, and re-raises those
 * changes for the derived string properties. The string properties have setters that ignore the
 * value and only raise a notification, so assigning a property to itself acts as a refresh.
 * RestoreDefaultCommand copies the default timings for the timer id passed as its parameter.
 */
using Health.Model;
using Health.Util;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using static Health.ViewModels.HealthViewModel;

namespace Health.ViewModels
{
    public class BreakTimerViewModel : BindableBase
    {
        public RelayCommand RestoreDefaultCommand { get; set; }

        public BreakTimerModel BreakTimer { get; set; }
        public TimingModel Interval => BreakTimer.Interval;
        public TimingModel Duration => BreakTimer.Duration;

        public string Description => BreakTimer.Description;
        public string Name => BreakTimer.Name;

        public eTimers Id { get; set; }
        public BreakPopupViewModel Popup { get; set; }  
        /// <summary>
        /// The counts from db are multiplied by the slice length, so each counted entry stands for 10 seconds.
        /// </summary>
        public double ElapsedInterval => Logic.HealthLogic.db.ActiveCount(BreakTimer.Tstart) * Logic.HealthLogic.ActivityStep;
        /// <summary>
        /// Uses the same scaling as ElapsedInterval, but counts rest entries since Tstart.
        /// </summary>
        public double ElapsedRest => Logic.HealthLogic.db.RestCount(BreakTimer.Tstart) * Logic.HealthLogic.ActivityStep;

        public string OutstandingIntervalString
        {
            get
            {
                // The active time still left before the break, clamped at zero so an overdue
                // interval shows 0m 00s rather than a negative value.
                double outTime = Interval.Timeout - BreakTimer.ActiveTime;
                if (outTime < 0)
                    outTime = 0;

                return DoubleToStringTime(outTime, 1.0);
            }
            set
            {
                RaisePropertyChanged("OutstandingIntervalString");
            }
        }

        public string OutstandingRestString
        {
            get
            {
                // The rest still owed, clamped at zero in the same way.
                double outTime = Duration.Timeout - BreakTimer.RestTime;
                if (outTime < 0)
                    outTime = 0;

                return DoubleToStringTime(outTime, 1.0);
            }
            set
            {
                RaisePropertyChanged("OutstandingRestString");
            }
        }

        public string ElapsedTimeString
        {
            get
            {
                double outTime = BreakTimer.ActiveTime;
                if (outTime < 0)
                    outTime = 0;

                return DoubleToStringTime(outTime, 1.0);
            }
            set
            {
                RaisePropertyChanged("ElapsedTimeString");
            }
        }

        public string ElapsedRestString
        {
            get
            {
                double outTime = BreakTimer.RestTime;
                if (outTime < 0)
                    outTime = 0;

                return DoubleToStringTime(outTime, 1.0);
            }
            set
            {
                RaisePropertyChanged("ElapsedRestString");
            }
        }

        public int StateIndex
        {
            get
            {
                // Maps the enabled flag to an index for a two-state selector: 0 means disabled and
                // 1 enabled. On set, any nonzero value enables the timer.
                return BreakTimer.IsEnabled ? 1 : 0;
            }
            set
            {
                BreakTimer.IsEnabled = value != 0;

                RaisePropertyChanged("StateIndex");
            }
        }

        public BreakTimerViewModel(eTimers id, BreakTimerModel breakTimer, double stepSizeInterval, double stepSizeDuration)
        {
            this.Id = id;
            this.StepSizeInterval = stepSizeInterval;
            this.StepSizeDuration = stepSizeDuration;

            this.BreakTimer = breakTimer;
            BreakTimer.PropertyChanged += BreakTimer_PropertyChanged;
            Interval.PropertyChanged += Interval_PropertyChanged;
            Duration.PropertyChanged += Duration_PropertyChanged;

            RestoreDefaultCommand = new RelayCommand(RestoreDefaults);
        }

        private void BreakTimer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An IsEnabled change surfaces only as StateIndex. Any other model change is re-raised
            // under its own name, and the four time strings are refreshed.
            if(e.PropertyName == "IsEnabled")
            {
                RaisePropertyChanged("StateIndex");
            }
            else
            {
                RaisePropertyChanged(e.PropertyName);

                OutstandingIntervalString = OutstandingIntervalString;
                ElapsedTimeString = ElapsedTimeString;
                ElapsedRestString = ElapsedRestString;
                OutstandingRestString = OutstandingRestString;
            }

        }

        private void Duration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Duration_PropertyChanged");
            // A duration edit changes both the configured duration text and the rest time still
            // owed.
            RaisePropertyChanged("DurationTimeString");
            RaisePropertyChanged("OutstandingRestString");

        }

        private void Interval_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Interval_PropertyChanged");
            // An interval edit changes both the configured interval text and the active time still
            // left.
            RaisePropertyChanged("IntervalTimeString");
            RaisePropertyChanged("OutstandingIntervalString");

        }

        void RestoreDefaults(object id)
        {
            // id is the boxed eTimers value passed by HealthViewModel.RestoreDefaults. Its integer
            // value indexes both default tables.
            eTimers eTimerId = (eTimers)id;
            Interval.CopyDefaults(DefaultTimes.IntervalTimes[(int)eTimerId]);
            Duration.CopyDefaults(DefaultTimes.DurationTimes[(int)eTimerId]);
        }

        private double _StepSizeDuration;
        public double StepSizeDuration
        {
            get
            {
                return _StepSizeDuration;
            }
            set
            {
                SetProperty(ref _StepSizeDuration, value);
            }
        }

        private double _StepSizeInterval;
        public double StepSizeInterval
        {
            get
            {
                return _StepSizeInterval;
            }
            set
            {
                SetProperty(ref _StepSizeInterval, value);
            }
        }

        public string IntervalTimeString
        {
            get
            {
                // A negative timeout displays as zero. Seconds are omitted when
                // ShowIntervalSeconds is off, which HealthViewModel sets for the rest break.
                double value = Interval.Timeout > 0 ? Interval.Timeout : 0;
                return DoubleToStringTime(value, 1, BreakTimer.ShowIntervalSeconds);
            }
            set
            {
                RaisePropertyChanged("IntervalTimeString");
            }
        }

        public string DurationTimeString
        {
            get
            {
                double value = Duration.Timeout > 0 ? Duration.Timeout : 0;
                return DoubleToStringTime(value, 1);
            }
            set
            {
                RaisePropertyChanged("DurationTimeString");
            }
        }

        /// <summary>
        /// Splits inTime times baseSecond into whole hours, minutes and seconds by integer
        /// division. For 3725: mins is 62, hours is 1, secs is 3725 - 3720 = 5, then mins becomes
        /// 62 - 60 = 2, giving 1h 02m 05s. For 125 the result is 2m 05s.
        /// </summary>
        private string DoubleToStringTime(double inTime, double baseSecond, bool showSeconds = true)
        {
            double secs = inTime * baseSecond;
            double mins = (int)secs / 60;
            double hours = (int)mins / 60;
            // secs can keep a fraction here; the (int) casts in the format calls drop it.
            secs = secs - mins * 60;
            string outTimeString;
            // Hours appear only once the total reaches 3600 seconds, and the minutes are then
            // reduced to the remainder within the hour.
            if (hours > 0)
            {
                mins = mins - hours * 60;

                if (showSeconds)
                    outTimeString = String.Format("{0}h {1:D2}m {2:D2}s", (int)hours, (int)mins, (int)secs);
                else
                    outTimeString = String.Format("{0}h {1:D2}m", (int)hours, (int)mins);
            }
            else
            {
                if (showSeconds)
                    outTimeString = String.Format("{0}m {1:D2}s", (int)mins, (int)secs);
                else
                    outTimeString = String.Format("{0}m", (int)mins);
            }
            return outTimeString;
        }
    }
}
