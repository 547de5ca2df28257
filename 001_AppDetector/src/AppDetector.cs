/*
 * Polls the foreground window every 2.5 seconds on a background thread and raises
 * ApplicationStateChanged as registered applications gain focus, lose focus or stop. Callers
 * register DetectionParameters entries, and each entry carries its own small state machine. The
 * constructor starts the polling thread at once, and Shutdown stops it. Each poll reads the
 * foreground window's title and owning process name and hands them to FindDetectionItem for every
 * entry. A static Mutex guards the lists shared with the registration methods, and events are
 * raised on the polling thread while that mutex is held.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Security.Principal;

namespace AppDetector
{
    public enum ProcessState
    {
        eProcessStarted = 0,
        eProcessStopped,
        eProcessLostFocus,
        eProcessGotFocus
    }

    public class AppStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// This is the registered entry itself, not a copy, so handlers see its State and
        /// ProcessName as they are at the moment the event fires.
        /// </summary>
        public AppDetection.DetectionParameters item { get; }
        public ProcessState State { get; }
        public AppStateChangedEventArgs(AppDetection.DetectionParameters item, ProcessState newState)
        {
            this.item = item;
            this.State = newState;
        }
    }

    public class MonitorItem
    {
        public string name;
        public ProcessState state;
        public MonitorItem() { }
        public MonitorItem(string name, ProcessState state)
        {
            this.name = name;
            this.state = state;
        }
    }

    public class AppDetection
    {
        /// <summary>
        /// Static, so every AppDetection instance shares one lock and one instance's poll blocks
        /// another instance's registration calls.
        /// </summary>
        static Mutex ListAccess = new Mutex();
        /// <summary>
        /// Each entry holds a process name and the ProcessState it had when registered.
        /// </summary>
        List<MonitorItem> processList;
        List<MonitorItem> fgList;
        List<DetectionParameters> detectionList;
        MonitorItem Foreground;
        Thread monitorThread;

        /// <summary>
        /// Read only at the top of each loop pass, so clearing it ends polling after the current
        /// pass and sleep.
        /// </summary>
        bool doDetection = true;

        public AppDetection()
        {
            Foreground = new MonitorItem();

            // The thread is created here but started only after the lists are assigned, so the
            // loop never sees a null list.
            monitorThread = new Thread(Thread_ProcessDetect);
            processList = new List<MonitorItem>();
            fgList = new List<MonitorItem>();
            detectionList = new List<DetectionParameters>();

            monitorThread.Start();
        }

        public void Shutdown()
        {
            doDetection = false;
            // Can block for up to one 2.5 second sleep plus one poll.
            monitorThread.Join();
        }

        void Thread_ProcessDetect()
        {
            while (doDetection)
            {
                ListAccess.WaitOne();
                string fgTitle = GetForegroundTitleText();
                // The process name has no extension, for example "notepad", which is the form
                // DetectionParameters.ProcessName is compared with.
                string procName = GetProcessName(GetForegroundWindow());

                // Iterates a copy because handlers run on this thread with the mutex held. Mutex
                // is reentrant, so a handler may register or remove entries without invalidating
                // this enumeration.
                foreach (DetectionParameters item in detectionList.ToList())
                    FindDetectionItem(item, fgTitle, procName);

                ListAccess.ReleaseMutex();
                // Sleeping after the release lets registration calls get the lock between polls.
                Thread.Sleep(2500);
            }
        }

        public string GetProcessName(IntPtr hWnd)
        {
            uint processID = 0;
            // A window handle maps to the id of the process that created the window.
            GetWindowThreadProcessId(hWnd, out processID);

            try
            {
                // GetProcessById throws if no process has that id, for example when it has exited,
                // and the catch then returns null.
                Process p = Process.GetProcessById((int)processID);
                if (p != null)
                {
                    return p.ProcessName;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        public bool IsProcessRunning(string imageName)
        {
            foreach (Process clsProcess in Process.GetProcessesByName(imageName))
            {
                //if the process is for the current user
                if (clsProcess.SessionId == Process.GetCurrentProcess().SessionId)
                {
                    return true;
                }
            }
            return false;
        }

        [DllImport("user32.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetForegroundWindow();

        public static string GetForegroundTitleText()
        {
            IntPtr hwnd = GetForegroundWindow();

            if(hwnd != null)
                return GetText(hwnd);

            return null;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        public class DetectionParameters
        {
            //Enum for state
            public enum eState
            {
                //No match initially found, search for match only
                eInactive,
                //Process started, monitor for detection
                eRunning,
                //Detection has been met for this process
                eForeground
            }
            /// <summary>
            /// When null, any process except explorer can satisfy the first title match, and the
            /// matching process name is then stored here.
            /// </summary>
            public string ProcessName;
            public string MainWindowTitle;
            public eState State;
            /// <summary>
            /// When true, MainWindowTitle must be non-null, because Contains rejects a null
            /// argument.
            /// </summary>
            public bool MatchPartialTitle;

            //Default constructor
            public DetectionParameters()
            {
                State = eState.eInactive;
                ProcessName = null;
                MainWindowTitle = null;
                MatchPartialTitle = false;
            }

            //Title match function, checks for full or partial match
            public bool IsTitleMatch(string title)
            {
                bool match = false;
                if(MatchPartialTitle)
                {
                    // Contains is a case-sensitive ordinal substring test, so "Edit" matches
                    // "Editor - a.txt" but not "editor".
                    if(title.Contains(MainWindowTitle))
                        match = true;
                }
                else if(title == MainWindowTitle)
                {
                    match = true;
                }

                return match;
            }
        }

        //Function to register an item for detection
        //Adds item to detectionList
        public void RegisterDetectionItem(DetectionParameters item)
        {
            // Runs as three separate lock sections: same-name removal, title removal, then the
            // add. The add comes last so the new item is never removed by its own title check.
            ListAccess.WaitOne();
            if (item.ProcessName != null)
                detectionList.RemoveAll(i => i.ProcessName == item.ProcessName);
            ListAccess.ReleaseMutex();

            RemoveDetectionItemByTitleName(item);

            ListAccess.WaitOne();
            detectionList.Add(item);
            ListAccess.ReleaseMutex();
        }

        //Function to remove item from list
        //Searches item by title rather than handle
        public void RemoveDetectionItemByTitleName(DetectionParameters item)
        {
            ListAccess.WaitOne();
            // Removes every entry whose title contains the new title. Registering "Editor" would
            // remove an existing "Text Editor" entry, while entries with a null title are kept.
            detectionList.RemoveAll(i => i.MainWindowTitle != null && item.MainWindowTitle != null && i.MainWindowTitle.Contains(item.MainWindowTitle));
            ListAccess.ReleaseMutex();
        }

        //Function to detect an item from its foreground status
        public void FindDetectionItem(DetectionParameters item, string titleText, string procName = "")
        {
            // Each call moves the entry at most one step: Inactive to Foreground, Running to
            // Foreground or Inactive, or Foreground to Running.
            switch(item.State)
            {
                case DetectionParameters.eState.eInactive:
                    bool found = false;
                    //Search for a forground window containing a title text match
                    if(item.IsTitleMatch(titleText))
                    {
                        //Ignore explorer processes
                        if (item.ProcessName == null && procName != "explorer")
                            found = true;

                        if (procName == item.ProcessName)
                            found = true;

                        if (found)
                        {
                            item.ProcessName = procName;
                            // A first detection goes straight to eForeground, because the window
                            // is in front at that moment. The event reports eProcessStarted, not
                            // eProcessGotFocus.
                            item.State = DetectionParameters.eState.eForeground;
                            ApplicationStateChanged?.Invoke(this, new AppStateChangedEventArgs(item, ProcessState.eProcessStarted));
                        }
                    }
                    break;

                case DetectionParameters.eState.eRunning:
                    // The running check comes before the title check, so a stopped process reports
                    // eProcessStopped even if a window with a matching title is in front.
                    if(!IsProcessRunning(item.ProcessName))
                    {
                        item.State = DetectionParameters.eState.eInactive;
                        ApplicationStateChanged?.Invoke(this, new AppStateChangedEventArgs(item, ProcessState.eProcessStopped));
                        // Cleared after the event so handlers still see the name. Afterwards the
                        // entry can bind to whichever non-explorer process next shows a matching
                        // title.
                        item.ProcessName = null;
                    }

                    else if(item.IsTitleMatch(titleText))
                    {
                        item.State = DetectionParameters.eState.eForeground;
                        ApplicationStateChanged?.Invoke(this, new AppStateChangedEventArgs(item, ProcessState.eProcessGotFocus));
                    }
                    break;

                case DetectionParameters.eState.eForeground:
                    if (!item.IsTitleMatch(titleText))
                    {
                        // Leaving the foreground does not check whether the process still runs;
                        // that check happens on the next poll in eRunning.
                        item.State = DetectionParameters.eState.eRunning;
                        ApplicationStateChanged?.Invoke(this, new AppStateChangedEventArgs(item, ProcessState.eProcessLostFocus));
                    }
                    break;
            }
        }

        public void RegisterForegroundName(string windowName, bool allowPartialMatch = true)
        {
            ListAccess.WaitOne();
            fgList.RemoveAll(item => item.name == windowName);
            // Replaces any earlier entry with the same name, so each window name appears at most
            // once.
            fgList.Add(new MonitorItem(windowName, ProcessState.eProcessStopped));
            ListAccess.ReleaseMutex();
        }

        public void RegisterApplicationNameForStateChange(string procName)
        {
            ListAccess.WaitOne();

            ProcessState state;
            // The initial state reflects whether a process with that name is already running in
            // this session at registration time.
            if (IsApplicationOpen(procName))
                state = ProcessState.eProcessStarted;
            else
                state = ProcessState.eProcessStopped;

            processList.RemoveAll(item => item.name == procName);
            processList.Add(new MonitorItem(procName, state));

            ListAccess.ReleaseMutex();
        }

        public event ApplicationStateChangedEventHandler ApplicationStateChanged;
        public delegate void ApplicationStateChangedEventHandler(object sender, AppStateChangedEventArgs e);

        public bool IsProcessOnThisSession(Process proc)
        {
            return proc.SessionId == Process.GetCurrentProcess().SessionId;
        }

        public bool IsApplicationOpen(string filepath, bool matchPath = false)
        {
            if (filepath == null) return false;

            var index = filepath.LastIndexOf("\\");
            var lastIndex = filepath.LastIndexOf(".") - 1;
            // Without a dot, the whole remainder after the last backslash is the name.
            if (lastIndex < 0) lastIndex = filepath.Length - 1;

            // For "C:\Apps\tool.exe", index is 7 and lastIndex is 11, so Substring(8, 4) yields
            // "tool". For "tool", index is -1 and lastIndex is 3, so Substring(0, 4) yields
            // "tool".
            Process[] processes = Process.GetProcessesByName(filepath.Substring(index + 1, lastIndex - index));
            // With matchPath, the process's main module path must equal filepath exactly, so the
            // same exe name in another folder does not count.
            Process theProc = matchPath ? processes.FirstOrDefault(process => IsProcessOnThisSession(process) && process?.MainModule?.FileName == filepath) : null;
            if (matchPath)
            {
                if (theProc != null)
                {
                    return true;
                }
                return false;
            }

            // Without matchPath, any process with that name in this session counts.
            if (processes.FirstOrDefault(process => IsProcessOnThisSession(process)) != null) return true;

            return false;
        }

        // Gets a window's text by its window handle.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>Gets a window's title text.</summary>
        /// <param name="hWnd">Window whose text is queried.</param>
        /// <returns>The window's title text, or an empty string if the window does not have a title.</returns>
        public static string GetText(IntPtr hWnd)
        {
            // Allocate correct string length first
            int length = GetWindowTextLength(hWnd);
            // One extra slot is added for the terminating null, which GetWindowText counts within
            // nMaxCount.
            StringBuilder sb = new StringBuilder(length + 1);
            GetWindowText(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }
    }
}
