namespace Growthanalyzer.Service.Updater
{
    using System.IO.Compression;
    using Settings;
    using Growthanalyzer.Service.Updater.Interface;

    /// <summary>
    /// Combines the four CheckerService checks into one yes/no answer for installing an update.
    /// </summary>
    public class UpdaterService : IUpdaterService
    {
        private ICheckerService checker;

        public UpdaterService()
        {
            this.checker = new CheckerService();
        }

        /// <summary>
        /// Method to check user can update the app.
        /// </summary>
        /// <param name="url">string.</param>
        /// <returns>All checks retrun true or false.</returns>
        public bool CheckDoUserCanMakeUpdate(string url)
        {
            // All four checks always run, since there is no early return, so the network request
            // and remote reads happen even when an earlier check fails.
            bool userRightsTest = this.checker.CheckTheUserRights();
            bool diskSpaceTest = this.checker.CheckTheDiskSpace();
            bool versionTest = this.checker.CheckTheVersion();
            bool internetTest = this.checker.CheckForInternetConnection(url);

            // The basic parms for update.
            if (diskSpaceTest && userRightsTest && versionTest && internetTest)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
