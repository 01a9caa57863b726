/*
 * Packs the whole Databases folder, with a copy of the installed Settings.xml, into one zip in the
 * folder named by the ArchivePath setting, and unpacks such a zip again. Restoring checks every
 * entry path against the Databases folder first, then clears that folder's top-level files and its
 * Archive subfolder, extracts, and moves the unpacked Settings.xml over the installed one, so the
 * settings travel inside the backup.
 */
namespace Growthanalyzer.Service.Database
{
    using Growthanalyzer.Service.Settings;
    using Ionic.Zip;
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Backup Service
    /// </summary>
    public static class BackupService
    {
        /// <summary>
        /// Generate Backup File
        /// </summary>
        public static void GenerateBackupFile()
        {
            var path = SettingsFileService.ReadDatabaseSetting(null, "ArchivePath");

            if (!Directory.Exists(@"C:\Growthanalyzer\Databases\"))
            {
                Directory.CreateDirectory(@"C:\Growthanalyzer\Databases\");
            }

            try
            {
                // File.Copy without overwrite throws IOException when a Settings.xml is already in
                // the folder, such as one left by a backup that stopped before its last step; it
                // is then deleted and copied again.
                File.Copy(@"C:\Growthanalyzer\Resources\Settings.xml", @"C:\Growthanalyzer\Databases\Settings.xml");
            }
            catch (IOException)
            {
                File.Delete(@"C:\Growthanalyzer\Databases\Settings.xml");
                File.Copy(@"C:\Growthanalyzer\Resources\Settings.xml", @"C:\Growthanalyzer\Databases\Settings.xml");
            }

            // Any earlier backup at the same place is removed before the new zip is saved.
            if (File.Exists(path + "//growthanalyzer-database.zip"))
            {
                File.Delete(path + "//growthanalyzer-database.zip");
            }

            using (var zip = new ZipFile())
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Everything in the folder goes in, the Archive subfolder and the copied
                // Settings.xml included; the copy is deleted afterwards so it doesn't stay among
                // the databases.
                zip.AddDirectory(@"C:\Growthanalyzer\Databases\");
                zip.Save(path + "//growthanalyzer-database.zip");
            }

            File.Delete(@"C:\Growthanalyzer\Databases\Settings.xml");
        }

        /// <summary>
        /// Restore Database File
        /// </summary>
        /// <param name="path">Path to archive</param>
        public static void RestoreDatabaseFile(string path)
        {
            using (var zip = ZipFile.Read(path))
            {
                // Runs before anything is deleted, so a zip with an entry outside the folder
                // throws and leaves the current databases as they were.
                EnsureEntriesWithinFolder(zip, @"C:\Growthanalyzer\Databases\");

                if (!Directory.Exists(@"C:\Growthanalyzer\Databases\"))
                {
                    Directory.CreateDirectory(@"C:\Growthanalyzer\Databases\");
                }

                var di = new DirectoryInfo(@"C:\Growthanalyzer\Databases\");
                var files = di.GetFiles().ToList();
                // The file list is taken before the Archive folder goes; only top-level files and
                // the Archive folder are cleared, any other subfolder stays.
                if (Directory.Exists(@"C:\Growthanalyzer\Databases\Archive"))
                {
                    Directory.Delete(@"C:\Growthanalyzer\Databases\Archive", true);
                }

                if (files.Count == 0 || files == null)
                {
                    zip.ExtractAll(@"C:\Growthanalyzer\Databases\");
                }
                else
                {
                    foreach (var file in files)
                    {
                        // File.Delete refuses read-only files, so the flag is cleared first.
                        file.IsReadOnly = false;
                        File.Delete(file.FullName);
                    }

                    zip.ExtractAll(@"C:\Growthanalyzer\Databases\");
                }
            }

            var filePath = @"C:\Growthanalyzer\Resources\Settings.xml";
            // The settings come from the zip's Settings.xml; a backup without it keeps the
            // installed settings.
            if (File.Exists(@"C:\Growthanalyzer\Databases\Settings.xml"))
            {
                File.Delete(filePath);
                File.Move(@"C:\Growthanalyzer\Databases\Settings.xml", filePath);
            }
        }

        /// <summary>
        /// Throws IOException if any entry would resolve outside baseDirectory. The root gets a
        /// trailing separator so a sibling folder sharing the prefix, such as Databases2, doesn't
        /// pass; an entry named ..\x.CSV resolves to C:\Growthanalyzer\x.CSV and is refused.
        /// </summary>
        private static void EnsureEntriesWithinFolder(ZipFile zip, string baseDirectory)
        {
            var root = Path.GetFullPath(baseDirectory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }

            foreach (var entry in zip.Entries)
            {
                var target = Path.GetFullPath(Path.Combine(root, entry.FileName));
                if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    throw new IOException("The archive entry '" + entry.FileName + "' lies outside the target folder.");
                }
            }
        }
    }
}
