namespace Growthanalyzer.Service.Database
{
    using Growthanalyzer.Service.Settings;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Archive Service
    /// </summary>
    public static class ArchiveService
    {
        /// <summary>
        /// Create Archive From Database
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="endTime">End Time</param>
        public static void CreateArchiveFromDatabase(string database, DateTime endTime)
        {
            // Column 21 holds the timestamp of a fan record; lines at or before endTime are moved
            // into the archive file.
            CreateArchive(database, endTime, 21);
            // A missing archive CSV means no archive entry exists yet in the settings, so one is
            // added with the database's current first measure time.
            if (!File.Exists(@"C:\Growthanalyzer\Databases\archive\" + database + ".CSV"))
            {
                var databaseInfoDictionary = new Dictionary<string, string>
                {
                    { "Name", database },
                    { "FirstMeasureTime", SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", database) },
                    { "LastMeasureTime", endTime.ToString() }
                };
                SettingsFileService.AddParrentAndChildsNodes("Archive", "Archives", databaseInfoDictionary);
            }
            else
            {
                var dbFirstMeasureTime = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", database));
                // When the archive already exists, its first time is moved earlier if the database
                // begins before it; otherwise only its last time is advanced.
                if (DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "FirstMeasureTime", database)) > dbFirstMeasureTime)
                {
                    SettingsFileService.ChangeDatabaseSetting("Archives", "Archive", "FirstMeasureTime", dbFirstMeasureTime.ToString(), database);
                }
                else
                {
                    SettingsFileService.ChangeDatabaseSetting("Archives", "Archive", "LastMeasureTime", endTime.ToString(), database);
                }
            }

            // After archiving, the database's first measure time becomes endTime, because earlier
            // records no longer exist in it.
            SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "FirstMeasureTime", endTime.ToString(), database);
            // Exit records keep their timestamp in column 10 and go to the "Exit"-prefixed file.
            CreateArchive("Exit" + database, endTime, 10);
        }

        /// <summary>
        /// Restore Archive In Database
        /// </summary>
        /// <param name="database">Database name</param>
        /// <param name="startTime">Start Time</param>
        public static void RestoreArchiveInDatabase(string database, DateTime startTime)
        {
        }

        private static void CreateArchive(string database, DateTime endTime, int dateTimeIndex)
        {
            // HashSets drop duplicate lines and do not promise to keep file order on writing.
            var archiveLines = new HashSet<string>();
            var databaseLines = new HashSet<string>();
            var pathToArchive = @"C:\Growthanalyzer\Databases\archive\" + database + ".CSV";
            var pathToDatabase = @"C:\Growthanalyzer\Databases\" + database + ".CSV";

            // The whole source file is read before it is deleted, so a parse failure on any line
            // leaves both files untouched.
            using (var fs = File.Open(@"C:\Growthanalyzer\Databases\" + database + ".CSV", FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var bs = new BufferedStream(fs))
                {
                    using (var sr = new StreamReader(bs))
                    {
                        string line = string.Empty;
                        while (sr.Peek() >= 0)
                        {
                            line = sr.ReadLine();
                            // Every line must have a parseable date in the given column and
                            // format, or an exception aborts the archive run.
                            if (DateTime.ParseExact(line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[dateTimeIndex], "yyyy-M-d H:m", null) <= endTime)
                            {
                                archiveLines.Add(line);
                            }
                            else
                            {
                                databaseLines.Add(line);
                            }
                        }
                    }
                }
            }

            // The source is deleted and rebuilt from the remaining lines. A failure between here
            // and the final write loses the data held in memory.
            File.Delete(@"C:\Growthanalyzer\Databases\" + database + ".CSV");

            // AppendText creates the file if absent and appends otherwise, so repeated archiving
            // accumulates in one archive file.
            using (StreamWriter sw = File.AppendText(pathToArchive))
            {
                foreach (var archiveLine in archiveLines)
                {
                    sw.WriteLine(archiveLine);
                }
            }

            using (StreamWriter sw = File.AppendText(pathToDatabase))
            {
                foreach (var databaseLine in databaseLines)
                {
                    sw.WriteLine(databaseLine);
                }
            }
        }
    }
}
