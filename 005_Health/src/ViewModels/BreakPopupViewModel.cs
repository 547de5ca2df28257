/*
 * Backs a break popup that shows a title, a message and a countdown from MaxTimeout seconds.
 * StartCountdown creates a stopwatch and a timer that ticks every 100 ms. Each tick sets
 * RemainingTime to MaxTimeout minus the elapsed seconds, which also refreshes RemainingTimeString.
 * When RemainingTime reaches zero or less, StopCountdown disposes the timer and stops the
 * stopwatch.
 */
using Health.Util;
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using static Health.ViewModels.HealthViewModel;

namespace Health.ViewModels
{
    public class BreakPopupViewModel : BindableBase
    {
        /// <summary>
        /// BreakBalloon reads this flag: when it is false the popup is treated as a daily-limit
        /// notice and shows the limit tip.
        /// </summary>
        public bool m_HasProgress = false;

        public BreakPopupViewModel(string title, string message, double max, bool hasProgress = true)
        {
            Title = title;
            Message = message;
            MaxTimeout = max;
            RemainingTime = 0.0;
            m_HasProgress = hasProgress;

            ProgressVisibility = hasProgress ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility ProgressVisibility { get; set; }

        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }


        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { SetProperty(ref _Message, value); }
        }

        public string RemainingTimeString
        {
            get
            {
                TimeSpan t = TimeSpan.FromSeconds(RemainingTime);
                // Above one hour the hours are shown, so 3725 seconds gives 01:02:05. Otherwise
                // only minutes and seconds are shown, so 90 seconds gives 01:30.
                if (t.TotalSeconds > 3600)
                    return t.ToString(@"hh\:mm\:ss");
                else
                    return t.ToString(@"mm\:ss");
            }
        }

        private double _RemainingTime;
        public double RemainingTime
        {
            get { return _RemainingTime; }
            set
            {
                SetProperty(ref _RemainingTime, value);

                // RemainingTimeString has no setter of its own, so bound views are told to reread
                // it here whenever its source value changes.
                RaisePropertyChanged("RemainingTimeString");
            }

        }

        private double _MaxTimeout;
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

        /// <summary>
        /// This callback runs on a thread-pool thread, so the change notifications it triggers are
        /// raised off the UI thread.
        /// </summary>
        void TimerCb(object state)
        {
            Stopwatch stop = (Stopwatch)state;
            TimeSpan ts = stop.Elapsed;
            RemainingTime = MaxTimeout - ts.TotalSeconds;
            if (RemainingTime <= 0)
            {
                StopCountdown();
            }
        }

        public void StopCountdown()
        {
            timer?.Dispose();
            stopWatch?.Stop();
        }

        Timer timer;
        Stopwatch stopWatch;

        public void StartCountdown()
        {
            stopWatch = new Stopwatch();
            stopWatch.Restart();

            // Disposes any timer left from an earlier start before the new one is created. Start
            // then resumes the fresh stopwatch, so a repeated call restarts the countdown from
            // MaxTimeout.
            StopCountdown();

            stopWatch.Start();

            // A due time of 0 makes the first tick run at once, then one tick follows every 100
            // ms. The stopwatch is passed as the callback state.
            timer = new Timer(TimerCb, stopWatch, 0, 100);
        }
    }
}
