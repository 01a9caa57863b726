/*
 * Contract for extracting the update archive and swapping in its files.
 */
namespace Growthanalyzer.Updater.Service.Interface
{
    public interface IZiperService
    {
        void UnzipTheNewVersion();
        void ReplaceTheFiles();
    }
}
