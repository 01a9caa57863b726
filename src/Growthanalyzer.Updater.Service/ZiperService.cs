/*
 * Installs an update with DotNetZip. UnzipTheNewVersion unpacks the archive named in the update
 * XML into the Update folder beside this assembly. ReplaceTheFiles then deletes the old top-level
 * files and moves the new files and folders up into the application folder. Files whose names
 * contain Updater or DotNetZip, and .zip files, are neither deleted nor moved, so the installed
 * copies of those files stay.
 */
using Growthanalyzer.Updater.Service.Interface;
using Ionic.Zip;
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Growthanalyzer.Updater.Service
{
    public class ZiperService : IZiperService
    {
        private readonly string applicationDirectory;

        public ZiperService()
        {
            applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public void ReplaceTheFiles()
        {
            // Deleting first frees the destination names, since File.Move throws when the target
            // file already exists.
            DeleteOldVersion();
            foreach (string file in Directory.GetFiles(applicationDirectory + "\\Update"))
            {
                string fileName = Path.GetFileName(file);
                if (!fileName.Contains("Updater") && !fileName.Contains("DotNetZip") && Path.GetExtension(file) != ".zip")
                {
                    File.Move(file, applicationDirectory + "\\" + fileName);
                }
            }
            foreach (string directory in Directory.GetDirectories(applicationDirectory + "\\Update"))
            {
                string directoryName = Path.GetFileName(directory);
                var newDirectory = new DirectoryInfo(directory);

                // An existing folder is removed recursively because MoveTo fails when the
                // destination exists, so each folder is replaced whole rather than merged.
                if (Directory.Exists(applicationDirectory + "\\" + directoryName))
                    Directory.Delete(applicationDirectory + "\\" + directoryName, true);

                newDirectory.MoveTo(applicationDirectory + "\\" + directoryName);
            }
        }

        public void UnzipTheNewVersion()
        {
            // The file name is fetched from the update XML for this check and again for the read
            // below.
            if (!File.Exists(applicationDirectory + "\\Update\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName")))
                throw new FileNotFoundException("The update archive is not in the Update folder.");

            using (ZipFile zip = ZipFile.Read(applicationDirectory + "\\Update\\" + SettingsFileService.ReadTheUpdateXmlFile("FileName")))
            {
                zip.ExtractAll(applicationDirectory + "\\Update");
            }
        }

        private void DeleteOldVersion()
        {
            // Only top-level files are deleted here; subfolders are left for ReplaceTheFiles to
            // replace.
            foreach (string file in Directory.GetFiles(applicationDirectory))
            {
                string fileName = Path.GetFileName(file);
                if (Path.GetExtension(file) != ".zip" && !fileName.Contains("Updater")
                    && !fileName.Contains("DotNetZip"))
                    File.Delete(file);
            }
        }
    }
}
