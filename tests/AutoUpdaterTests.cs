/*
 * Tests AutoUpdater against a local folder used as the update server. UpdaterFor writes an
 * update.ini naming a version and an installer, plus a 200000-byte installer, and points
 * MetaFileAddress at the ini's file: URI. The order of calls used is DownloadUpdateMetaFile, then
 * RemoveExistingMsiFiles and ParseUpdateMetaFile, then DownloadDriverFile, with completion
 * reported through events.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using g4gui;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The update server is a folder on this machine, reached through file: addresses.
    /// </summary>
    public class AutoUpdaterTests : TempFolder
    {
        /// <summary>
        /// Upper bound for each asynchronous completion; Task.Wait returns false on timeout, so the
        /// Assert.True fails rather than the test hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private AutoUpdater Updater(string metaFileAddress)
        {
            return new AutoUpdater { MetaFileAddress = metaFileAddress, DownloadFolder = Path.Combine(Folder, "downloads") };
        }

        private AutoUpdater UpdaterFor(string version)
        {
            string server = Directory.CreateDirectory(Path.Combine(Folder, "server")).FullName;
            File.WriteAllText(Path.Combine(server, "update.ini"), "Version = " + version + "\nInstaller = DriverSetup.msi\n");
            // Zero-filled, so only the length proves the download completed (checked at the end of
            // the first test).
            File.WriteAllBytes(Path.Combine(server, "DriverSetup.msi"), new byte[200000]);
            return Updater(new Uri(Path.Combine(server, "update.ini")).AbsoluteUri);
        }

        private static AsyncCompletedEventArgs MetaFile(AutoUpdater updater)
        {
            TaskCompletionSource<AsyncCompletedEventArgs> done = new TaskCompletionSource<AsyncCompletedEventArgs>();
            // TrySetResult keeps a repeated event from throwing on an already completed task.
            updater.OnMetaFileDownloaded += (sender, e) => done.TrySetResult(e);
            updater.DownloadUpdateMetaFile();
            Assert.True(done.Task.Wait(Wait));
            return done.Task.Result;
        }

        [Fact]
        public void NewerVersionIsReportedAndItsInstallerDownloads()
        {
            AutoUpdater updater = UpdaterFor("99.1.0.0");
            Assert.Null(MetaFile(updater).Error);
            string stale = Path.Combine(Folder, "downloads", "Old.msi");
            File.WriteAllText(stale, "");

            // Removes the stale .msi left in the download folder before a new installer is
            // fetched.
            updater.RemoveExistingMsiFiles();
            Assert.True(updater.ParseUpdateMetaFile());
            Assert.Equal(new Version(99, 1, 0, 0), updater.LatestVersion);
            Assert.False(File.Exists(stale));

            int lastProgress = -1;
            TaskCompletionSource<AsyncCompletedEventArgs> done = new TaskCompletionSource<AsyncCompletedEventArgs>();
            updater.OnDownloadedProgressChanged += (sender, e) => lastProgress = e.ProgressPercentage;
            updater.OnDriverFileDownloaded += (sender, e) => done.TrySetResult(e);
            updater.DownloadDriverFile();

            Assert.True(done.Task.Wait(Wait));
            Assert.Null(done.Task.Result.Error);
            Assert.Equal(100, lastProgress);
            Assert.Equal(200000, new FileInfo(Path.Combine(Folder, "downloads", "DriverSetup.msi")).Length);
        }

        [Fact]
        public void SameOrOlderVersionIsNoUpdate()
        {
            // A version equal to this assembly's is no update, and so is the older "0.9";
            // ParseUpdateMetaFile is true only for a newer one such as 99.1.0.0.
            AutoUpdater updater = UpdaterFor(typeof(AutoUpdater).Assembly.GetName().Version.ToString());
            MetaFile(updater);
            Assert.False(updater.ParseUpdateMetaFile());

            updater = UpdaterFor("0.9");
            MetaFile(updater);
            Assert.False(updater.ParseUpdateMetaFile());
        }

        [Fact]
        public void UnreachableMetadataReportsItsError()
        {
            AutoUpdater updater = Updater(new Uri(Path.Combine(Folder, "missing", "update.ini")).AbsoluteUri);

            // A missing meta file is reported through the event's Error as a WebException, not
            // thrown from the call.
            Assert.IsAssignableFrom<WebException>(MetaFile(updater).Error);
        }
    }
}
