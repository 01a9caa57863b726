namespace Growthanalyzer.Service.Database
{
    using Growthanalyzer.Service.Settings;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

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
            // The times in the settings are written and read in en-US, as by every other reader.
            var culture = CultureInfo.GetCultureInfo("en-US");
            // A missing archive CSV means no archive entry exists yet in the settings, so one is
            // added with the database's current first measure time.
            if (!File.Exists(@"C:\Growthanalyzer\Databases\Archive\" + database + ".CSV"))
            {
                var databaseInfoDictionary = new Dictionary<string, string>
                {
                    { "Name", database },
                    { "FirstMeasureTime", SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", database) },
                    { "LastMeasureTime", endTime.ToString(culture) }
                };
                SettingsFileService.AddParrentAndChildsNodes("Archive", "Archives", databaseInfoDictionary);
            }
            else
            {
                var dbFirstMeasureTime = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", database), culture);
                // When the archive already exists, its first time is moved earlier if the database
                // begins before it, and its last time is advanced.
                if (DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "FirstMeasureTime", database), culture) > dbFirstMeasureTime)
                {
                    SettingsFileService.ChangeDatabaseSetting("Archives", "Archive", "FirstMeasureTime", dbFirstMeasureTime.ToString(culture), database);
                }

                SettingsFileService.ChangeDatabaseSetting("Archives", "Archive", "LastMeasureTime", endTime.ToString(culture), database);
            }

            // Column 21 holds the timestamp of a fan record; lines at or before endTime are moved
            // into the archive file.
            CreateArchive(database, endTime, 21);
            // After archiving, the database's first measure time becomes endTime, because earlier
            // records no longer exist in it.
            SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "FirstMeasureTime", endTime.ToString(culture), database);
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
            var culture = CultureInfo.GetCultureInfo("en-US");
            RestoreArchive(database, startTime, 21);
            RestoreArchive("Exit" + database, startTime, 10);

            // The database now begins at startTime, and the archive ends there.
            if (DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", database), culture) > startTime)
            {
                SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "FirstMeasureTime", startTime.ToString(culture), database);
            }

            SettingsFileService.ChangeDatabaseSetting("Archives", "Archive", "LastMeasureTime", startTime.ToString(culture), database);
        }

        /// <summary>
        /// Moves the archived lines stamped at or after startTime back into the database file,
        /// which is rewritten in time order; the other lines stay in the archive file.
        /// </summary>
        private static void RestoreArchive(string database, DateTime startTime, int dateTimeIndex)
        {
            var pathToArchive = @"C:\Growthanalyzer\Databases\Archive\" + database + ".CSV";
            var pathToDatabase = @"C:\Growthanalyzer\Databases\" + database + ".CSV";
            Func<string, DateTime> time = line => MeasureTime(line, dateTimeIndex);

            var archiveLines = File.ReadAllLines(pathToArchive);
            var databaseLines = File.Exists(pathToDatabase) ? File.ReadAllLines(pathToDatabase) : new string[0];
            File.WriteAllLines(pathToDatabase, archiveLines.Where(line => time(line) >= startTime).Concat(databaseLines).OrderBy(time));
            File.WriteAllLines(pathToArchive, archiveLines.Where(line => time(line) < startTime));
        }

        /// <summary>
        /// The time of a database line, in the given column and the logger's format.
        /// </summary>
        private static DateTime MeasureTime(string line, int dateTimeIndex)
        {
            return DateTime.ParseExact(line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[dateTimeIndex], "yyyy-M-d H:m", null);
        }

        private static void CreateArchive(string database, DateTime endTime, int dateTimeIndex)
        {
            // HashSets drop duplicate lines and do not promise to keep file order on writing.
            var archiveLines = new HashSet<string>();
            var databaseLines = new HashSet<string>();
            var pathToArchive = @"C:\Growthanalyzer\Databases\Archive\" + database + ".CSV";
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
                            if (MeasureTime(line, dateTimeIndex) <= endTime)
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
            // accumulates in one archive file; the folder is made on the first archive.
            Directory.CreateDirectory(@"C:\Growthanalyzer\Databases\Archive\");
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
