/*
 * Contract for the four pre-update checks, each answering with a boolean.
 */
namespace Growthanalyzer.Updater.Service.Interface
{
    public interface ICheckerService
    {
        bool CheckForInternetConnection(string url);
        bool CheckTheVersion();
        bool CheckTheDiskSpace();
        bool CheckTheUserRights();
    }
}
