/*
 * Checks whether the installed version, read from the settings database, already matches the
 * version in the update XML file. If they match, it reports that and shuts down; otherwise it sets
 * up the window and starts a 25 ms timer. The timer's first tick starts the download. Every tick
 * then refreshes the size label and the animation frame, both driven by the shared count field.
 * When the download client is no longer busy, the timer stops, the file is moved and the update is
 * applied. The app then either relaunches the program or deletes the Update folder and exits.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Threading;
using System.Threading.Tasks;
using Growthanalyzer.Updater.Service;
using Growthanalyzer.Updater.Service.Interface;
using System.Reflection;
using System.IO.IsolatedStorage;


namespace Growthanalyzer.Updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        IUpdaterService updateService;
        IDownloaderService downloadService;
        long newVersionSize;
        string newVersionSizeString;
        /// <summary>
        /// Tick counter: the value 1 triggers the download start, and it wraps from 21 back to 1,
        /// so the download is started only once.
        /// </summary>
        int count;
        FileInfo fInfo;

        public MainWindow()
        {
            string appversion = SettingsFileService.ReadDatabaseSetting(null, "Version");
            string version = SettingsFileService.ReadTheUpdateXmlFile("Version");

            if (appversion == version)
            {
                MessageBox.Show("You have the latest version of Growthanalyzer", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                // Returning right after Shutdown skips InitializeComponent and all setup, so no
                // timer is ever created in this case.
                Application.Current.Shutdown();
                return;
            }

            InitializeComponent();
            VersionLabel.Content = "Version: " + appversion;
            DownloadingLabel.Content = "Downloading update: ";
            fInfo = new FileInfo("C:\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName"));
            updateService = new UpdaterService();
            downloadService = new DownloaderService();
            // The expected size goes through the same CalculateSizeOnDisk conversion as the
            // downloaded file on each tick, so the two values in the label are comparable.
            newVersionSize = SizeService.CalculateSizeOnDisk(long.Parse(SettingsFileService.ReadTheUpdateXmlFile("Size")));
            newVersionSizeString = SizeService.ConvertToReadableSize(newVersionSize);
            count = 0;

            // The timer only starts when this check on the download link passes; otherwise the
            // window stays open without downloading anything.
            if (updateService.CheckDoUserCanMakeUpdate(SettingsFileService.ReadTheUpdateXmlFile("DownloadLink")))
            {

                DispatcherTimer timer = new DispatcherTimer();
                timer.Tick += new EventHandler(DispatcherTimerTick);
                timer.Interval = new TimeSpan(0, 0, 0, 0, 25);
                timer.Start();
            }

        }

        /// <summary>
        /// Runs on the UI thread every 25 ms until the download client stops reporting busy.
        /// </summary>
        private async void DispatcherTimerTick(object sender, EventArgs e)
        {
            count += 1;
            if (count == 1)
            {
                downloadService.ApplicationDownloadLink = SettingsFileService.ReadTheUpdateXmlFile("DownloadLink");
                var dataFile = Path.GetFileName(downloadService.ApplicationDownloadLink);
                downloadService.DownloadNewVersion("C:/" + dataFile);
               
            }

            long loadedFileSize = 0;
            if (File.Exists("C:\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName")))
            {
                loadedFileSize = SizeService.CalculateSizeOnDisk("C:\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName"));
            }
            else
            {
                // Before the file appears on disk, zero is passed through the same conversion, so
                // the label still shows a readable starting size.
                loadedFileSize = SizeService.CalculateSizeOnDisk(0);
            }
            var loadedFileSizeString = SizeService.ConvertToReadableSize(loadedFileSize);
            // Shorter size strings get more spaces so the text lines up as it grows; a string of 4
            // characters gets four spaces and one of 7 gets one. Lengths outside 4 to 7 leave the
            // label unchanged.
            if (loadedFileSizeString.Length == 4)
            {
                DownloadingLabel.Content = "Downloading update: -    " + loadedFileSizeString + " of " + newVersionSizeString;
            }
            else if (loadedFileSizeString.Length == 5)
            {
                DownloadingLabel.Content = "Downloading update: -   " + loadedFileSizeString + " of " + newVersionSizeString;
            }
            else if (loadedFileSizeString.Length == 6)
            {
                DownloadingLabel.Content = "Downloading update: -  " + loadedFileSizeString + " of " + newVersionSizeString;
            }
            else if (loadedFileSizeString.Length == 7)
            {
                DownloadingLabel.Content = "Downloading update: - " + loadedFileSizeString + " of " + newVersionSizeString;
            }

            if (downloadService.Client.IsBusy)
            {
                // Each frame lasts five ticks, about 125 ms: ticks 1 to 5 show d1 and ticks 16 to
                // 20 show d4. The full cycle repeats every 20 ticks, about half a second.
                if (count > 0 && count <= 5)
                {
                    StringImageSourceConverter.StringToImageConvert("./../Images/d1.png", DownloadAnimationImage);
                }
                else if (count > 5 && count <= 10)
                {
                    StringImageSourceConverter.StringToImageConvert("./../Images/d2.png", DownloadAnimationImage);
                }
                else if (count > 10 && count <= 15)
                {
                    StringImageSourceConverter.StringToImageConvert("./../Images/d3.png", DownloadAnimationImage);
                }
                else if (count > 15 && count <= 20)
                {
                    StringImageSourceConverter.StringToImageConvert("./../Images/d4.png", DownloadAnimationImage);
                }
            }
            if (count > 20)
            {
                count = 1;
            }


            // Stopping the timer first means this block runs only once, even though the method
            // awaits below.
            if (!downloadService.Client.IsBusy)
            {
                var timer = sender as DispatcherTimer;
                if (timer != null)
                {
                    timer.Stop();
                }

                DownloadingLabel.Content = "Applying update...";
                downloadService.MoveFileInAppDirectory("C:\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName"));
                if (updateService.UpdateTheApplication())
                {
                    VersionLabel.Content = "Version: " + SettingsFileService.ReadTheUpdateXmlFile("Version");

                    // Keeps the new version number visible for 10 seconds before starting the main
                    // program and closing the updater.
                    await Task.Delay(10000);
                    
                    Process.Start("Growthanalyzer.exe");
                    Application.Current.Shutdown();
                }
                else
                {
                    // On failure, the Update subfolder next to the updater's own executable is
                    // deleted recursively before the error is shown.
                    var currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Update";
                    Directory.Delete(currentPath, true);

                    DownloadingLabel.Content = "Some error on update";
                    MessageBox.Show("We cannot update the application", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    Application.Current.Shutdown();
                }
            }
        }
    }
}
