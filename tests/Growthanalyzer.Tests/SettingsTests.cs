/*
 * Walks one settings file through a first start, top-level, nested and keyed edits, and a second
 * start, all inside a temporary working directory.
 */
using System.Collections.Generic;
using System.IO;
using Growthanalyzer.Service.Settings;
using Xunit;

namespace Growthanalyzer.Tests
{
    public class SettingsTests : WorkingDirectory
    {
        [Fact]
        public void TemplateWritesTheFileOnFirstStartAndEachFormReadsAndChangesIt()
        {
            SettingsFileTemplateService.CreateSettingsFile();
            Assert.True(File.Exists(@"C:\Growthanalyzer\Resources\Settings.xml"));
            // The newly created template already holds an ArchivePath default.
            Assert.Equal(@"C:\Growthanalyzer\Backup", SettingsFileService.ReadDatabaseSetting(null, "ArchivePath"));

            SettingsFileService.ChangeDatabaseSetting(null, "DaysLength", "7");
            Assert.Equal("7", SettingsFileService.ReadDatabaseSetting(null, "DaysLength"));

            SettingsFileService.ChangeDatabaseSetting("Values", "AirTemperature", "Maximum", "45");
            Assert.Equal("45", SettingsFileService.ReadDatabaseSetting("Values", "AirTemperature", "Maximum"));

            // Adds a Database node under Databases with Value and FirstMeasureTime children; the
            // trailing "farm" argument in the next calls selects that node by its Value.
            SettingsFileService.AddParrentAndChildsNodes("Database", "Databases",
                new Dictionary<string, string> { { "Value", "farm" }, { "FirstMeasureTime", "1/1/2026" } });
            SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "FirstMeasureTime", "2/1/2026", "farm");
            Assert.Equal("2/1/2026", SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", "farm"));
            // A key that no Database node carries reads as an empty string rather than failing.
            Assert.Equal(string.Empty, SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", "other"));

            // An existing file is kept on the next start.
            SettingsFileTemplateService.CreateSettingsFile();
            Assert.Equal("7", SettingsFileService.ReadDatabaseSetting(null, "DaysLength"));
        }
    }
}
