/*
 * Drives each database job through the same service calls the screens make: building CSV and
 * SQLite databases from a logger file and its settings file, importing, reading back spans,
 * exporting, archiving, restoring, backing up, deleting settings records, filtering and paging.
 * Each test writes its inputs with Input under the base class's Folder, builds databases with
 * NewCsv or NewSqlite, then checks the written lines and the settings records read back with
 * Setting. xUnit makes a new instance for each test, so the constructor's CreateSettingsFile runs
 * before every test. Tests that open a SQLite connection close it themselves at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Filter;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Service.Settings;
using Xunit;

namespace Growthanalyzer.Tests
{
    // Each database job through the services the screens call, on a LOGGER.CSV and SETTINGS.CSV the
    // test writes. The databases live where the code names them: C:\Growthanalyzer\Databases\<name>.CSV
    // is one file name here, and SQLite opens <name>.sqlite inside the folder "C:\Growthanalyzer\Databases\".
    public class DatabaseTests : WorkingDirectory
    {
        /// <summary>
        /// Joined to names by plain concatenation, so the trailing backslash is part of every
        /// database path built here, e.g. Databases + "farm" + ".CSV".
        /// </summary>
        private const string Databases = @"C:\Growthanalyzer\Databases\";
        /// <summary>
        /// A fixed culture, so 21.5 is written with a dot in logger rows and expected times match
        /// whatever culture the machine runs in.
        /// </summary>
        private static readonly CultureInfo EnUs = CultureInfo.GetCultureInfo("en-US");

        // SETTINGS.CSV (SettingParameterColumnEnum) for parameter 7: exit one cools on air (2) at 24
        // by day, 18 by night, hysteresis 2; exit two is off; alarms air 5-35, humidity 20-90, fluid
        // 10-60; fan one 15-85 %; fan set air 22/16 + 1.5, humidity 65/70 + 5; pressure 40; switch 50.
        private const string Settings = "7,2,0,24,18,2,30,25,3,5,35,20,90,10,60,15,85,22,16,1.5,65,70,5,40,50";

        // LOGGER.CSV rows (RealTimeDataColumnEnum): time, parameter id, T1, Rh, T2, L1, fan one %,
        // fan two %, day, exit one, exit two.
        private static string Row(string time, double airTemperature, string parameter = "7", string day = "1")
        {
            // Only the time, parameter id, air temperature and day flag vary: Row(t, 21.5) gives
            // "t,7,21.5,55,30,40,60,20,1,1,0". The fixed 55, 30, 40, 60 and 20 therefore reappear
            // in every expected database line.
            return time + "," + parameter + "," + airTemperature.ToString(EnUs) + ",55,30,40,60,20," + day + ",1,0";
        }

        /// <summary>
        /// Day1, Day2 and Day3 are 8:00 rows on three days in a row, with air at 21.5, 23 and 25.
        /// Night1 is 20:00 on the first day, with air 18 and day flag 0. Archive and restore cut
        /// points fall between them.
        /// </summary>
        private static readonly string Day1 = Row("2026-5-1 8:0", 21.5);
        private static readonly string Night1 = Row("2026-5-1 20:0", 18, day: "0");
        private static readonly string Day2 = Row("2026-5-2 8:0", 23);
        private static readonly string Day3 = Row("2026-5-3 8:0", 25);

        // Writes a logger file with its settings beside it into its own folder; returns the logger path.
        private string Input(string folder, string[] logger, params string[] settings)
        {
            // One subfolder per input keeps the SETTINGS.CSV and LOGGER.CSV of different inputs
            // from overwriting each other.
            var directory = Directory.CreateDirectory(Path.Combine(Folder, folder)).FullName;
            // With no settings given, the single Settings line is written. Any lines given replace
            // it entirely, as the short-settings test does with two lines.
            File.WriteAllLines(Path.Combine(directory, "SETTINGS.CSV"), settings.Length == 0 ? new[] { Settings } : settings);
            File.WriteAllLines(Path.Combine(directory, "LOGGER.CSV"), logger);
            // Callers find the settings file as this file's sibling through GetDirectoryName.
            return Path.Combine(directory, "LOGGER.CSV");
        }

        // NewViewModel.CheckTheCorrectFiles, CSV branch, with "keep the source files".
        private string NewCsv(string name, params string[] logger)
        {
            var file = Input(name, logger);
            // The settings path comes first, the logger path second.
            var service = new FileService(Path.Combine(Path.GetDirectoryName(file), "SETTINGS.CSV"), file);
            service.CreateNewDatabase(name);
            Assert.True(service.IsWriteData);
            // The last step of the screen's keep-the-source-files branch: it records "False" for
            // LastTimeIsDeleteDatabase.
            SettingsFileService.ChangeDatabaseSetting(null, "LastTimeIsDeleteDatabase", "False");
            // The path is built here, not taken from the service, so a test fails if the service
            // writes its database anywhere else.
            return Databases + name + ".CSV";
        }

        // NewViewModel.CheckTheCorrectFiles, SQLite branch, the connection left open for the test.
        private DatabaseService NewSqlite(string name, params string[] logger)
        {
            // The folder must exist before Connect opens the database file inside it.
            Directory.CreateDirectory(Databases);
            var service = new DatabaseService(name);
            // Connect comes before Create, as in the screen's branch. The returned service keeps
            // the connection open, and the caller closes barn.SQLite.
            service.Connect();
            service.Create(Input(name, logger));
            Assert.True(service.IsWriteData);
            return service;
        }

        // Both New branches on a logger file with a fault, as far as each gets.
        private static (FileService, DatabaseService) NewFromBadInput(string logger)
        {
            Directory.CreateDirectory(Databases);
            var files = new FileService(Path.Combine(Path.GetDirectoryName(logger), "SETTINGS.CSV"), logger);
            // Neither service's IsWriteData is asserted here; the callers check the flags, the
            // written lines and error.log.
            files.CreateNewDatabase("farm");
            var barn = new DatabaseService("barn");
            barn.Connect();
            barn.Create(logger);
            // Closed at once, unlike NewSqlite. Callers only read flags and the already loaded
            // FanDatas afterwards.
            barn.SQLite.Close();
            return (files, barn);
        }

        // A time as the settings hold it (en-US).
        private static string Time(int month, int day, int hour)
        {
            // Time(5, 1, 8) is the first day's 8:00 row, formatted as DateTime.ToString writes it
            // in en-US, which is the form the settings compare against.
            return new DateTime(2026, month, day, hour, 0, 0).ToString(EnUs);
        }

        private static string Setting(string head, string parent, string child, string name)
        {
            // The first three arguments pick the group of settings records, and the last names the
            // database whose record is read.
            return SettingsFileService.ReadDatabaseSetting(head, parent, child, name);
        }

        public DatabaseTests()
        {
            SettingsFileTemplateService.CreateSettingsFile();
        }

        [Fact]
        public void NewWritesTheCsvDatabaseWithItsTimesAndTheSqliteTables()
        {
            // The rows are traced as follows. By day, set 22 and 23.5 = 22 + 1.5, humidity 65 and
            // 70 = 65 + 5. By night, 16 and 17.5, then 70 and 75. Column 15 holds the day flag,
            // and column 21 holds the logger time copied as written.
            var farm = NewCsv("farm", Day1, Night1);

            // Fan line: values, set/hysteresis/alarms from the settings, fans, time in column 21;
            // exit line: function, value (air for exit one), set, set + hysteresis, on, and 2000 when off.
            Assert.Equal(new[]
            {
                "21.5,22,23.5,35,5,55,65,70,90,20,30,60,10,40,50,1,60,15,85,20,40,2026-5-1 8:0",
                "18,16,17.5,35,5,55,70,75,90,20,30,60,10,40,50,0,60,15,85,20,40,2026-5-1 20:0",
            }, File.ReadAllLines(farm));
            // Exit one reads air (function 2): value 21.5, set 24 and 26 = 24 + 2 hysteresis, on
            // 1. Exit two (function 0) has 2000 in its three value columns. The time sits in
            // column 10.
            Assert.Equal("2,21.5,24,26,1,0,2000,2000,2000,0,2026-5-1 8:0", File.ReadAllLines(Databases + "Exitfarm.CSV")[0]);
            // The first and last measure times are those of the earliest and the latest row, 8:00
            // and 20:00.
            Assert.Equal(Time(5, 1, 8), Setting("Databases", "Database", "FirstMeasureTime", "farm"));
            Assert.Equal(Time(5, 1, 20), Setting("Databases", "Database", "LastMeasureTime", "farm"));

            var barn = NewSqlite("barn", Day1, Night1);
            // The span covers the whole first day, so both rows are read.
            barn.GetBetweenTwoTimes(new DateTime(2026, 5, 1), new DateTime(2026, 5, 2));
            // By day the fan set and hysteresis come from the settings though exit two is off.
            var day = barn.FanDatas.Single(f => f.DayNight);
            // The hysteresis fields hold set plus hysteresis (23.5, 70), not the raw 1.5 and 5.
            Assert.Equal(new[] { 22, 23.5, 65, 70 }, new[] { day.AirTemperatureSetFan, day.AirTemperatureHysteresis, day.HumiditySetFan, day.HumidityHysteresis });
            // The night row takes the night air set point, 16.
            Assert.Equal(16, barn.FanDatas.Single(f => !f.DayNight).AirTemperatureSetFan);
            // Only the 8:00 exit row is checked: 21.5, 24, 26.
            Assert.Equal(new[] { 21.5, 24, 26 }, barn.ExitDatas.Where(e => e.DateAndTime.Hour == 8).Select(e => new[] { e.ExitOneValue, e.ExitOneSetExit, e.ExitOneHysteresis }).Single());
            Assert.Equal(Time(5, 1, 20), Setting("Databases", "Database", "LastMeasureTime", "barn"));
            barn.SQLite.Close();
        }

        [Fact]
        public void ADayColumnOtherThanOneGivesTheCsvDatabaseTheNightSetPointsAsSqliteTakesThem()
        {
            var farm = NewCsv("farm", Day1, Row("2026-5-1 20:0", 18, day: "2"));
            // A day flag of 2 still yields the night values 16/17.5 and 70/75, while column 15
            // keeps the 2 as written.
            Assert.Equal("18,16,17.5,35,5,55,70,75,90,20,30,60,10,40,50,2,60,15,85,20,40,2026-5-1 20:0", File.ReadAllLines(farm)[1]);
        }

        [Fact]
        public void ImportAddsALaterLoggerFileWithoutRepeatingRows()
        {
            NewCsv("farm", Day1, Night1);
            // The importer splits the path it is given into folder and name; on Linux only "/" splits,
            // so the test hands it C:/Growthanalyzer/Databases/farm.CSV and puts the files there:
            // the exit file it then names "<folder>\Exitfarm.CSV".
            var farm = "C:/Growthanalyzer/Databases/farm.CSV";
            Directory.CreateDirectory(Path.GetDirectoryName(farm));
            // The exit file goes to the name with a backslash before Exitfarm, which is the name
            // the importer builds.
            File.Move(Databases + "farm.CSV", farm);
            File.Move(Databases + "Exitfarm.CSV", @"C:/Growthanalyzer/Databases\Exitfarm.CSV");
            // The later logger repeats Night1, so the import must skip it.
            var later = Input("later", new[] { Night1, Day2 });
            new FileService(Path.Combine(Path.GetDirectoryName(later), "SETTINGS.CSV"), later).ImportInfoInDatabase(farm);

            // There are three times, not four: Night1 is taken only once.
            Assert.Equal(new[] { "2026-5-1 8:0", "2026-5-1 20:0", "2026-5-2 8:0" }, File.ReadAllLines(farm).Select(l => l.Split(',')[21]));
            // The exit file grows by the same single new row.
            Assert.Equal(3, File.ReadAllLines(@"C:/Growthanalyzer/Databases\Exitfarm.CSV").Length);
            // The last measure time moves on to the second day's 8:00.
            Assert.Equal(Time(5, 2, 8), Setting("Databases", "Database", "LastMeasureTime", "farm"));

            var barn = NewSqlite("barn", Day1, Night1);
            barn.Import(later);
            barn.GetBetweenTwoTimes(new DateTime(2026, 5, 1), new DateTime(2026, 5, 3));
            // One fan row and one exit row each for Day1, Night1 and Day2; the repeated Night1 is
            // stored once.
            Assert.Equal(3, barn.FanDatas.Count);
            Assert.Equal(3, barn.ExitDatas.Count);
            Assert.Equal(Time(5, 2, 8), Setting("Databases", "Database", "LastMeasureTime", "barn"));

            // The same service imports an earlier logger file: its own rows give the new first time.
            barn.Import(Input("earlier", new[] { Row("2026-4-30 8:0", 20) }));
            // Importing an older row moves the first measure time back to that row.
            Assert.Equal(Time(4, 30, 8), Setting("Databases", "Database", "FirstMeasureTime", "barn"));
            barn.SQLite.Close();
        }

        [Fact]
        public void ReadBackGivesTheDiagramAndTheFilterTheRowsOfASpan()
        {
            var barn = NewSqlite("barn", Day1, Night1, Day2);
            // The span starts after Day1 and ends exactly at Day2's 8:00. Day2 is still returned,
            // so the end is included, giving 18 and 23.
            barn.GetBetweenTwoTimes(new DateTime(2026, 5, 1, 12, 0, 0), new DateTime(2026, 5, 2, 8, 0, 0));
            Assert.Equal(new[] { 18.0, 23 }, barn.FanDatas.Select(f => f.AirTemperatureValue).OrderBy(v => v));
            Assert.Equal(2, barn.ExitDatas.Count);

            // The first day from 0:00 to 23:00 holds Day1 and Night1 only.
            var filter = barn.GetDataForFilter(new DateTime(2026, 5, 1), new DateTime(2026, 5, 1, 23, 0, 0));
            Assert.Equal(new[] { new DateTime(2026, 5, 1, 8, 0, 0), new DateTime(2026, 5, 1, 20, 0, 0) }, filter.Select(f => f.Date).OrderBy(d => d));
            // Each row carries the alarm limits from the settings (air 35/5, humidity 90/20, fluid
            // 60/10) and the fixed logger values 55, 30 and 40.
            Assert.All(filter, f => Assert.Equal(new[] { 35, 5, 55, 90, 20, 30, 60, 10, 40.0 },
                new[] { f.AirTemperatureMax, f.AirTemperatureMin, f.HumidityValue, f.HumidityMax, f.HumidityMin, f.FluidTemperatureValue, f.FluidTemperatureMax, f.FluidTemperatureMin, f.LightValue }));
            barn.SQLite.Close();
        }

        [Fact]
        public void ExportWritesTheSqliteRowsInTheLayoutOfTheCsvDatabase()
        {
            var farm = NewCsv("farm", Day1, Night1, Day2);
            var barn = NewSqlite("barn", Day1, Night1, Day2);
            // Export returns the path of the file it wrote, named after its argument.
            Assert.Equal(Databases + "all.CSV", barn.Export("all"));
            // Exported lines equal those the CSV branch writes from the same logger, and the exit
            // file matches too.
            Assert.Equal(File.ReadAllLines(farm), File.ReadAllLines(Databases + "all.CSV"));
            Assert.Equal(File.ReadAllLines(Databases + "Exitfarm.CSV"), File.ReadAllLines(Databases + "Exitall.CSV"));

            barn.Export("night", new DateTime(2026, 5, 1, 12, 0, 0), new DateTime(2026, 5, 2));
            Assert.Equal(new[] { File.ReadAllLines(farm)[1] }, File.ReadAllLines(Databases + "night.CSV"));
            Assert.Equal(new[] { File.ReadAllLines(Databases + "Exitfarm.CSV")[1] }, File.ReadAllLines(Databases + "Exitnight.CSV"));
            barn.SQLite.Close();
        }

        [Fact]
        public void ArchiveMovesTheLinesUpToADateAndRecordsTheTimes()
        {
            var farm = NewCsv("farm", Day1, Night1, Day2, Day3);

            // The archive screen calls it in the user's culture; the settings keep en-US times.
            var culture = CultureInfo.CurrentCulture;
            // de-DE writes dates differently from en-US, so the setting checks below show that the
            // archive keeps en-US times.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                ArchiveService.CreateArchiveFromDatabase("farm", new DateTime(2026, 5, 1, 12, 0, 0));
                // The second call appends Night1 and Day2 to the Day1 already archived by the
                // first call.
                ArchiveService.CreateArchiveFromDatabase("farm", new DateTime(2026, 5, 2, 12, 0, 0));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // Only Day3 stays in the database.
            Assert.Equal(new[] { "2026-5-3 8:0" }, File.ReadAllLines(farm).Select(l => l.Split(',')[21]));
            Assert.Single(File.ReadAllLines(Databases + "Exitfarm.CSV"));
            Assert.Equal(new[] { "2026-5-1 8:0", "2026-5-1 20:0", "2026-5-2 8:0" }, File.ReadAllLines(Databases + @"Archive\farm.CSV").Select(l => l.Split(',')[21]));
            Assert.Equal(3, File.ReadAllLines(Databases + @"Archive\Exitfarm.CSV").Length);
            // The archive's first time is that of its earliest row. Its last time, and the
            // database's new first time, are the cut date (noon of the second day), not a row
            // time.
            Assert.Equal(Time(5, 1, 8), Setting("Archives", "Archive", "FirstMeasureTime", "farm"));
            Assert.Equal(Time(5, 2, 12), Setting("Archives", "Archive", "LastMeasureTime", "farm"));
            Assert.Equal(Time(5, 2, 12), Setting("Databases", "Database", "FirstMeasureTime", "farm"));
        }

        [Fact]
        public void RestoreMovesTheArchivedLinesFromADateBackInTimeOrder()
        {
            var farm = NewCsv("farm", Day1, Night1, Day2, Day3);
            // Moves Day1, Night1 and Day2 into the archive, leaving Day3.
            ArchiveService.CreateArchiveFromDatabase("farm", new DateTime(2026, 5, 2, 12, 0, 0));

            // Restoring from noon of the first day brings back Night1 and Day2, and they land
            // ahead of Day3 in time order.
            ArchiveService.RestoreArchiveInDatabase("farm", new DateTime(2026, 5, 1, 12, 0, 0));

            Assert.Equal(new[] { "2026-5-1 20:0", "2026-5-2 8:0", "2026-5-3 8:0" }, File.ReadAllLines(farm).Select(l => l.Split(',')[21]));
            Assert.Equal(new[] { "2026-5-1 20:0", "2026-5-2 8:0", "2026-5-3 8:0" }, File.ReadAllLines(Databases + "Exitfarm.CSV").Select(l => l.Split(',')[10]));
            // Day1's first field is its time, so only Day1 remains archived.
            Assert.Equal(new[] { Day1.Split(',')[0] }, File.ReadAllLines(Databases + @"Archive\farm.CSV").Select(l => l.Split(',')[21]));
            Assert.Single(File.ReadAllLines(Databases + @"Archive\Exitfarm.CSV"));
            // Both the database's first time and the archive's last time become the restore date.
            Assert.Equal(Time(5, 1, 12), Setting("Databases", "Database", "FirstMeasureTime", "farm"));
            Assert.Equal(Time(5, 1, 12), Setting("Archives", "Archive", "LastMeasureTime", "farm"));
        }

        [Fact]
        public void BackupZipsTheDatabasesWithTheSettingsAndRestoresThem()
        {
            var inside = Path.Combine(Databases, "Settings.xml");
            Directory.CreateDirectory(Databases);
            File.WriteAllText(Path.Combine(Databases, "farm.CSV"), Day1);
            // DaysLength is set to 7 before the backup, so its later return to 7 shows the
            // settings came back from the zip.
            SettingsFileService.ChangeDatabaseSetting(null, "DaysLength", "7");
            // On Linux the settings copy "C:\Growthanalyzer\Databases\Settings.xml" is a file beside the
            // folder, not in it: a link inside the folder makes the two names one file for the zip.
            File.CreateSymbolicLink(inside, Path.Combine(Folder, @"C:\Growthanalyzer\Databases\Settings.xml"));

            BackupService.GenerateBackupFile();

            // The zip sits in the folder named by the ArchivePath setting.
            var zip = SettingsFileService.ReadDatabaseSetting(null, "ArchivePath") + "//growthanalyzer-database.zip";
            Assert.True(File.Exists(zip));
            // After the backup, the link is removed, farm.CSV is changed and DaysLength is set to
            // 9, so the restore has something to undo.
            File.Delete(inside);
            File.WriteAllText(Path.Combine(Databases, "farm.CSV"), Day2);
            SettingsFileService.ChangeDatabaseSetting(null, "DaysLength", "9");
            // ... and for the restore, the name beside the folder leads to the extracted copy inside.
            File.CreateSymbolicLink(@"C:\Growthanalyzer\Databases\Settings.xml", Path.Combine(Folder, inside));

            BackupService.RestoreDatabaseFile(zip);

            // The database file returns to its backed-up content.
            Assert.Equal(Day1, File.ReadAllText(Path.Combine(Databases, "farm.CSV")));
            Assert.Equal("7", SettingsFileService.ReadDatabaseSetting(null, "DaysLength"));
        }

        [Fact]
        public void RestoreOfABackupWithoutTheSettingsKeepsTheInstalledSettings()
        {
            var backup = Directory.CreateDirectory(Path.Combine(Folder, "backup")).FullName;
            File.WriteAllText(Path.Combine(backup, "farm.CSV"), Day1);
            var zip = Path.Combine(Folder, "growthanalyzer-database.zip");
            // A zip holding only farm.CSV and no Settings.xml.
            System.IO.Compression.ZipFile.CreateFromDirectory(backup, zip);
            Directory.CreateDirectory(Databases);
            File.WriteAllText(Path.Combine(Databases, "farm.CSV"), Day2);
            SettingsFileService.ChangeDatabaseSetting(null, "DaysLength", "9");

            BackupService.RestoreDatabaseFile(zip);

            // The database file is still restored from the zip.
            Assert.Equal(Day1, File.ReadAllText(Path.Combine(Databases, "farm.CSV")));
            // DaysLength keeps the value 9 set before the restore, so the installed settings stay.
            Assert.Equal("9", SettingsFileService.ReadDatabaseSetting(null, "DaysLength"));
        }

        [Fact]
        public void DeleteRemovesOnlyTheSettingsRecordsOfTheDeletedDatabase()
        {
            NewCsv("farm", Day1, Night1, Day2);
            NewCsv("barn", Day1);
            // Archiving gives farm an Archives record as well, so both deletions have a record to
            // remove.
            ArchiveService.CreateArchiveFromDatabase("farm", new DateTime(2026, 5, 1, 12, 0, 0));

            // DeleteViewModel.DeleteTheOldDatabase removes the database's and its archive's records.
            SettingsFileService.DeleteSettingRecord("Databases", "Database", "farm");
            SettingsFileService.DeleteSettingRecord("Archives", "Archive", "farm");

            // Only barn's Databases record is left.
            Assert.Equal(new[] { "barn" }, SettingsFileService.ReadFewSameDatabaseSettings("Databases", "Database", "Value"));
            Assert.Empty(SettingsFileService.ReadFewSameDatabaseSettings("Archives", "Archive", "Value"));
        }

        [Fact]
        public void FilterSelectsBySpanAndValueOverTheCsvReadingsAndOverSqlite()
        {
            // FilterViewModel: the span ends a day after the picked end; CSV readings are the
            // diagram's (DatabaseRepositoryService), SQLite goes through the connection.
            var span = new DateTimeFilter(new DateTime(2026, 5, 1), new DateTime(2026, 5, 1).AddDays(1));
            // Rows pass when their air value lies from 20 to 30. In the span, Day1 (21.5) passes
            // and Night1 (18) does not; Day2 lies outside the span.
            var air = new ValueFilter(ValueFilterEnum.AirTemperature, 20, 30);

            var readings = new DatabaseRepositoryService(NewCsv("farm", Day1, Night1, Day2));
            readings.GetAllInformationFromFanDatabaseFile();
            var csv = air.GetAllData(span.GetAllCSVData(readings.AllFanInformations));
            Assert.Equal(new DateTime(2026, 5, 1, 8, 0, 0), Assert.Single(csv).Date);

            // Marks barn as the active database in the settings before the SQLite branch runs.
            SettingsFileService.ChangeDatabaseSetting(null, "ActiveDatabase", "barn");
            var barn = NewSqlite("barn", Day1, Night1, Day2);
            var sqlite = air.GetAllData(span.GetAllSQliteData(barn.SQLite));
            Assert.Equal(21.5, Assert.Single(sqlite).AirTemperatureValue);
            barn.SQLite.Close();
        }

        [Fact]
        public void PagerAndPaginatorPageTheResultsAndWrapAround()
        {
            // 23 results with light values 1 to 23, so pages of ten hold 10, 10 and 3.
            var results = Enumerable.Range(1, 23).Select(i => new Data.Models.Filter { LightValue = i }).ToHashSet();
            var pager = new Growthanalyzer.Service.Filter.PagerService { NumberOfItemsPerPage = 10, Page = 1, AllResults = results };

            // Next from page 1 gives page 2, values 11 to 20.
            Assert.Equal(Enumerable.Range(11, 10), pager.Next().Select(f => (int)f.LightValue));
            Assert.Equal(new[] { 21, 22, 23 }, pager.Next().Select(f => (int)f.LightValue));
            // Next after the last page wraps around to page 1.
            Assert.Equal(1, pager.Next().First().LightValue);
            Assert.Equal(1, pager.Page);
            Assert.Equal(10, pager.First().Count);
            Assert.Equal(21, pager.Last().First().LightValue);

            // Prev before page 1 wraps to the last page.
            var paginator = new Paginator { NumberOfItemsPerPage = 10, Page = 1, AllResults = results };
            // Prev from page 1 wraps to the last page, 3, which is 23 / 10 rounded up.
            Assert.Equal(new[] { 21, 22, 23 }, paginator.Prev().Select(f => (int)f.LightValue));
            Assert.Equal(3, paginator.Page);
            // A second Prev goes on to page 2, starting at 11.
            Assert.Equal(11, paginator.Prev().First().LightValue);
        }

        /// <summary>
        /// The first case has T1 at 90, a value the code rejects. The second case is a row cut to
        /// four columns; its message names its line, 2.
        /// </summary>
        [Theory]
        [InlineData("2026-5-1 9:0,7,90,55,30,40,60,20,1,1,0", "The measure of T1 sensor is: 90 and this is not possible.")]
        [InlineData("2026-5-1 9:0,7,21.5,55", "In line 2 on logger file is have mistake with the columns.")]
        public void ALoggerRowOutOfRangeOrCutShortIsLoggedAndStopsTheScan(string row, string message)
        {
            // The bad row sits between Day1 and Day2, so whatever follows it shows whether the
            // scan stopped there.
            var logger = Input("bad", new[] { Day1, row, Day2 });
            var (files, barn) = NewFromBadInput(logger);

            Assert.True(files.IsWriteErrors);
            Assert.True(barn.IsWriteErrors);
            // Only Day1 reaches either database; Day2, after the bad row, is never written.
            Assert.Single(File.ReadAllLines(Databases + "farm.CSV"));
            Assert.Single(barn.FanDatas);
            // Every line in error.log carries the expected message.
            Assert.All(File.ReadAllLines(Databases + "error.log"), l => Assert.Contains(message, l));
        }

        [Fact]
        public void ASettingsRowWithoutItsColumnsIsLoggedByParameterIdAndAnUnknownIdIsSkipped()
        {
            // The second settings line is the first one with its leading 7 replaced by 8 and its
            // last column (50) cut off by the Substring. That leaves 24 columns instead of 25. The
            // parameter 9 row has no settings line at all.
            var logger = Input("short", new[] { Row("2026-5-1 7:0", 20, parameter: "9"), Row("2026-5-1 8:0", 20, parameter: "8") },
                Settings, "8" + Settings.Substring(1, Settings.LastIndexOf(',') - 1));
            var (files, barn) = NewFromBadInput(logger);

            // Neither row is written by either service.
            Assert.False(files.IsWriteData);
            Assert.False(barn.IsWriteData);
            // error.log holds two lines for id 8 after both services have read the file, and none
            // of that message for id 9.
            Assert.Equal(2, File.ReadAllLines(Databases + "error.log").Count(l => l.StartsWith("In line with parameter in first column: 8 no settings")));
        }
    }
}
