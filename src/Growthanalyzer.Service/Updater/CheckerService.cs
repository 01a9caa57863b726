namespace Growthanalyzer.Service.Updater
{
    using System;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Security.Principal;
    using System.Windows;
    using Settings;

    using Growthanalyzer.Service.Updater.Interface;

    /// <summary>
    /// The pre-install checks behind ICheckerService. Each check returns a bool.
    /// </summary>
    public class CheckerService : ICheckerService
    {
        readonly string applicationPath;

        public CheckerService()
        {
            // This is the full path of the executing assembly file, used only to find its drive
            // root.
            this.applicationPath = Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        /// Method to check the are we connected to internet.
        /// </summary>
        /// <param name="url">string.</param>
        /// <returns>bool.</returns>
        public bool CheckForInternetConnection(string url)
        {
            // Any failure counts as offline, including a malformed url or an HTTP error. Opening
            // the response stream is enough; no content is read.
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead(url))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Method to check is there a new version.
        /// </summary>
        /// <returns>bool.</returns>
        public bool CheckTheVersion()
        {
            string curentVersion = SettingsFileService.ReadDatabaseSetting(null, "Version");
            string latestVersion = "";

            try
            {
                // Reading the remote update file can fail on network or missing nodes, and both
                // cases mean no update.
                latestVersion = SettingsFileService.ReadTheUpdateXmlFile("Version");
            }
            catch (Exception)
            {
                return false;
            }

            // Plain string comparison, so any difference counts as an update. "1.0" and "1.0.0"
            // differ, and so would an older remote version.
            if (curentVersion == latestVersion)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Method to check is user allow to install updates. (Windows security)
        /// </summary>
        /// <returns>bool.</returns>
        public bool CheckTheUserRights()
        {
            bool everythingIsFine = false;

            // Geting user Role
            var user = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            // Check is user allowed
            if (user.IsInRole(WindowsBuiltInRole.SystemOperator) || user.IsInRole(WindowsBuiltInRole.PowerUser)
                || user.IsInRole(WindowsBuiltInRole.Administrator) || user.IsInRole(WindowsBuiltInRole.AccountOperator)
                || user.IsInRole(WindowsBuiltInRole.BackupOperator))
            {
                // Everting is fine.
                everythingIsFine = true;
            }

            return everythingIsFine;
        }

        /// <summary>
        /// Method to check do we have enough space.
        /// </summary>
        /// <returns>bool.</returns>
        public bool CheckTheDiskSpace()
        {
            // Getting root directory
            string root = Path.GetPathRoot(applicationPath);

            long diskSize = 0;

            // Getting the size from the server; an unreadable update file or size means no update,
            // as in CheckTheVersion.
            long size;
            try
            {
                size = long.Parse(SettingsFileService.ReadTheUpdateXmlFile("Size"));
            }
            catch (Exception)
            {
                return false;
            }

            // Go thruug all disks and get the total size os that disk
            foreach (var drive in DriveInfo.GetDrives())
            {
                // If no drive matches, diskSize stays 0 and the check fails.
                if (drive.RootDirectory.ToString() == root)
                {
                    // Getting every hard disk and find the right one
                    diskSize = drive.TotalFreeSpace;
                    break;
                }
            }

            // Free space must exceed ten times the advertised size. For example, a size of
            // 50,000,000 needs more than 500,000,000 bytes free.
            if (diskSize > (size * 10))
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
