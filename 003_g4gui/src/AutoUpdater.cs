using csutils;
using g4gui.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace g4gui
{
    /// <summary>
    /// Fetches the update metadata and the driver installer it names, and starts the installer.
    /// The metadata is a file of two pairs, as csutils' INI class reads them:
    ///   Version = 1.2.0.0
    ///   Installer = DriverSetup.msi
    /// where the installer's address may be relative to the metadata's. The transfers run on the
    /// .NET web client, whose events are raised as they are.
    /// </summary>
    public class AutoUpdater
    {
        public event AsyncCompletedEventHandler OnMetaFileDownloaded;
        public event DownloadProgressChangedEventHandler OnDownloadedProgressChanged;
        public event AsyncCompletedEventHandler OnDriverFileDownloaded;

        /// <summary>
        /// From the UpdateMetaFileAddress setting.
        /// </summary>
        public string MetaFileAddress { get; set; } = Settings.Default.UpdateMetaFileAddress;

        /// <summary>
        /// Where the metadata and the installers are downloaded to.
        /// </summary>
        public string DownloadFolder { get; set; } = Path.Combine(Path.GetTempPath(), "g4gui-updates");

        public Version LatestVersion { get; private set; }

        private Uri m_installerAddress;
        private string m_installerFile;
        private readonly WebClient m_client = new WebClient();

        private string MetaFile
        {
            get { return Path.Combine(DownloadFolder, "update.ini"); }
        }

        public AutoUpdater()
        {
            m_client.DownloadProgressChanged += (sender, e) => OnDownloadedProgressChanged?.Invoke(this, e);
            m_client.DownloadFileCompleted += Client_DownloadFileCompleted;
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (ReferenceEquals(e.UserState, m_installerAddress))
                OnDriverFileDownloaded?.Invoke(this, e);
            else
                OnMetaFileDownloaded?.Invoke(this, e);
        }

        public void DownloadUpdateMetaFile()
        {
            Directory.CreateDirectory(DownloadFolder);
            Uri address;
            if (!Uri.TryCreate(MetaFileAddress, UriKind.Absolute, out address))
            {
                OnMetaFileDownloaded?.Invoke(this, new AsyncCompletedEventArgs(new UriFormatException(MetaFileAddress), false, null));
                return;
            }
            m_client.DownloadFileAsync(address, MetaFile, address);
        }

        /// <summary>
        /// True when the downloaded metadata names a version newer than the running one.
        /// </summary>
        public bool ParseUpdateMetaFile()
        {
            IniConfigFile meta = new IniConfigFile();
            meta.Parse(MetaFile);

            string version, installer;
            Version latest;
            if (!meta.Values.TryGetValue("Version", out version) || !Version.TryParse(version, out latest)
                || !meta.Values.TryGetValue("Installer", out installer))
                return false;

            LatestVersion = latest;
            m_installerAddress = new Uri(new Uri(MetaFileAddress), installer);
            m_installerFile = Path.Combine(DownloadFolder, Path.GetFileName(m_installerAddress.LocalPath));
            return LatestVersion > typeof(AutoUpdater).Assembly.GetName().Version;
        }

        /// <summary>
        /// Deletes the installers downloaded before.
        /// </summary>
        public void RemoveExistingMsiFiles()
        {
            if (!Directory.Exists(DownloadFolder))
                return;

            foreach (string file in Directory.GetFiles(DownloadFolder, "*.msi"))
                File.Delete(file);
        }

        public void DownloadDriverFile()
        {
            m_client.DownloadFileAsync(m_installerAddress, m_installerFile, m_installerAddress);
        }

        /// <summary>
        /// Starts the downloaded installer; true when it started.
        /// </summary>
        public bool InvokeUpgrade()
        {
            try
            {
                return Process.Start(new ProcessStartInfo(m_installerFile) { UseShellExecute = true }) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void AbortDownload()
        {
            m_client.CancelAsync();
        }
    }
}
