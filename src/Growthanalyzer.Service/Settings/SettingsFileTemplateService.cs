/*
 * Creates the default settings XML when it is absent and leaves any existing one untouched.
 * CreateSettingsFile checks for the file. If the file is missing, it calls GenerateSettingsFile,
 * which derives a language name and a culture name from the current thread's culture, builds the
 * whole default element tree, makes sure the Resources folder exists and saves the file. Only
 * after that save does CreateSettingsFile create a Backup folder and write its path through
 * SettingsFileService, which reloads and resaves the file, so the two steps must stay in that
 * order.
 */
namespace Growthanalyzer.Service.Settings
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Xml.Linq;

    using Growthanalyzer.DataType.Enumerations;

    /// <summary>
    /// Keeps no fields; every method reads the disk or the current thread culture at call time.
    /// </summary>
    public static class SettingsFileTemplateService
    {
        /// <summary>
        /// Method to check if we have the file.
        /// </summary>
        public static void CreateSettingsFile()
        {
            // If we fail to find the file.
            if (!File.Exists(@"C:\Growthanalyzer\Resources\Settings.xml"))
            {
                // Save the Header
                GenerateSettingsFile();

                // check is there a D partion on disk.
                if (Directory.Exists("D:"))
                {
                    // Create the active directory on drive d:
                    Directory.CreateDirectory(@"D:\Growthanalyzer\Backup");
                    // This works only because the file was just saved with an empty ArchivePath
                    // element directly under Settings; without that element the lookup yields null
                    // and setting its InnerText throws.
                    SettingsFileService.ChangeDatabaseSetting(null, "ArchivePath", @"D:\Growthanalyzer\Backup");
                }
                else
                {
                    // Create the active direcory on drive c:
                    Directory.CreateDirectory(@"C:\Growthanalyzer\Backup");
                    // Reached when no D: root exists; CreateDirectory also makes any missing
                    // parent folders and does nothing if the folder is already there.
                    SettingsFileService.ChangeDatabaseSetting(null, "ArchivePath", @"C:\Growthanalyzer\Backup");
                }
            }
        }

        /// <summary>
        /// Method to create a settings file.
        /// </summary>
        private static void GenerateSettingsFile()
        {
            // Check are we get the right language and culture.
            string language = SetApplicationLanguage();
            // The culture keeps its full name, region included, only when its two-letter code
            // equals an ISOLanguageEnum member name exactly, case included; otherwise it is en-US.
            // It is chosen apart from the language, so the two come from separate checks.
            string culture = SetApplicationCulture();

            // Element names are the keys other readers look up as /Settings/<name> or
            // /Settings/<head>/<parent>/<child> paths, so renaming one breaks those reads. Every
            // value is stored as text: flags as True or False, colors as eight hex digits with
            // alpha first, ranges as Minimum and Maximum pairs. Version holds 1.0 and is compared
            // as a plain string with the update file's Version, so any other text there, even
            // 1.0.0, counts as a newer release.
            XDocument defaultSettings = new XDocument(
                new XElement(
                    "Settings",
                        new XElement("Name", "Growthanalyzer v1.0"),
                        new XElement("Version", "1.0"),
                        new XElement("Update", "Manual"),
                        new XElement("Thermometer", "Celsius"),
                        new XElement("ActiveDatabase", string.Empty),
                        new XElement("DatabaseType", string.Empty),
                        new XElement("UsbPath", string.Empty),
                        new XElement("ArchivePath", string.Empty),
                        new XElement("DaysLength", "5"),
                        new XElement("Language", language),
                        new XElement("ISO", culture),
                        new XElement("LastTimeIsDeleteDatabase", "True"),
                        new XElement("Databases", string.Empty),
                        new XElement("Archives", string.Empty),
                        new XElement(
                            "DiagramSettings",
                            new XElement(
                                "AirTemperature",
                                new XElement("Value", "False"),
                                new XElement("SetFan", "False"),
                                new XElement("Hysteresis", "False"),
                                new XElement("AlarmMin", "False"),
                                new XElement("AlarmMax", "False")),
                            new XElement(
                                "Humidity",
                                new XElement("Value", "False"),
                                new XElement("SetFan", "False"),
                                new XElement("Hysteresis", "False"),
                                new XElement("AlarmMin", "False"),
                                new XElement("AlarmMax", "False")),
                            new XElement(
                                "FluidTemperature",
                                new XElement("Value", "False"),
                                new XElement("AlarmMin", "False"),
                                new XElement("AlarmMax", "False")),
                            new XElement(
                                "Light",
                                new XElement("Value", "False"),
                                new XElement("SwitchLevel", "False"))),
                        new XElement(
                            "Colors",
                            new XElement("Value", "#FFEF5544"),
                            new XElement("Set", "#FFEE5C31"),
                            new XElement("Hysteresis", "#FFFCDCAD"),
                            new XElement("AlarmMin", "#FF048EC3"),
                            new XElement("AlarmMax", "#FFF15545"),
                            new XElement("SwitchLevel", "#FFF15555"),
                            new XElement("Outline", "#FF000000"),
                            new XElement("Day", "#FF010101")),
                        new XElement(
                            "Descriptions",
                            new XElement("Value", "Value"),
                            new XElement("SetFan", "Set Fan"),
                            new XElement("Hysteresis", "Hysteresis"),
                            new XElement("AlarmMax", "Alarm Max"),
                            new XElement("AlarmMin", "Alarm Min"),
                            new XElement("SwitchLevel", "Switch Level"),
                            new XElement("SetExit", "Set Exit")),
                        new XElement(
                            "Values",
                            new XElement("AirTemperature", new XElement("Minimum", "0"), new XElement("Maximum", "40")),
                            new XElement("FluidTemperature", new XElement("Minimum", "-20"), new XElement("Maximum", "50")),
                            new XElement("Humidity", new XElement("Minimum", "10"), new XElement("Maximum", "100")),
                            new XElement("Light", new XElement("Minimum", "0"), new XElement("Maximum", "100")))));

            // Check for the directory.
            CheckForDirectory();
            // CheckForDirectory must run first, since saving to a path whose folder does not exist
            // throws; the save replaces any file at that path.
            defaultSettings.Save(@"C:\Growthanalyzer\Resources\Settings.xml");
        }

        /// <summary>
        /// Method to set culture.
        /// </summary>
        /// <returns>string.</returns>
        private static string SetApplicationCulture()
        {
            // get the current culture and iso language
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            // checking are we havr right iso
            foreach (var iso in Enum.GetValues(typeof(ISOLanguageEnum)))
            {
                // Checking if the given ISO comes from dataType, is in that class
                if (currentCulture.TwoLetterISOLanguageName == iso.ToString())
                {
                    // Return that CurrentLanguage
                    return currentCulture.Name;
                }
            }

            // if it is not registered return default 
            return "en-US";
        }

        /// <summary>
        /// Returns the first word of the culture's English name when it equals a
        /// PossibleLanguagesEnum member name: English (United States) gives English, which is kept
        /// if English is such a member.
        /// </summary>
        private static string SetApplicationLanguage()
        {
            // Get the userslanguage from users culture
            string languageName = Thread.CurrentThread.CurrentCulture.EnglishName;
            // Needs a space in the name: for a name with none, IndexOf gives -1 and Substring
            // throws ArgumentOutOfRangeException.
            languageName = languageName.Substring(0, languageName.IndexOf(" "));

            // Going for every single value in the enumerator
            foreach (PossibleLanguagesEnum language in Enum.GetValues(typeof(PossibleLanguagesEnum)))
            {
                // Checking if the given language comes from dataType, is in that class
                if (languageName == language.ToString())
                {
                    // Return that CurrentCulture
                    return languageName;
                }
            }

            // Fallback when no member matches; the ISO value is picked separately and is not
            // forced to en-US here.
            return "English";
        }

        /// <summary>
        /// Ensures only the Resources folder exists; the Backup folder is created separately in
        /// CreateSettingsFile after the file is written.
        /// </summary>
        private static void CheckForDirectory()
        {
            // If dirrectory not exsist - create it
            if (!Directory.Exists(@"C:\Growthanalyzer\Resources\"))
            {
                // Also creates C:\Growthanalyzer when it is missing.
                Directory.CreateDirectory(@"C:\Growthanalyzer\Resources\");
            }
        }
    }
}
