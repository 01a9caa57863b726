/*
 * Coordinates an update: CheckDoUserCanMakeUpdate combines the CheckerService results, and
 * UpdateTheApplication has ZiperService extract the archive and then replace the installed files.
 */
using Growthanalyzer.Updater.Service.Interface;

namespace Growthanalyzer.Updater.Service
{
    public class UpdaterService : IUpdaterService
    {
        private ICheckerService checker;
        private IZiperService ziper;

        public UpdaterService()
        {
            this.checker = new CheckerService();
            this.ziper = new ZiperService();
        }

        public bool UpdateTheApplication()
        {
            try
            {
                // Extraction must come first because ReplaceTheFiles moves whatever it finds in
                // the Update folder.
                ziper.UnzipTheNewVersion();
                ziper.ReplaceTheFiles();

                return true;
            }
            catch 
            {
                // A failure in either step is reported only as false.
                return false;
            }
        }

        public bool CheckDoUserCanMakeUpdate(string url)
        {
            // All four checks run on every call, even after one has failed, and their exceptions
            // are not caught here.
            bool hasAdministratorRight = checker.CheckTheUserRights();
            bool AvailableFreeDiskSpace = checker.CheckTheDiskSpace();
            bool newVersion = checker.CheckTheVersion();
            bool ConnectedToTheInternet = checker.CheckForInternetConnection(url);

            if (hasAdministratorRight && AvailableFreeDiskSpace && newVersion && ConnectedToTheInternet)
                return true;

            return false;
        }
    }
}
