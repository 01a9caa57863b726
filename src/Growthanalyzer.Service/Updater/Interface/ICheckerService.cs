/*
 * Declares four yes/no checks: internet connection to a URL, version, user rights and disk space.
 */
namespace Growthanalyzer.Service.Updater.Interface
{
    public interface ICheckerService
    {
        bool CheckForInternetConnection(string url);
        bool CheckTheVersion();
        bool CheckTheUserRights();
        bool CheckTheDiskSpace();
    }
}
