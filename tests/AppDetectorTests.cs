using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AppDetector;
using Xunit;
using static AppDetector.AppDetection;

namespace Tests
{
    /// <summary>
    /// One AppDetection for the class: its monitor polls every 2.5 s, and Shutdown waits for a poll.
    /// The desktop stand-in reads the foreground window from the file that its variable names.
    /// </summary>
    public sealed class DetectorFixture : IDisposable
    {
        /// <summary>
        /// Shared by every test in AppDetectionTests, and no test unregisters its items, so items
        /// from earlier tests stay registered.
        /// </summary>
        public readonly AppDetection Detector;
        /// <summary>
        /// Filled by the event handler and read by the test thread, so every access locks the list
        /// itself; tests tell their events apart by item.
        /// </summary>
        public readonly List<AppStateChangedEventArgs> Events = new List<AppStateChangedEventArgs>();

        public DetectorFixture()
        {
            Detector = new AppDetection();
            // Subscribed once in the constructor, before any test registers an item, so no change
            // for any item is missed.
            Detector.ApplicationStateChanged += (sender, e) => { lock (Events) Events.Add(e); };
        }

        public void SetForeground(string title)
        {
            // Using this process's id makes the faked foreground window belong to the test host,
            // which is why detected items take OwnProcess as their process name.
            File.WriteAllText(NativeStubs.ForegroundFile, Environment.ProcessId + "\n" + title + "\n");
        }

        /// <summary>
        /// Waits up to two polls for the item's next state change after the ones already seen.
        /// </summary>
        public ProcessState? WaitFor(DetectionParameters item, int seen)
        {
            // seen is the zero-based index of the wanted change: after Started and LostFocus have
            // been recorded, WaitFor(item, 2) returns the third state, or null after 6 s, which
            // then fails the caller's Assert.Equal.
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 6000)
            {
                lock (Events)
                {
                    var states = Events.Where(e => e.item == item).Select(e => e.State).ToList();
                    if (states.Count > seen)
                        return states[seen];
                }
                // Sleeping after the lock is released lets the handler add events meanwhile.
                Thread.Sleep(50);
            }
            return null;
        }

        public void Dispose()
        {
            Detector.Shutdown();
            File.Delete(NativeStubs.ForegroundFile);
        }
    }

    public class AppDetectionTests : IClassFixture<DetectorFixture>
    {
        private readonly DetectorFixture _Fixture;
        /// <summary>
        /// The process that SetForeground's id points at, so it is the name detection copies into
        /// matched items.
        /// </summary>
        private static readonly string OwnProcess = Process.GetCurrentProcess().ProcessName;

        public AppDetectionTests(DetectorFixture fixture)
        {
            _Fixture = fixture;
        }

        /// <summary>
        /// partial defaults to true, so titles match as substrings unless false is passed; a null
        /// processName lets the title alone decide the match.
        /// </summary>
        private static DetectionParameters Item(string title, string processName = null, bool partial = true)
        {
            return new DetectionParameters { MainWindowTitle = title, ProcessName = processName, MatchPartialTitle = partial };
        }

        [Fact]
        public void RegisteredTitleInFrontStartsThenLosesAndRegainsFocus()
        {
            DetectionParameters item = Item("Slides");
            // The title is in front before registration, so the first report for the item is
            // Started, and later title changes give LostFocus and then GotFocus.
            _Fixture.SetForeground("Deck - Slides");
            _Fixture.Detector.RegisterDetectionItem(item);

            Assert.Equal(ProcessState.eProcessStarted, _Fixture.WaitFor(item, 0));
            Assert.Equal(OwnProcess, item.ProcessName);

            _Fixture.SetForeground("Terminal");
            Assert.Equal(ProcessState.eProcessLostFocus, _Fixture.WaitFor(item, 1));

            _Fixture.SetForeground("Deck - Slides");
            Assert.Equal(ProcessState.eProcessGotFocus, _Fixture.WaitFor(item, 2));
        }

        [Fact]
        public void RegisteringReplacesEntriesByProcessNameAndByTitleSubstring()
        {
            // byName and sameName share a process name, and "Gamma Notepad" contains "Notepad", so
            // registering sameName and shortTitle replaces the earlier entries. The foreground
            // title contains all four titles, so replacement is the only reason byName and
            // longTitle raise nothing.
            DetectionParameters byName = Item("Alpha", OwnProcess);
            DetectionParameters sameName = Item("Beta", OwnProcess);
            DetectionParameters longTitle = Item("Gamma Notepad");
            DetectionParameters shortTitle = Item("Notepad");
            foreach (DetectionParameters item in new[] { byName, sameName, longTitle, shortTitle })
                _Fixture.Detector.RegisterDetectionItem(item);

            _Fixture.SetForeground("Alpha Beta Gamma Notepad");

            Assert.Equal(ProcessState.eProcessStarted, _Fixture.WaitFor(sameName, 0));
            Assert.Equal(ProcessState.eProcessStarted, _Fixture.WaitFor(shortTitle, 0));
            lock (_Fixture.Events)
                Assert.DoesNotContain(_Fixture.Events, e => e.item == byName || e.item == longTitle);
        }

        [Fact]
        public void HandlerMayRegisterAnItemWhileThePollRaisesEvents()
        {
            DetectionParameters first = Item("Report");
            DetectionParameters second = Item("Summary");
            // Registers second from inside the event raised for first, so the detector must accept
            // a registration while a poll is raising events; the handler is removed once first is
            // seen.
            AppDetection.ApplicationStateChangedEventHandler handler = (sender, e) => { if (e.item == first) _Fixture.Detector.RegisterDetectionItem(second); };
            _Fixture.Detector.ApplicationStateChanged += handler;
            _Fixture.SetForeground("Report Summary");
            _Fixture.Detector.RegisterDetectionItem(first);

            Assert.Equal(ProcessState.eProcessStarted, _Fixture.WaitFor(first, 0));
            _Fixture.Detector.ApplicationStateChanged -= handler;
            Assert.Equal(ProcessState.eProcessStarted, _Fixture.WaitFor(second, 0));
        }

        [Fact]
        public void ItemIsDetectedWithNoHandlerSubscribed()
        {
            // A separate detector with no handler subscribed, so a state change must be raised
            // without throwing when nobody listens; Shutdown in finally stops it even if the
            // assert fails.
            AppDetection detector = new AppDetection();
            DetectionParameters item = Item("Doc");
            try
            {
                detector.FindDetectionItem(item, "Doc 1", "reader");
                Assert.Equal(DetectionParameters.eState.eForeground, item.State);
            }
            finally
            {
                detector.Shutdown();
            }
        }

        [Fact]
        public void TitleMatchIsExactOrContains()
        {
            // An exact match is whole and case-sensitive ("notepad" fails); a partial match
            // accepts the title anywhere in the window title.
            Assert.True(Item("Notepad", partial: false).IsTitleMatch("Notepad"));
            Assert.False(Item("Notepad", partial: false).IsTitleMatch("Notepad - a.txt"));
            Assert.False(Item("Notepad", partial: false).IsTitleMatch("notepad"));
            Assert.True(Item("Notepad").IsTitleMatch("a.txt - Notepad"));
            Assert.False(Item("Notepad").IsTitleMatch("Editor"));
        }

        [Fact]
        public void ProcessNameDecidesTheMatchAndExplorerIsIgnoredWithoutOne()
        {
            // A named item matches only when the process name is equal. An unnamed item skips
            // "explorer" even if the title fits, and on a match it takes the process name, here
            // "reader".
            DetectionParameters named = Item("Doc", "writer");
            _Fixture.Detector.FindDetectionItem(named, "Doc 1", "reader");
            Assert.Equal(DetectionParameters.eState.eInactive, named.State);
            _Fixture.Detector.FindDetectionItem(named, "Doc 1", "writer");
            Assert.Equal(DetectionParameters.eState.eForeground, named.State);

            DetectionParameters unnamed = Item("Doc");
            _Fixture.Detector.FindDetectionItem(unnamed, "Doc 1", "explorer");
            Assert.Equal(DetectionParameters.eState.eInactive, unnamed.State);
            _Fixture.Detector.FindDetectionItem(unnamed, "Doc 1", "reader");
            Assert.Equal(DetectionParameters.eState.eForeground, unnamed.State);
            Assert.Equal("reader", unnamed.ProcessName);
        }

        [Fact]
        public void RunningItemWhoseProcessEndedStops()
        {
            // The item starts as Running with a process that is not running. A call whose title
            // does not match makes it Inactive, raising the event while ProcessName still holds
            // the old name, and only then clears the name.
            DetectionParameters item = Item("Doc", "no-such-process-g4");
            item.State = DetectionParameters.eState.eRunning;
            string nameAtEvent = null;
            AppDetection.ApplicationStateChangedEventHandler handler = (sender, e) => { if (e.item == item) nameAtEvent = e.item.ProcessName; };
            _Fixture.Detector.ApplicationStateChanged += handler;

            _Fixture.Detector.FindDetectionItem(item, "Other", "reader");
            _Fixture.Detector.ApplicationStateChanged -= handler;

            Assert.Equal(DetectionParameters.eState.eInactive, item.State);
            Assert.Equal("no-such-process-g4", nameAtEvent);
            Assert.Null(item.ProcessName);
        }

        [Fact]
        public void ApplicationIsOpenByNameAndPathMustMatchTheMainModule()
        {
            Assert.True(_Fixture.Detector.IsApplicationOpen(OwnProcess));
            Assert.True(_Fixture.Detector.IsProcessRunning(OwnProcess));
            Assert.False(_Fixture.Detector.IsApplicationOpen(null));
            Assert.False(_Fixture.Detector.IsApplicationOpen("no-such-process-g4"));

            // Without the second argument a path counts only by its process name, so a path in
            // another folder still reports open; with true it must be the main module's own file.
            string elsewhere = @"C:\Elsewhere\" + OwnProcess + ".exe";
            Assert.True(_Fixture.Detector.IsApplicationOpen(elsewhere));
            Assert.False(_Fixture.Detector.IsApplicationOpen(elsewhere, true));
        }
    }
}
