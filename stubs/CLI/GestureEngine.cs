// Stands in for the driver bridge's GestureEngine, the connection to the pointing device, which is
// hardware. It reports one device from a small settings file on this machine, lines of
// "key = value": ProductId, ConnectionState (0 disconnected, 1 connecting, 2 open), BatteryLevel,
// FirmwareVersion (103 is 1.03) and Speed0 to Speed4. A missing file or key leaves the default.
// The file is read again every second, and an action name written to the file named by
// ActionFile (for example ONPEN_RING) is reported once through ActionReported, then the file
// is removed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace CLI
{
    public class GestureEngine
    {
        private readonly string m_settingsPath;
        private readonly Timer m_timer;
        private readonly Dictionary<string, int> m_values = new Dictionary<string, int>
        {
            { "ProductId", 48 },
            { "ConnectionState", 2 },
            { "BatteryLevel", 80 },
            { "FirmwareVersion", 100 },
            { "Speed0", 5 },
            { "Speed1", 5 },
            { "Speed2", 5 },
            { "Speed3", 10 },
            { "Speed4", 5 },
        };

        public Configuration Configuration { get; } = new Configuration();

        public int ProductId { get { return Get("ProductId"); } }
        public int ConnectionState { get { return Get("ConnectionState"); } }
        public int BatteryLevel { get { return Get("BatteryLevel"); } }
        public int FirmwareVersion { get { return Get("FirmwareVersion"); } }

        public string ActionFile
        {
            get { return Path.Combine(Path.GetDirectoryName(m_settingsPath), "action.txt"); }
        }

        /// <summary>
        /// Raised on a timer thread when a reading of the settings file changed a value.
        /// </summary>
        public event EventHandler DeviceChanged;

        /// <summary>
        /// Raised on a timer thread when the device reports an action.
        /// </summary>
        public event EventHandler<Configuration.eActions> ActionReported;

        public GestureEngine(string settingsPath)
        {
            m_settingsPath = settingsPath;
            Read();
            m_timer = new Timer(Poll, null, 1000, 1000);
        }

        public int GetSpeed(int index)
        {
            return Get("Speed" + index);
        }

        /// <summary>
        /// The device takes the speed until the settings file says otherwise.
        /// </summary>
        public void SetSpeed(int index, int speed)
        {
            lock (m_values)
            {
                m_values["Speed" + index] = speed;
            }
        }

        private int Get(string key)
        {
            lock (m_values)
            {
                return m_values[key];
            }
        }

        /// <summary>
        /// Returns true when a value changed.
        /// </summary>
        private bool Read()
        {
            bool changed = false;
            if (!File.Exists(m_settingsPath))
                return false;

            foreach (string line in File.ReadAllLines(m_settingsPath))
            {
                string[] pair = line.Split(new[] { " = " }, StringSplitOptions.None);
                int value;
                lock (m_values)
                {
                    if (pair.Length == 2 && m_values.ContainsKey(pair[0]) && int.TryParse(pair[1], out value) && m_values[pair[0]] != value)
                    {
                        m_values[pair[0]] = value;
                        changed = true;
                    }
                }
            }
            return changed;
        }

        private void Poll(object state)
        {
            try
            {
                if (Read())
                    DeviceChanged?.Invoke(this, EventArgs.Empty);

                if (File.Exists(ActionFile))
                {
                    string name = File.ReadAllText(ActionFile).Trim();
                    File.Delete(ActionFile);
                    Configuration.eActions action;
                    if (Enum.TryParse(name, out action))
                        ActionReported?.Invoke(this, action);
                }
            }
            catch (IOException)
            {
                // The file is being written; the next reading takes it.
            }
        }
    }
}
