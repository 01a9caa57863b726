/*
 * Answers the updater's pre-install questions: can a URL be opened, does the installed version
 * differ from the published one, does the Windows user hold a privileged role, and does this
 * assembly's drive have room for the update. Version and size are read through SettingsFileService
 * on every call, with no caching.
 */
using Growthanalyzer.Updater.Service.Interface;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Principal;

namespace Growthanalyzer.Updater.Service
{
    public class CheckerService : ICheckerService
    {
        private readonly string applicationDirectory;

        public CheckerService()
        {
            this.applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public bool CheckForInternetConnection(string url)
        {
            // Success means only that the response stream opened; it is disposed at once without
            // being read, and any exception, including a malformed URL, yields false.
            try
            {
                using (var client = new WebClient())
                using (var stream = client.OpenRead(url))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool CheckTheVersion()
        {
            var databaseVersion = SettingsFileService.ReadDatabaseSetting(null, "Version");

            var serverVersion = SettingsFileService.ReadTheUpdateXmlFile("Version");

            // This is plain string equality, so any difference counts as a new version, including
            // an older published version or different whitespace.
            if (databaseVersion == serverVersion)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public bool CheckTheUserRights()
        {
            bool hasAdministratorRight = false;
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsIdentity);
            if (windowsPrincipal.IsInRole(WindowsBuiltInRole.SystemOperator)
                || windowsPrincipal.IsInRole(WindowsBuiltInRole.PowerUser)
                || windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator)
                || windowsPrincipal.IsInRole(WindowsBuiltInRole.AccountOperator)
                || windowsPrincipal.IsInRole(WindowsBuiltInRole.BackupOperator))
                hasAdministratorRight = true;

            return hasAdministratorRight;
        }

        public bool CheckTheDiskSpace()
        {
            string pathRoot = Path.GetPathRoot(this.applicationDirectory);
            long freeDiskSpace = 0;
            // The size text must parse as a whole number of bytes, or long.Parse throws.
            long newUpdateSize = long.Parse(SettingsFileService.ReadTheUpdateXmlFile("Size"));

            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                // The drive is matched by root text, e.g. directory C:\App gives root C:\, which
                // equals that drive's RootDirectory text; with no match the free space stays 0 and
                // the check fails for any non-negative size.
                if (d.RootDirectory.ToString() == pathRoot)
                {
                    freeDiskSpace = d.TotalFreeSpace;
                    break;
                }
            }
            // More than ten times the update size must be free: a 50,000,000-byte update needs
            // over 500,000,000 free bytes.
            if (freeDiskSpace > (10 * newUpdateSize))
                return true;

            return false;
        }
    }
}
