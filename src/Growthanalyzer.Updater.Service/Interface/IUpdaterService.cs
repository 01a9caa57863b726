/*
 * Contract for checking update prerequisites and installing the downloaded version.
 */
namespace Growthanalyzer.Updater.Service.Interface
{
    public interface IUpdaterService
    {
        bool CheckDoUserCanMakeUpdate(string url);
        bool UpdateTheApplication();
    }

}
