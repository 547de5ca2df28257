/*
 * Samples user activity every ten seconds and raises break requests when a timer's active time
 * reaches its interval. Keyboard and mouse hooks only move a last-activity mark. A periodic timer
 * starts a worker thread that turns the gap since that mark into a rest or active UsageChunk.
 * While HealthControl is enabled, the worker stores the chunk in the shared StatisticsDb and
 * recomputes active and rest seconds for every BreakTimerModel from the stored chunks. Break
 * requests are posted to the WPF dispatcher. Construct, then call Register to start sampling and
 * Close to unhook and release the timer and database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Health.Model;
using Health.SystemHelper;
using log4net;
using Application = System.Windows.Application;
using log4net.Core;

namespace Health.Logic
{
    /// <summary>
    /// Options for HealthLogic; HasLog defaults to true and is checked only for the startup version
    /// message, not for the per-tick log lines.
    /// </summary>
    public class HealthLogicFlags
    {
        public bool HasLog = true;

        public HealthLogicFlags()
        {
            
        }
    }

    public class HealthLogic
    {
        /// <summary>
        /// Seconds that one stored chunk stands for, and the tick length; a chunk count times this
        /// gives seconds, e.g. 90 active chunks is 900 s.
        /// </summary>
        public const int ActivityStep = 10;
        /// <summary>
        /// Active seconds (two chunks) needed before Process looks for the start of a consecutive
        /// activity run to anchor the rest count.
        /// </summary>
        public const int SignificantActivityThreshold = 20;

        private static readonly ILog Log =
    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private LowLevelHooks lowLevelHooks;
        private Stopwatch clock;
        private Timer reportTimer;
        private BreakTimerModel[] TimerModels;
        /// <summary>
        /// Static, so it is shared by every HealthLogic instance and replaced by each constructor
        /// call.
        /// </summary>
        public static StatisticsDb db;
        private HealthControl healthControl;
        private HealthLogicFlags flags;
        /// <summary>
        /// Stopwatch reading of the last recorded input; it starts at construction time, so ticks
        /// in the first ten seconds count as active.
        /// </summary>
        private TimeSpan lastActivity { get; set; }

        public event EventHandler<HealthTimerArgs> OnBreakRequest;
        public HealthLogic(BreakTimerModel[] timerModels, HealthControl _healthControl)
        {
            Constructor(timerModels, _healthControl, new HealthLogicFlags());
        }

        public HealthLogic(BreakTimerModel[] timerModels, HealthControl _healthControl, HealthLogicFlags _flags)
        {
            Constructor(timerModels, _healthControl, _flags);
        }

        private void Constructor(BreakTimerModel[] timerModels, HealthControl _healthControl, HealthLogicFlags _flags)
        {
            lowLevelHooks = new LowLevelHooks();
            clock = Stopwatch.StartNew();
            TimerModels = timerModels;
            healthControl = _healthControl;
            lastActivity = clock.Elapsed;
            flags = _flags;
           
            if (flags.HasLog)
            {
                Log.Info("Starting Health DLL:" +  Assembly.GetExecutingAssembly().GetName().Version);
            }
            string localApp = Environment.GetEnvironmentVariable("LOCALAPPDATA");
            localApp = localApp + "\\Telbedex\\ProPointDriver\\stats3.db";
            // If opening or preparing the database throws, the file is deleted and recreated
            // empty, so stored history is lost.
            try
            {
                db = new StatisticsDb(localApp);
            }
            catch (Exception)
            {
                db?.Dispose();
                File.Delete(localApp);
                db = new StatisticsDb(localApp);
            }
        }
      
        /// <summary>
        /// Posts the event asynchronously to the UI thread so handlers can touch WPF objects;
        /// without a current Application no event is raised.
        /// </summary>
        private void ExecuteBreakRequest(HealthTimerArgs args)
        {
            Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
                OnBreakRequest?.Invoke(this, args);
            
            }));
        }

        /// <summary>
        /// The report timer first fires after ten seconds and then every ten seconds. Handlers are
        /// attached either way; only installing the system hooks depends on haveHooks.
        /// </summary>
        public void Register(bool haveHooks = true)
        {
            const int time = 10000;
            reportTimer = new Timer(ReportTimerCallback, null, time, time);
            if (haveHooks)
            {
                lowLevelHooks.Register();
            }
            
            lowLevelHooks.OnMouse += LowLevelHooks_OnMouse;
            lowLevelHooks.OnKeyPressed += LowLevelHooks_OnKeyPressed;
            
        }

        public void Close()
        {
            lowLevelHooks.OnMouse -= LowLevelHooks_OnMouse;
            lowLevelHooks.OnKeyPressed -= LowLevelHooks_OnKeyPressed;
            reportTimer?.Dispose();
            lowLevelHooks?.Dispose();
            db?.Dispose();
        }

        /// <summary>
        /// Stores the chunk, then for each timer counts active chunks since its Tstart. Example
        /// with a 900 s interval: 90 active chunks give 900 s, which reaches Interval.Timeout and
        /// restarts the window. If the timer is enabled and armed, it also requests a break that
        /// carries the current RestTime.
        /// </summary>
        void Process(UsageChunk chunk)
        {
            db.AddChunk(chunk);
            foreach (var timerModel in TimerModels)
            {
                // Runs first so a timer past its daily reset time starts fresh before it is
                // counted.
                timerModel.GroomCompareTime();

                var tstart = timerModel.Tstart;
                var activeSeconds =  db.ActiveCount(tstart) * ActivityStep;
                var tEnd = TimeUtils.Now();
                // With at least two active chunks, rest is counted from the start of the first run
                // of two consecutive active rows rather than from now; RestCount only counts
                // chunks after tEnd.
                if (activeSeconds >= SignificantActivityThreshold)
                {
                    var tChunk = db.GetTime_FromLastMovement(tstart, 2);
                    if (tChunk != tstart)
                    {
                        tEnd = tChunk;
                    }
                }
              
                timerModel.ActiveTime = activeSeconds;
                timerModel.RestTime = db.RestCount(tEnd) * ActivityStep;

                var restOffset = timerModel.RestTime;

                if (activeSeconds >= timerModel.Interval.Timeout)
                {
                    // Setting Tstart restarts the counting window; for daily-limit timers the
                    // setter pins it to the previous reset time instead.
                    timerModel.Tstart = TimeUtils.Now();
                    HealthTimerArgs args = new HealthTimerArgs(timerModel, restOffset);
                    if ((timerModel.IsEnabled) && (timerModel.IsArmed))
                    {
                        ExecuteBreakRequest(args);
                        // Daily-limit timers fire once and stay disarmed until RestartTimers
                        // rearms them at the next reset.
                        if (timerModel.IsDailyLimit)
                        {
                            timerModel.IsArmed = false;
                        }
                    }
                }
            }
        }

        Thread t;
        /// <summary>
        /// Joining the previous worker before starting the next keeps Process runs from
        /// overlapping; while one is slow, the timer callback thread waits.
        /// </summary>
        void ReportTimerCallback(object state)
        {
            t?.Join();
            t = new Thread(TimerCallback);
            t.Start();
        }

        void TimerCallback()
        {
            try
            {
                var chunk = new UsageChunk();
                // A chunk is rest only when the last recorded input mark is more than ActivityStep
                // seconds old.
                if ((clock.Elapsed - lastActivity).TotalSeconds > ActivityStep)
                {
                    chunk.IsRest = true;
                }
                else
                {
                    chunk.IsRest = false;
                }
                Log.Info(string.Format("Update: IsRest: {0}, Time:{1}", chunk.IsRest, chunk.TStamp));
                // Chunks are neither stored nor processed while HealthControl is disabled; the log
                // line is written either way.
                if (healthControl.IsEnabled)
                {
                    Process(chunk);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so a failing tick does not leave an
                // unhandled exception on the worker thread.
                Log.Error(ex.Message);
                Log.Error(ex.StackTrace);
                Log.Error(ex.InnerException);
            }
        }
      
        /// <summary>
        /// The mark moves only when the previous one is over ActivityStep seconds old, so it is
        /// updated at most once per such window however much input arrives.
        /// </summary>
        private void LowLevelHooks_OnKeyPressed(object sender, KeyPressedArgs e)
        {
            if ((clock.Elapsed - lastActivity).TotalSeconds > ActivityStep)
            {
                lastActivity = clock.Elapsed; 
            }
        }

        /// <summary>
        /// Same throttled update as for key presses.
        /// </summary>
        private void LowLevelHooks_OnMouse(object sender, MouseHookArgs e)
        {
            if ((clock.Elapsed - lastActivity).TotalSeconds > ActivityStep)
            {
                lastActivity = clock.Elapsed;
            }
        }
    }
}
