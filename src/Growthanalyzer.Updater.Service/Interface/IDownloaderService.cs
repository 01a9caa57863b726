/*
 * Contract for downloading the update archive through an exposed WebClient and moving it into
 * place.
 */
using System.Net;

namespace Growthanalyzer.Updater.Service.Interface
{
    public interface IDownloaderService
    {
        WebClient Client { get; }
        string ApplicationDownloadLink { get; set; }
        void DownloadNewVersion(string localFilePath);
        void MoveFileInAppDirectory(string localFilePath);
    }
}
