/*
 * Builds the three break timers (micro rest, rest break, daily limit), each as a BreakTimerModel
 * paired with a BreakTimerViewModel. It then loads their enabled flags and timeouts from
 * application settings. Each model's SettingsChanged event saves all settings back, but only once
 * loading has finished. RestoreDefaultCommand runs every timer view model's own restore command,
 * and the finalizer saves the settings again.
 */
using Health.Model;
using Health.Util;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Health.ViewModels
{
    public class HealthViewModel : BindableBase
    {
        /// <summary>
        /// Stays false until LoadSettings completes. The SettingsChanged handler checks it before
        /// saving.
        /// </summary>
        private bool IsLoaded = false;
        public RelayCommand RestoreDefaultCommand { get; set; }

        /// <summary>
        /// A list of steps corresponding with each timer
        /// </summary>
        private static readonly TimerParams[] StepSizes = new TimerParams[(int)eTimers.NUM_TIMERS]
        {
            new TimerParams(60, 5),
            new TimerParams(60, 30),    // Rest timer durations can be suggested in 30 second steps
            new TimerParams(10*60, 30)
        };

        /// <summary>
        /// Holds the interval and duration step sizes handed to each BreakTimerViewModel.
        /// </summary>
        private struct TimerParams
        {
            public double IntervalStepSize;
            public double DurationStepSize;
            public TimerParams(double stepSize, double stepSizeDuration)
            {
                IntervalStepSize = stepSize;
                DurationStepSize = stepSizeDuration;
            }
        }
        /// <summary>
        /// These values index the timer arrays, StepSizes and the default time tables, so their
        /// order must match all of them. NUM_TIMERS is the count, 3.
        /// </summary>
        public enum eTimers
        {
            MICROREST = 0,
            RESTBREAK,
            DAILYLIMIT,
            NUM_TIMERS
        }

        public HealthControl healthControl { get; set; }

        public BreakTimerViewModel[] TimerViewModels { get; set; }
        public BreakTimerModel[] breakTimers { get; private set; }

        public HealthViewModel(List<string> timerNames, List<string> timerDesc = null)
        {
            TimerViewModels = new BreakTimerViewModel[(int)eTimers.NUM_TIMERS];
            breakTimers = new BreakTimerModel[(int)eTimers.NUM_TIMERS];
            // timerNames must have at least NUM_TIMERS entries, and so must timerDesc when it is
            // given, or the indexing throws.
            for (int i = 0; i < (int)eTimers.NUM_TIMERS; ++i)
            {
                breakTimers[i] = new BreakTimerModel(DefaultTimes.IntervalTimes[i], DefaultTimes.DurationTimes[i]);
                breakTimers[i].Interval.Name = timerNames[i];
                breakTimers[i].Duration.Name = timerNames[i];
                breakTimers[i].Name = timerNames[i];
                if (timerDesc != null)
                    breakTimers[i].Description = timerDesc[i];

                // The handler is subscribed before LoadSettings runs, but IsLoaded keeps it from
                // saving until loading ends.
                breakTimers[i].SettingsChanged += HealthViewModel_SettingsChanged;
                breakTimers[i].UpdateCompareTime();
                TimerViewModels[i] = new BreakTimerViewModel((eTimers)i, breakTimers[i], StepSizes[i].IntervalStepSize, StepSizes[i].DurationStepSize);
            }

            // These per-timer flags are set after the view models are built. The rest break
            // interval then displays without seconds, and the daily limit has no duration.
            breakTimers[(int)eTimers.RESTBREAK].ShowIntervalSeconds = false;

            breakTimers[(int)eTimers.DAILYLIMIT].HasDuration = false;
            breakTimers[(int)eTimers.DAILYLIMIT].IsDailyLimit = true;

            healthControl = new HealthControl();
            RestoreDefaultCommand = new RelayCommand(RestoreDefaults);

            LoadSettings();
        }

        void RestoreDefaults(object obj)
        {
            foreach (BreakTimerViewModel vm in TimerViewModels)
            {
                // Passes the view model's own Id, which its RestoreDefaults casts back to eTimers.
                vm.RestoreDefaultCommand.Execute(vm.Id);
            }
        }

        private void HealthViewModel_SettingsChanged(object sender, EventArgs e)
        {
            if (IsLoaded)
                SaveSettings();
        }

        private void HealthViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        ~HealthViewModel()
        {
            // A finalizer runs on the finalizer thread at a time the garbage collector picks, so
            // this saves whatever values the timers hold at that moment.
            SaveSettings();
        }

        public void LoadSettings()
        {
            // Indexes 0, 1 and 2 follow MICROREST, RESTBREAK and DAILYLIMIT.
            TimerViewModels[0].BreakTimer.IsEnabled = Properties.Health.Default.MicroState;
            TimerViewModels[0].Interval.Timeout = Properties.Health.Default.MicroInterval;
            TimerViewModels[0].Duration.Timeout = Properties.Health.Default.MicroDuration;

            TimerViewModels[1].BreakTimer.IsEnabled = Properties.Health.Default.RestState;
            TimerViewModels[1].Interval.Timeout = Properties.Health.Default.RestInterval;
            TimerViewModels[1].Duration.Timeout = Properties.Health.Default.RestDuration;

            TimerViewModels[2].BreakTimer.IsEnabled = Properties.Health.Default.DailyState;
            TimerViewModels[2].Interval.Timeout = Properties.Health.Default.DailyInterval;
            TimerViewModels[2].Duration.Timeout = Properties.Health.Default.DailyDuration;

            // Set last, so saves are allowed only after every stored value has been applied.
            IsLoaded = true;
        }

        public void SaveSettings()
        {
            Properties.Health.Default.MicroState = TimerViewModels[0].BreakTimer.IsEnabled;
            Properties.Health.Default.MicroInterval = TimerViewModels[0].Interval.Timeout;
            Properties.Health.Default.MicroDuration = TimerViewModels[0].Duration.Timeout;

            Properties.Health.Default.RestState = TimerViewModels[1].BreakTimer.IsEnabled;
            Properties.Health.Default.RestInterval = TimerViewModels[1].Interval.Timeout;
            Properties.Health.Default.RestDuration = TimerViewModels[1].Duration.Timeout;

            Properties.Health.Default.DailyState = TimerViewModels[2].BreakTimer.IsEnabled;
            Properties.Health.Default.DailyInterval = TimerViewModels[2].Interval.Timeout;
            Properties.Health.Default.DailyDuration = TimerViewModels[2].Duration.Timeout;

            // The assignments above change only the in-memory settings; Save writes them out.
            Properties.Health.Default.Save();
        }

        private void LowLevelHooks_OnKeyPressed(object sender, SystemHelper.KeyPressedArgs e)
        {

        }

        private void LowLevelHooks_OnMouse(object sender, SystemHelper.MouseHookArgs e)
        {

        }

    }
}
