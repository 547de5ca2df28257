/*
 * Tests the Health logic and view models. StatisticsDb stores time-stamped active or rest slices
 * in a file in the temporary folder, and the tests check its counts, its time lookups and its
 * pruning on open. BreakTimerModel is checked for its compare time, its daily reset and its
 * re-arming. HealthViewModel is checked for saving settings, restoring defaults and formatting
 * times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Health.Logic;
using Health.Model;
using Health.SystemHelper;
using Health.ViewModels;
using Xunit;

namespace Tests
{
    public class StatisticsDbTests : TempFolder
    {
        /// <summary>
        /// Every opened database, disposed in Dispose before the base class removes the folder.
        /// </summary>
        private readonly List<StatisticsDb> _Opened = new List<StatisticsDb>();

        private StatisticsDb Open()
        {
            // Always the same file, so opening again after Dispose sees the stored slices, as the
            // pruning test needs.
            StatisticsDb db = new StatisticsDb(Path.Combine(Folder, "stats.db"));
            _Opened.Add(db);
            return db;
        }

        private static void Add(StatisticsDb db, bool rest, DateTime stamp)
        {
            db.AddChunk(new UsageChunk { IsRest = rest, TStamp = stamp });
        }

        /// <summary>
        /// Slices 10 minutes ago (active), 9 (rest) and 8 (active).
        /// </summary>
        private StatisticsDb OpenWithActiveRestActive(DateTime now)
        {
            StatisticsDb db = Open();
            Add(db, false, now.AddMinutes(-10));
            Add(db, true, now.AddMinutes(-9));
            Add(db, false, now.AddMinutes(-8));
            return db;
        }

        /// <summary>
        /// Stamps are stored to the second; the tests use whole seconds.
        /// </summary>
        private static DateTime Now()
        {
            DateTime now = TimeUtils.Now();
            // Drops the fraction of a second: 12:00:05.7 becomes 12:00:05.
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }

        [Fact]
        public void CountsTakeOnlySlicesAfterSinceUpToNow()
        {
            StatisticsDb db = Open();
            DateTime now = Now();
            Add(db, false, now.AddMinutes(-10));
            Add(db, false, now.AddMinutes(-5));
            Add(db, true, now.AddMinutes(-4));
            Add(db, true, now.AddMinutes(-3));
            Add(db, false, now.AddMinutes(-2));
            Add(db, false, now.AddMinutes(5));

            // Counts take slices stamped after since and not after now. From an hour back, the
            // active slices at -10, -5 and -2 count, but not the one at +5, giving 3. From -10,
            // the slice at -10 itself is excluded, giving 2. Rest from -5 gives -4 and -3; rest
            // from -4 gives only -3.
            Assert.Equal(3, db.ActiveCount(now.AddHours(-1)));
            Assert.Equal(2, db.ActiveCount(now.AddMinutes(-10)));
            Assert.Equal(2, db.RestCount(now.AddMinutes(-5)));
            Assert.Equal(1, db.RestCount(now.AddMinutes(-4)));
        }

        [Fact]
        public void LastMovementIsTheStartOfTheFirstRunOfConsecutiveActiveSlices()
        {
            DateTime now = Now();
            DateTime since = now.AddMinutes(-20);
            StatisticsDb db = OpenWithActiveRestActive(now);
            Add(db, false, now.AddMinutes(-7));
            Add(db, false, now.AddMinutes(-6));

            // The slices are A at -10, R at -9, then A at -8, -7 and -6. A run of 1 starts at -10;
            // runs of 2 and 3 first start at -8; no run of 4 exists, so since is returned; from
            // now there are no slices, so now is returned.
            Assert.Equal(now.AddMinutes(-10), db.GetTime_FromLastMovement(since, 1));
            Assert.Equal(now.AddMinutes(-8), db.GetTime_FromLastMovement(since, 2));
            Assert.Equal(now.AddMinutes(-8), db.GetTime_FromLastMovement(since, 3));
            Assert.Equal(since, db.GetTime_FromLastMovement(since, 4));
            Assert.Equal(now, db.GetTime_FromLastMovement(now, 1));
        }

        [Fact]
        public void ActivityIndexOffsetIsTheStampOfThatActiveSlice()
        {
            DateTime now = Now();
            DateTime since = now.AddMinutes(-20);
            StatisticsDb db = OpenWithActiveRestActive(now);

            // The n-th active slice after since, counted from 1: 1 gives -10 and 2 gives -8, while
            // 3 (no such slice) and 0 give since.
            Assert.Equal(now.AddMinutes(-10), db.GetActivityIndexOffset(since, 1));
            Assert.Equal(now.AddMinutes(-8), db.GetActivityIndexOffset(since, 2));
            Assert.Equal(since, db.GetActivityIndexOffset(since, 3));
            Assert.Equal(since, db.GetActivityIndexOffset(since, 0));
        }

        [Fact]
        public void OpeningPrunesFutureAndWeekOldSlices()
        {
            StatisticsDb db = Open();
            DateTime now = Now();
            // Reopening keeps only the slice 6 days old: one active slice since -9 days, and the
            // first active slice from now is now itself because the slice an hour ahead is gone.
            Add(db, false, now.AddDays(-8));
            Add(db, false, now.AddDays(-6));
            Add(db, false, now.AddHours(1));
            db.Dispose();

            StatisticsDb reopened = Open();

            Assert.Equal(1, reopened.ActiveCount(now.AddDays(-9)));
            Assert.Equal(now.AddDays(-6), reopened.GetActivityIndexOffset(now.AddDays(-9), 1));
            Assert.Equal(now, reopened.GetActivityIndexOffset(now, 1));
        }

        public override void Dispose()
        {
            foreach (StatisticsDb db in _Opened)
                db.Dispose();
            base.Dispose();
        }
    }

    public class BreakTimerModelTests
    {
        private static BreakTimerModel Timer(int index)
        {
            // Builds the timer from the default interval and duration at that index.
            return new BreakTimerModel(DefaultTimes.IntervalTimes[index], DefaultTimes.DurationTimes[index]);
        }

        [Fact]
        public void CompareTimeIsIntervalPlusDurationInThePast()
        {
            BreakTimerModel timer = Timer(0);
            timer.ActiveTime = 40;

            DateTime before = TimeUtils.Now();
            timer.UpdateCompareTime();
            DateTime after = TimeUtils.Now();

            // The test expects the first default pair to be 900 s and 90 s; Tstart moves that far
            // into the past and ActiveTime is reset to 0. before and after bracket the call's own
            // reading of the clock.
            TimeSpan back = TimeSpan.FromSeconds(900 + 90);
            Assert.InRange(timer.Tstart, before - back, after - back);
            Assert.Equal(0, timer.ActiveTime);
        }

        [Fact]
        public void DailyLimitCountsFromTheLastResetWhateverIsAssigned()
        {
            BreakTimerModel timer = Timer(2);
            timer.IsDailyLimit = true;

            // For a daily limit the assigned value is ignored and Tstart reads as the last 02:00
            // reset.
            timer.Tstart = new DateTime(2000, 1, 1);

            DateTime now = TimeUtils.Now();
            // At 10:00 the reset moves to tomorrow 02:00, and one day back gives today 02:00; at
            // 01:30 today's 02:00 is still ahead, so the expected value is yesterday 02:00.
            DateTime reset = now.Date.AddHours(2);
            if (now >= reset)
                reset = reset.AddDays(1);
            Assert.Equal(reset.AddDays(-1), timer.Tstart);
        }

        [Fact]
        public void GroomingReArmsAndClearsCountsOnlyOnceTheResetHasPassed()
        {
            BreakTimerModel timer = Timer(2);
            timer.IsArmed = false;
            timer.ActiveTime = 50;
            timer.RestTime = 20;

            timer.GroomCompareTime();
            Assert.False(timer.IsArmed);
            Assert.Equal(50, timer.ActiveTime);

            // ResetTime is non-public, so it is set by reflection to one second ago to pass the
            // reset without waiting.
            typeof(BreakTimerModel).GetProperty("ResetTime", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(timer, TimeUtils.Now().AddSeconds(-1));
            timer.GroomCompareTime();

            Assert.True(timer.IsArmed);
            Assert.Equal(0, timer.ActiveTime);
            Assert.Equal(0, timer.RestTime);
        }
    }

    /// <summary>
    /// The view models as the control panel creates them. They share the user settings, so the
    /// tests of this class put the defaults back when done.
    /// </summary>
    public class HealthViewModelTests : IDisposable
    {
        private static readonly List<string> Names = new List<string> { "Micro rest", "Rest break", "Daily limit" };

        /// <summary>
        /// Built again for each test; the changes it makes are saved to the user settings.
        /// </summary>
        private readonly HealthViewModel _ViewModel = new HealthViewModel(Names, Names);

        [Fact]
        public void ChangedIntervalIsSavedAndReadBackByANewViewModel()
        {
            // Picks a value that differs from the current one, 600 unless it is already 600, so
            // the saved change can be seen.
            double interval = _ViewModel.TimerViewModels[1].Interval.Timeout == 600 ? 1200 : 600;
            _ViewModel.TimerViewModels[1].Interval.Timeout = interval;
            // StateIndex 0 disables the first timer, which the reloaded model reports as IsEnabled
            // false.
            _ViewModel.TimerViewModels[0].StateIndex = 0;

            // A new view model, which reads back the settings saved by the changes above.
            HealthViewModel reloaded = new HealthViewModel(Names);

            Assert.Equal(interval, reloaded.TimerViewModels[1].Interval.Timeout);
            Assert.False(reloaded.breakTimers[0].IsEnabled);
            Assert.Equal("Rest break", reloaded.TimerViewModels[1].Name);
        }

        [Fact]
        public void RestoreDefaultsPutsEveryTimerBack()
        {
            foreach (BreakTimerViewModel timer in _ViewModel.TimerViewModels)
            {
                timer.Interval.Timeout = 123;
                timer.Duration.Timeout = 45;
            }

            _ViewModel.RestoreDefaultCommand.Execute(null);

            Assert.Equal(DefaultTimes.IntervalTimes.Select(t => t.Timeout), _ViewModel.TimerViewModels.Select(t => t.Interval.Timeout));
            Assert.Equal(DefaultTimes.DurationTimes.Select(t => t.Timeout), _ViewModel.TimerViewModels.Select(t => t.Duration.Timeout));
        }

        [Fact]
        public void TimeStrings()
        {
            BreakTimerViewModel micro = _ViewModel.TimerViewModels[0];
            // Traced: 3725 s shows as 1h 02m 05s and 125 s as 2m 05s. 3725 - 3700 leaves 25 s of
            // interval, a rest of 200 against 125 shows 0m 00s, and 3700 s elapsed shows as 1h 01m
            // 40s. The rest timer shows its interval without seconds.
            micro.Interval.Timeout = 3725;
            micro.Duration.Timeout = 125;
            micro.BreakTimer.ActiveTime = 3700;
            micro.BreakTimer.RestTime = 200;

            Assert.Equal("1h 02m 05s", micro.IntervalTimeString);
            Assert.Equal("2m 05s", micro.DurationTimeString);
            Assert.Equal("0m 25s", micro.OutstandingIntervalString);
            Assert.Equal("0m 00s", micro.OutstandingRestString);
            Assert.Equal("1h 01m 40s", micro.ElapsedTimeString);

            BreakTimerViewModel rest = _ViewModel.TimerViewModels[1];
            rest.Interval.Timeout = 3725;
            Assert.Equal("1h 02m", rest.IntervalTimeString);
        }

        /// <summary>
        /// Puts back the default times and sets StateIndex 1 on every timer, so the shared settings
        /// are as before for later tests.
        /// </summary>
        public void Dispose()
        {
            _ViewModel.RestoreDefaultCommand.Execute(null);
            foreach (BreakTimerViewModel timer in _ViewModel.TimerViewModels)
                timer.StateIndex = 1;
        }
    }
}
