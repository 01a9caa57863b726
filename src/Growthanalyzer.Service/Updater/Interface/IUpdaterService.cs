/*
 * Declares one yes/no check, given a URL, of whether the user can update.
 */
namespace Growthanalyzer.Service.Updater.Interface
{
    public interface IUpdaterService
    {
        bool CheckDoUserCanMakeUpdate(string url);
    }
}
