/*
 * Bindable state for one break timer: its interval and break durations, enable and arm flags, and
 * the active and rest seconds that HealthLogic writes back on each tick. Tstart marks the start of
 * the counting window. It restarts on setting changes, on firing and at a daily reset at 02:00.
 * Daily-limit timers keep Tstart at the previous reset, so they accumulate over the whole day.
 * Setting changes raise SettingsChanged for whoever persists them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection.Emit;
using Health.SystemHelper;
using Prism.Mvvm;

namespace Health.Model
{
    public class BreakTimerModel : BindableBase
    {
        private DateTime ResetTime { get; set; }
        private DateTime _Tstart;
        public DateTime Tstart
        {
            get { return _Tstart; }
            set
            {
                // The supplied value is ignored for daily-limit timers; ResetTime minus one day is
                // the most recent 02:00 reset.
                if (IsDailyLimit)
                {
                    _Tstart = ResetTime.AddDays(-1);
                }
                else
                {
                    _Tstart = value;
                }
            }
        }

        public TimingModel Interval { get; set; }

        public TimingModel Duration { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }

        private bool _IsEnabled;

        public bool IsEnabled

        {

            get { return _IsEnabled; }
            set
            {
                SetProperty(ref _IsEnabled, value);
                // Raised on every set, even when the value is unchanged.
                RequestSave();
            }
        }

        private bool _IsArmed;
        public bool IsArmed
        {
            get { return _IsArmed; }
            set
            {
                _IsArmed = value;
            }
        }

        public bool HasDuration { get; set; }

        public bool IsDailyLimit { get; set; }

        private int activeTime;

        public int ActiveTime
        {
            get { return activeTime; }
            set { SetProperty(ref activeTime, value); }
        }

        private int restTime;

        public int RestTime
        {
            get { return restTime; }
            set { SetProperty(ref restTime, value); }
        }

        public bool ShowIntervalSeconds { get; set; }

        public event EventHandler SettingsChanged;

        public BreakTimerModel(TimingModel interval, TimingModel duration)
        {
            RestartTimers();
            HasDuration = true;
            ShowIntervalSeconds = true;
            // Copies are taken so that editing this timer's settings does not change the passed-in
            // models.
            Interval = interval.Copy();
            Duration = duration.Copy();
            Interval.PropertyChanged += Interval_PropertyChanged;
            Duration.PropertyChanged += Duration_PropertyChanged;
        }

        private void RequestSave()
        {
            SettingsChanged?.Invoke(this, null);
        }

        private void Duration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           UpdateCompareTime();
            RaisePropertyChanged("Duration");
            RequestSave();
        }

        private void Interval_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateCompareTime();
            RaisePropertyChanged("Interval");
            RequestSave();
        }

        public void UpdateCompareTime()
        {
            // Places Tstart one interval plus one break length in the past, e.g. 900 + 300 s puts
            // it 20 minutes back, so recent stored activity counts toward the new settings at
            // once.
            double elapsed = Interval.Timeout + Duration.Timeout;
            RestartTimers();
            Tstart = TimeUtils.Now() - TimeSpan.FromSeconds(elapsed);
        }

        public void GroomCompareTime()
        {
            if (TimeUtils.Now() >= ResetTime)
            {
                RestartTimers();
            }
        }

        /// <summary>
        /// Clears the counters, rearms, and sets ResetTime to the next 02:00. Example: at 14:00 the
        /// candidate is tomorrow 02:00, 12 hours away, and is kept. At 01:30, tomorrow 02:00 is
        /// 24.5 hours away, so today 02:00 is used.
        /// </summary>
        private void RestartTimers()
        {
            RestTime = 0;
            ActiveTime = 0;
            IsArmed = true;
            ResetTime = TimeUtils.Now();
            ResetTime = ResetTime.AddDays(1);
            var reset = new TimeSpan(2, 0, 0);
            ResetTime = new DateTime(ResetTime.Year, ResetTime.Month, ResetTime.Day, reset.Hours,reset.Minutes, reset.Seconds);

            if (ResetTime - TimeUtils.Now() > TimeSpan.FromHours(24))
            {
               
                var rt = TimeUtils.Now();
                ResetTime = new DateTime(rt.Year, rt.Month, rt.Day, reset.Hours, reset.Minutes, reset.Seconds);
            }
            // Assigned after ResetTime so a daily-limit timer picks up the new reset point.
            Tstart = TimeUtils.Now();
        }
     
    }
}
