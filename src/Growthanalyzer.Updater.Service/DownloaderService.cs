/*
 * Downloads the update archive from ApplicationDownloadLink through one shared WebClient, then
 * moves it into an Update subfolder beside this assembly. The download is asynchronous, so the
 * file must be complete before MoveFileInAppDirectory is called.
 */
using Growthanalyzer.Updater.Service.Interface;
using System;
using System.IO;
using System.Reflection;

namespace Growthanalyzer.Updater.Service
{
    public class DownloaderService : IDownloaderService
    {
        private readonly string applicationDirectory;

        public DownloaderService()
        {
            this.applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            this.Client = new System.Net.WebClient();
        }

        public System.Net.WebClient Client { get; private set; }
        public string ApplicationDownloadLink { get; set; }

        public void DownloadNewVersion(string localFilePath)
        {
            var url = new Uri(ApplicationDownloadLink);
            // This returns before the file is written, and completion is reported through the
            // events on Client.
            Client.DownloadFileAsync(url, localFilePath);
        }

        public void MoveFileInAppDirectory(string localFilePath)
        {
            var fileName = Path.GetFileName(ApplicationDownloadLink);
            var newFileName = applicationDirectory + "\\Update\\" + fileName;
            //Create a new folder for the Zip File
            if (!Directory.Exists(applicationDirectory + "\\Update"))
                Directory.CreateDirectory(applicationDirectory + "\\Update");

            // If a file of that name is already in Update, nothing is moved and the download stays
            // at localFilePath.
            if (!File.Exists(newFileName))
                File.Move(localFilePath, newFileName);
        }
    }
}
