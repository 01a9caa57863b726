/*
 * Exercises the updater services against a local HTTP server that serves the stubs/update-server
 * folder. The class fixture shares this server across the UpdaterTests tests and stops it after
 * them. Each version test writes a settings file holding only a version for the checker to compare
 * with Update.xml. The download test takes the link, file name and size from Update.xml. The hash
 * and size tests need no network.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using Growthanalyzer.Updater.Service;
using Xunit;

namespace Growthanalyzer.Tests
{
    // Starts the stand-in update server (stubs/update-server) on 127.0.0.1:8080, as the update
    // address names it, for the tests that read it, and stops it when they are done.
    public sealed class UpdateServer : IDisposable
    {
        private readonly Process server;

        public UpdateServer()
        {
            var root = AppContext.BaseDirectory;
            // Climbs from the build output folder one parent at a time until it finds the one
            // holding stubs/update-server.
            while (!Directory.Exists(Path.Combine(root, "stubs", "update-server")))
                root = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(root));

            var start = new ProcessStartInfo("python3") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var argument in new[] { "-m", "http.server", "8080", "--bind", "127.0.0.1", "--directory", Path.Combine(root, "stubs", "update-server") })
                start.ArgumentList.Add(argument);
            server = Process.Start(start);
            // Reading both redirected streams asynchronously keeps their pipes drained, so the
            // server cannot stall on a full buffer.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();

            using (var client = new HttpClient())
            {
                // Polls up to 50 times, 200 ms apart (about 10 s), until Update.xml is served;
                // Wait wraps a refused connection in an AggregateException. If the server never
                // answers, the constructor still returns and the tests fail on their own requests.
                for (int i = 0; i < 50; i++)
                {
                    try
                    {
                        client.GetStringAsync("http://127.0.0.1:8080/xampp/growthanalyzer/Update.xml").Wait();
                        return;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(200);
                    }
                }
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
        }
    }

    public class UpdaterTests : WorkingDirectory, IClassFixture<UpdateServer>
    {
        private static void WriteSettings(string version)
        {
            File.WriteAllText(@"C:\Growthanalyzer\Resources\Settings.xml", "<Settings><Version>" + version + "</Version></Settings>");
        }

        [Theory]
        [InlineData("1.0", true)]
        [InlineData("1.1", false)]
        public void CheckTheVersionSaysYesOnlyForAnotherVersion(string installed, bool expected)
        {
            WriteSettings(installed);
            // Update.xml is expected to name 1.1, so only the installed 1.0 counts as a new
            // version.
            Assert.Equal(expected, new CheckerService().CheckTheVersion());
        }

        [Theory]
        [InlineData("1.0", true)]
        [InlineData("1.1", false)]
        public void ServiceCheckTheVersionSaysYesOnlyForAnotherVersion(string installed, bool expected)
        {
            WriteSettings(installed);
            // Fully qualified because a second CheckerService lives in
            // Growthanalyzer.Service.Updater; it must give the same answers.
            Assert.Equal(expected, new Growthanalyzer.Service.Updater.CheckerService().CheckTheVersion());
        }

        [Fact]
        public void CheckForInternetConnectionReachesTheZipButNoClosedPort()
        {
            var checker = new CheckerService();
            Assert.True(checker.CheckForInternetConnection(SettingsFileService.ReadTheUpdateXmlFile("DownloadLink")));
            // Nothing listens on loopback port 1, so the refused connection must return false
            // rather than throw.
            Assert.False(checker.CheckForInternetConnection("http://127.0.0.1:1/"));
        }

        [Fact]
        public void DownloadNewVersionFetchesTheZipThatUpdateXmlNames()
        {
            var downloader = new DownloaderService();
            downloader.ApplicationDownloadLink = SettingsFileService.ReadTheUpdateXmlFile("DownloadLink");
            var target = Path.Combine(Folder, SettingsFileService.ReadTheUpdateXmlFile("FileName"));

            downloader.DownloadNewVersion(target);
            var watch = Stopwatch.StartNew();
            // DownloadNewVersion returns before the transfer ends, so the test polls IsBusy every
            // 20 ms for up to 20 s before measuring the file.
            while (downloader.Client.IsBusy && watch.Elapsed < TimeSpan.FromSeconds(20))
                Thread.Sleep(20);

            Assert.Equal(long.Parse(SettingsFileService.ReadTheUpdateXmlFile("Size")), new FileInfo(target).Length);
        }

        [Fact]
        public void UnzipTheNewVersionFailsWithoutTheArchive()
        {
            // Growthanalyzer-1.1.zip is not in the Update folder, so nothing may be replaced.
            Assert.Throws<FileNotFoundException>(() => new ZiperService().UnzipTheNewVersion());
        }

        [Fact]
        public void HashFileLetsGoOfTheFile()
        {
            File.WriteAllText("update.zip", "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hasher.HashFile("update.zip", HashType.MD5));
            // Opening with FileShare.None throws if HashFile still holds a handle, which would
            // fail the test.
            File.Open("update.zip", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void CalculateSizeOnDiskRoundsUpToWholeBlocks()
        {
            // Sizes round up to whole 4096-byte blocks: 0 stays 0, 4096 fills one block and 4097
            // needs two.
            Assert.Equal(0, SizeService.CalculateSizeOnDisk(0));
            Assert.Equal(4096, SizeService.CalculateSizeOnDisk(4096));
            Assert.Equal(8192, SizeService.CalculateSizeOnDisk(4097));
        }

        [Theory]
        [InlineData(512, "512 B")]
        [InlineData(2048, "2 KB")]
        [InlineData(3 * 0x100000, "3 MB")]
        [InlineData(5L * 0x40000000, "5 GB")]
        public void ConvertToReadableSizePicksTheUnit(long size, string expected)
        {
            Assert.Equal(expected, SizeService.ConvertToReadableSize(size));
        }
    }
}
