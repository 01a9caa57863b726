/*
 * Turns a comma-separated logger data file and settings file into two database files: fan lines
 * with the measured values beside the set points and alarms in force, and exit lines with each
 * exit's function, set point, upper band and measured value. SeparateTheData fills two in-memory
 * lists that CreateNewDatabase writes to new files and ImportInfoInDatabase appends to existing
 * ones, each recording measure times in the settings through SettingsFileService. Logger lines are
 * joined to settings lines by parameter id, and conversion stops at the first invalid line, which
 * goes to error.log and sets IsWriteErrors. Times are parsed and written under en-US, with the
 * thread culture switched around that work.
 */
namespace Growthanalyzer.Service.Database
{
    using Growthanalyzer.Converters;
    using Growthanalyzer.DataType.Constants;
    using Growthanalyzer.DataType.Enumerations;
    using Growthanalyzer.Service.Database.Interface;
    using Growthanalyzer.Service.Settings;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// File Service Class
    /// </summary>
    public class FileService : IFileService
    {
        /// <summary>
        /// Exit function codes as found in the settings file's exit function columns: 0 and 7 carry
        /// no set point, and the pairs 1-2, 3-4 and 5-6 pick the air temperature, humidity and
        /// fluid temperature reading as the exit's measured value.
        /// </summary>
        private const string EXIT_DISABLE = "0";
        private const string EXIT_SENSOR_ONE_HEAT = "1";
        private const string EXIT_SENSOR_ONE_COOL = "2";
        private const string EXIT_SENSOR_TWO_HUMIDIFY = "3";
        private const string EXIT_SENSOR_TWO_DEHUMIDIFY = "4";
        private const string EXIT_SENSOR_THREE_HEAT = "5";
        private const string EXIT_SENSOR_THREE_COOL = "6";
        private const string EXIT_TIMER = "7";

        /// <summary>
        /// Converted database lines built by SeparateTheData, one fan and one exit line per kept
        /// logger line. They are only appended to, so they hold what every call on this instance
        /// has added.
        /// </summary>
        private List<string> fanDataMeasures;
        private List<string> exitDataMeasures;
        /// <summary>
        /// Paths of the settings CSV and the logger CSV, read anew on each conversion.
        /// </summary>
        private string settingFile;
        private string dataFile;

        /// <summary>
        /// Gets a value indicating whether the Is Write Data
        /// </summary>
        public bool IsWriteData { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the Is Write Errors
        /// </summary>
        public bool IsWriteErrors { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileService"/> class
        /// And Sets the base values
        /// </summary>
        /// <param name="setting">Settings File</param>
        /// <param name="data">Data File</param>
        public FileService(string setting, string data)
        {
            this.fanDataMeasures = new List<string>();
            this.exitDataMeasures = new List<string>();

            this.settingFile = setting;
            this.dataFile = data;
        }

        /// <summary>
        /// Create New Database
        /// </summary>
        /// <param name="databaseName">Name of database</param>
        public void CreateNewDatabase(string databaseName)
        {
            // Conversion fills the lists first; when they are empty neither file is created and
            // IsWriteData ends false.
            this.SeparateTheData();
            if (this.fanDataMeasures.Count > 0)
            {
                var pathToInfo = @"C:\Growthanalyzer\Databases\" + databaseName + ".CSV";
                // An existing file of that name is replaced: Create truncates it and the writer
                // then writes from the start.
                File.Create(pathToInfo).Close();

                using (StreamWriter fanWriter = new StreamWriter(pathToInfo))
                {
                    for (int i = 0; i < this.fanDataMeasures.Count; i++)
                    {
                        fanWriter.WriteLine(this.fanDataMeasures[i]);
                    }
                }
            }

            if (this.exitDataMeasures.Count > 0)
            {
                // The exit file takes the same name with an Exit prefix, the pairing
                // ArchiveService also uses for its two files.
                var pathToExitInfo = @"C:\Growthanalyzer\Databases\Exit" + databaseName + ".CSV";
                File.Create(pathToExitInfo).Close();

                using (StreamWriter exitWriter = new StreamWriter(pathToExitInfo))
                {
                    for (int i = 0; i < this.exitDataMeasures.Count; i++)
                    {
                        exitWriter.WriteLine(this.exitDataMeasures[i]);
                    }
                }
            }

            // The settings entry holds the first and last fan times and is made only when a fan
            // file exists, so IsWriteData tells the caller whether a database entry came of the
            // call.
            if (this.fanDataMeasures.Count > 0)
            {
                this.SaveTimesInSettingsFile(databaseName);
                this.IsWriteData = true;
            }
            else
            {
                this.IsWriteData = false;
            }
        }

        /// <summary>
        /// Import Info In Database
        /// </summary>
        /// <param name="fanDatabaseFile">fan Database File</param>
        public void ImportInfoInDatabase(string fanDatabaseFile)
        {
            this.SeparateTheData();
            // The exit database is expected beside the fan file under the same name with an Exit
            // prefix; both must exist, as ReadOldDatabase opens them with FileMode.Open.
            var directory = Path.GetDirectoryName(fanDatabaseFile);
            var databaseName = Path.GetFileName(fanDatabaseFile);
            var exitDatabase = directory + "\\Exit" + databaseName;

            // Old lines are keyed by parsed time; Dictionary.Add throws if an existing file holds
            // two lines with the same time.
            var fanFileInfo = this.ReadOldDatabase(fanDatabaseFile, DiagramTypeEnum.Fan);
            var exitFileInfo = this.ReadOldDatabase(exitDatabase, DiagramTypeEnum.Exit);
            // Only when the setting reads exactly False are new lines whose time is already stored
            // dropped; any other value appends every converted line, repeated times included.
            if (SettingsFileService.ReadDatabaseSetting(null, "LastTimeIsDeleteDatabase") == "False")
            {
                this.CheckInformationBeforeImport(this.fanDataMeasures, fanFileInfo, DiagramTypeEnum.Fan);
                this.CheckInformationBeforeImport(this.exitDataMeasures, exitFileInfo, DiagramTypeEnum.Exit);
            }

            // Lines go after the old ones, so the files stay in time order only if the logger data
            // starts after the stored data.
            using (StreamWriter fanWriter = File.AppendText(fanDatabaseFile))
            {
                for (int i = 0; i < this.fanDataMeasures.Count; i++)
                {
                    fanWriter.WriteLine(this.fanDataMeasures[i]);
                }
            }

            using (StreamWriter exitWriter = File.AppendText(exitDatabase))
            {
                for (int i = 0; i < this.exitDataMeasures.Count; i++)
                {
                    exitWriter.WriteLine(this.exitDataMeasures[i]);
                }
            }

            // The last converted fan line gives the new LastMeasureTime; the entry is found by the
            // file name without extension, the same Name that CreateNewDatabase stores.
            if (this.fanDataMeasures.Count > 0)
            {
                // The culture is switched so that ParseExact and ToString use en-US formats; it is
                // restored afterwards, also if parsing throws.
                var oldCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                try
                {
                    string name = Path.GetFileNameWithoutExtension(fanDatabaseFile);
                    // The logger pattern accepts single-digit parts such as month 3 or minute 5;
                    // the time is stored in en-US ToString form, which ArchiveService parses back
                    // with the same culture.
                    var lastDate = DateTime.ParseExact(this.fanDataMeasures[this.fanDataMeasures.Count - 1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[(int)FanColumnEnum.DateAndTime], "yyyy-M-d H:m", null);
                    SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "LastMeasureTime", lastDate.ToString(), name);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = oldCulture;
                }
            }
        }

        /// <summary>
        /// Removes from newInfo, in place, every line whose time already keys oldInfo. After a
        /// removal the index steps back so the line that moved into the freed slot is checked too;
        /// without that the second of two neighbouring matches would be skipped. Times compare as
        /// parsed DateTime values, so text differing only in leading zeros still matches.
        /// </summary>
        private void CheckInformationBeforeImport(List<string> newInfo, Dictionary<DateTime, string[]> oldInfo, DiagramTypeEnum diagram)
        {
            for (int i = 0; i < newInfo.Count; i++)
            {
                var item = newInfo[i].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                DateTime measureTime;
                if (diagram == DiagramTypeEnum.Fan)
                {
                    measureTime = DateTime.Parse(item[(int)FanColumnEnum.DateAndTime]);
                }
                else
                {
                    measureTime = DateTime.Parse(item[(int)ExitColumnEnum.DateAndTime]);
                }

                if (oldInfo.ContainsKey(measureTime))
                {
                    newInfo.Remove(newInfo[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// Records the database in the settings under Databases with its first and last fan times,
        /// taken from the first and last list lines, which follow the logger file's order.
        /// StartMeasureTime and FirstMeasureTime begin equal; ArchiveService later moves
        /// FirstMeasureTime as it archives and restores, while StartMeasureTime stays.
        /// </summary>
        private void SaveTimesInSettingsFile(string name)
        {
            var firstMeasureTimeLine = this.fanDataMeasures[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var lastMeasureTimeLine = this.fanDataMeasures[this.fanDataMeasures.Count - 1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // en-US is set before parsing so the stored strings come out in the form
            // ArchiveService reads with its en-US culture.
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            var startMeasureTime = DateTime.ParseExact(firstMeasureTimeLine[(int)FanColumnEnum.DateAndTime], "yyyy-M-d H:m", null);
            var lastMeasureTime = DateTime.ParseExact(lastMeasureTimeLine[(int)FanColumnEnum.DateAndTime], "yyyy-M-d H:m", null);

            var databaseInfoDictionary = new Dictionary<string, string>
                                {
                                    { "Name", name },
                                    { "StartMeasureTime", startMeasureTime.ToString() },
                                    { "FirstMeasureTime", startMeasureTime.ToString() },
                                    { "LastMeasureTime", lastMeasureTime.ToString() }
                                };
            // The culture is restored before the settings are written; the strings are already
            // formatted.
            Thread.CurrentThread.CurrentCulture = oldCulture;
            SettingsFileService.AddParrentAndChildsNodes("Database", "Databases", databaseInfoDictionary);
        }

        /// <summary>
        /// Walks the logger lines in file order and builds one fan and one exit line for each that
        /// has a settings line with the same parameter id. Each line is checked for column counts,
        /// a parsable time and sensor ranges; the first line failing any check is logged and ends
        /// the walk, so only the lines before it are converted. Consecutive logger lines with the
        /// same time text yield one pair, from the first of them.
        /// </summary>
        private void SeparateTheData()
        {
            // Split drops empty cells, so a line with a blank field arrives with fewer columns
            // than the constant; the counts are checked below.
            var settingLines = ReadCsvFile(this.settingFile, FileConstants.COUNT_OF_SETTING_DATA_COLUMNS, (int)SettingParameterColumnEnum.ParameterId);
            var loggerLines = ReadCsvFile(this.dataFile, FileConstants.COUNT_OF_REAL_DATA_COLUMNS, (int)RealTimeDataColumnEnum.ParameterId);
            var lineNumber = 0;
            string lastTimeRead = string.Empty;

            var oldCulture = Thread.CurrentThread.CurrentCulture;
            // Set for the whole walk: DateTime.Parse of the time column and the ToString of the
            // band sums both follow en-US.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            foreach (var dataLine in loggerLines)
            {
                // Counts every logger line, matched or not, so the logged number is the line's
                // position in the file, starting at 1.
                lineNumber++;

                if (settingLines.ContainsValue(dataLine.Value))
                {
                    // Keys are the split lines and values their ids; with several settings lines
                    // of one id, the first the enumeration yields is used.
                    var setting = settingLines.Where(s => s.Value == dataLine.Value).FirstOrDefault().Key;

                    var errorMessage = string.Empty;
                    var pathToLog = @"C:\Growthanalyzer\Databases\error.log";
                    var mistakeWithColumn = string.Empty;
                    var mistakeWithSensor = string.Empty;

                    // Column counts are checked; a line cut short before its sensor columns is
                    // logged by its column mistake alone.
                    if (setting.Length != FileConstants.COUNT_OF_SETTING_DATA_COLUMNS || dataLine.Key.Length != FileConstants.COUNT_OF_REAL_DATA_COLUMNS)
                    {
                        // Both mistakes are reported together when both apply; the settings
                        // message names the parameter id, the logger one the line number.
                        if (setting.Length != FileConstants.COUNT_OF_SETTING_DATA_COLUMNS)
                        {
                            mistakeWithColumn = "In line with parameter in first column: " + dataLine.Value.ToString() + " no settings file is have mistake with the columns";
                        }

                        if (dataLine.Key.Length != FileConstants.COUNT_OF_REAL_DATA_COLUMNS)
                        {
                            mistakeWithSensor = "In line " + lineNumber + " on logger file is have mistake with the columns. ";
                        }
                    }

                    // Only the log message depends on this parse; the time text itself is copied
                    // into the database lines unchanged.
                    try
                    {
                        DateTime.Parse(dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime]);
                    }
                    catch (Exception)
                    {
                        errorMessage = "In logger file on line " + lineNumber + " the date time format is not correct on column 1. ";
                    }

                    // A line of five or fewer columns keeps all four readings at 0, which lies
                    // inside every range below, so such a line is reported only through its column
                    // mistake.
                    double t1 = 0, t2 = 0, rh = 0, l1 = 0;
                    if (dataLine.Key.Length > 5)
                    {
                        t1 = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.AirTemperatureValue]);
                        t2 = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.FluidTemperatureValue]);
                        rh = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.HumidityValue]);
                        l1 = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.LightValue]);
                    }

                    // Accepted ranges, bounds included: T1 from -25 to 80, T2 from -25 to 100, Rh
                    // and L1 from 0 to 100. For example T1 = 81 adds a message and the line is
                    // logged.
                    if (t1 > 80 || t1 < -25)
                    {
                        errorMessage = errorMessage + "The measure of T1 sensor is: " + t1 + " and this is not possible. ";
                    }

                    if (rh > 100 || rh < 0)
                    {
                        errorMessage = errorMessage + "The measure of Rh sensor is: " + rh + " and this is not possible. ";
                    }

                    if (t2 > 100 || t2 < -25)
                    {
                        errorMessage = errorMessage + "The measure of T2 sensor is: " + t2 + " and this is not possible. ";
                    }

                    if (l1 > 100 || l1 < 0)
                    {
                        errorMessage = errorMessage + "The measure of L1 sensor is: " + l1 + " and this is not possible. ";
                    }

                    // The messages of one line are joined into a single log line; the log is
                    // appended to across runs.
                    if (!string.IsNullOrWhiteSpace(errorMessage) || !string.IsNullOrWhiteSpace(mistakeWithSensor) || !string.IsNullOrWhiteSpace(mistakeWithColumn))
                    {
                        if (!File.Exists(pathToLog))
                        {
                            File.Create(pathToLog).Close();
                        }

                        using (StreamWriter swLog = File.AppendText(pathToLog))
                        {
                            swLog.WriteLine(errorMessage + mistakeWithSensor + mistakeWithColumn);
                        }

                        this.IsWriteErrors = true;
                        // The break leaves the loop but still reaches the culture restore after
                        // it.
                        break;
                    }

                    // Only a change of time text starts a new pair; the comparison is with the
                    // previous kept line only, so equal times further apart are both kept.
                    if (!(lastTimeRead == dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime]))
                    {
                        lastTimeRead = dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime];
                        var exitDataString = new string[FileConstants.COUNT_OF_EXIT_DATABASE_COLUMNS];
                        var fanDataString = new string[FileConstants.COUNT_OF_FAN_DATABASE_COLUMNS];
                        exitDataString[(int)ExitColumnEnum.DateAndTime] = dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime];
                        exitDataString[(int)ExitColumnEnum.ExitOneFunction] = setting[(int)SettingParameterColumnEnum.ExitOneFunction];
                        exitDataString[(int)ExitColumnEnum.ExitTwoFunction] = setting[(int)SettingParameterColumnEnum.ExitTwoFunction];

                        // Set and band keep this default only for functions 0 and 7; the value
                        // keeps it for every code other than 1 to 6.
                        exitDataString[(int)ExitColumnEnum.ExitOneSet] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();
                        exitDataString[(int)ExitColumnEnum.ExitTwoSet] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();
                        exitDataString[(int)ExitColumnEnum.ExitOneHysteresis] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();
                        exitDataString[(int)ExitColumnEnum.ExitTwoHysteresis] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();
                        exitDataString[(int)ExitColumnEnum.ExitOneValue] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();
                        exitDataString[(int)ExitColumnEnum.ExitTwoValue] = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN.ToString();

                        exitDataString[(int)ExitColumnEnum.ExitOne] = dataLine.Key[(int)RealTimeDataColumnEnum.ExitOne];
                        exitDataString[(int)ExitColumnEnum.ExitTwo] = dataLine.Key[(int)RealTimeDataColumnEnum.ExitTwo];

                        // Alarm limits, fan speeds, pressure and switch level come straight from
                        // the settings line; the measured columns come from the logger line.
                        fanDataString[(int)FanColumnEnum.AirTemperatureMaxAlarm] = setting[(int)SettingParameterColumnEnum.AirTemperatureMaxAlarm];
                        fanDataString[(int)FanColumnEnum.AirTemperatureMinAlarm] = setting[(int)SettingParameterColumnEnum.AirTemperatureMinAlarm];
                        fanDataString[(int)FanColumnEnum.AirTemperatureValue] = dataLine.Key[(int)RealTimeDataColumnEnum.AirTemperatureValue];
                        fanDataString[(int)FanColumnEnum.DateAndTime] = dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime];
                        fanDataString[(int)FanColumnEnum.DayNight] = dataLine.Key[(int)RealTimeDataColumnEnum.DayNight];
                        fanDataString[(int)FanColumnEnum.FanOneMaxSpeed] = setting[(int)SettingParameterColumnEnum.FanOneMaxSpeed];
                        fanDataString[(int)FanColumnEnum.FanOneMinSpeed] = setting[(int)SettingParameterColumnEnum.FanOneMinSpeed];
                        fanDataString[(int)FanColumnEnum.FanOnePercentage] = dataLine.Key[(int)RealTimeDataColumnEnum.FanOnePercentage];
                        fanDataString[(int)FanColumnEnum.FanTwoNegativePressure] = setting[(int)SettingParameterColumnEnum.FanTwoNegativePressure];
                        fanDataString[(int)FanColumnEnum.FanTwoPercentage] = dataLine.Key[(int)RealTimeDataColumnEnum.FanTwoPercentage];
                        fanDataString[(int)FanColumnEnum.FluidTemperatureMaxAlarm] = setting[(int)SettingParameterColumnEnum.FluidTemperatureMaxAlarm];
                        fanDataString[(int)FanColumnEnum.FluidTemperatureMinAlarm] = setting[(int)SettingParameterColumnEnum.FluidTemperatureMinAlarm];
                        fanDataString[(int)FanColumnEnum.FluidTemperatureValue] = dataLine.Key[(int)RealTimeDataColumnEnum.FluidTemperatureValue];
                        fanDataString[(int)FanColumnEnum.HumidityMaxAlarm] = setting[(int)SettingParameterColumnEnum.HumidityMaxAlarm];
                        fanDataString[(int)FanColumnEnum.HumidityMinAlarm] = setting[(int)SettingParameterColumnEnum.HumidityMinAlarm];
                        fanDataString[(int)FanColumnEnum.HumidityValue] = dataLine.Key[(int)RealTimeDataColumnEnum.HumidityValue];
                        fanDataString[(int)FanColumnEnum.LightValue] = dataLine.Key[(int)RealTimeDataColumnEnum.LightValue];
                        fanDataString[(int)FanColumnEnum.SwitchLevel] = setting[(int)SettingParameterColumnEnum.SwitchLevel];

                        // Logger column 8 selects which settings set applies: "1" uses the first
                        // thresholds, any other value the alternates, as DatabaseService takes them.
                        if (dataLine.Key[(int)RealTimeDataColumnEnum.DayNight] == "1")
                        {
                            if (exitDataString[(int)ExitColumnEnum.ExitOneFunction] != EXIT_DISABLE && exitDataString[(int)ExitColumnEnum.ExitOneFunction] != EXIT_TIMER)
                            {
                                exitDataString[(int)ExitColumnEnum.ExitOneSet] = setting[(int)SettingParameterColumnEnum.ExitOneDay];
                                // The band column holds set point plus hysteresis, not the
                                // hysteresis alone: a set of 24 with hysteresis 2 gives 26,
                                // written with the en-US decimal point.
                                exitDataString[(int)ExitColumnEnum.ExitOneHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitOneHysteresis]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitOneDay])).ToString();
                            }

                            if (exitDataString[(int)ExitColumnEnum.ExitTwoFunction] != EXIT_DISABLE && exitDataString[(int)ExitColumnEnum.ExitTwoFunction] != EXIT_TIMER)
                            {
                                exitDataString[(int)ExitColumnEnum.ExitTwoSet] = setting[(int)SettingParameterColumnEnum.ExitTwoDay];
                                exitDataString[(int)ExitColumnEnum.ExitTwoHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitTwoHysteresis]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitTwoDay])).ToString();
                            }

                            fanDataString[(int)FanColumnEnum.AirTemperatureSetFan] = setting[(int)SettingParameterColumnEnum.FanOneTemperatureDay];
                            // Fan bands follow the same rule; the temperature and humidity
                            // hysteresis settings serve both branches, only the set points change.
                            fanDataString[(int)FanColumnEnum.AirTemperatureHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneTemperatureDay]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneTemperatureHysteresis])).ToString();
                            fanDataString[(int)FanColumnEnum.HumiditySetFan] = setting[(int)SettingParameterColumnEnum.FanOneHumidityDay];
                            fanDataString[(int)FanColumnEnum.HumidityHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneHumidityDay]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneHumidityHysteresis])).ToString();
                        }
                        else
                        {
                            if (exitDataString[(int)ExitColumnEnum.ExitOneFunction] != EXIT_DISABLE && exitDataString[(int)ExitColumnEnum.ExitOneFunction] != EXIT_TIMER)
                            {
                                exitDataString[(int)ExitColumnEnum.ExitOneSet] = setting[(int)SettingParameterColumnEnum.ExitOneNight];
                                exitDataString[(int)ExitColumnEnum.ExitOneHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitOneHysteresis]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitOneNight])).ToString();
                            }

                            if (exitDataString[(int)ExitColumnEnum.ExitTwoFunction] != EXIT_DISABLE && exitDataString[(int)ExitColumnEnum.ExitTwoFunction] != EXIT_TIMER)
                            {
                                exitDataString[(int)ExitColumnEnum.ExitTwoSet] = setting[(int)SettingParameterColumnEnum.ExitTwoNight];
                                exitDataString[(int)ExitColumnEnum.ExitTwoHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitTwoHysteresis]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.ExitTwoNight])).ToString();
                            }

                            fanDataString[(int)FanColumnEnum.AirTemperatureSetFan] = setting[(int)SettingParameterColumnEnum.FanOneTemperatureNight];
                            fanDataString[(int)FanColumnEnum.AirTemperatureHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneTemperatureNight]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneTemperatureHysteresis])).ToString();
                            fanDataString[(int)FanColumnEnum.HumiditySetFan] = setting[(int)SettingParameterColumnEnum.FanOneHumidityNight];
                            fanDataString[(int)FanColumnEnum.HumidityHysteresis] = (StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneHumidityNight]) + StringToDoubleConverter.ParseStringToDouble(setting[(int)SettingParameterColumnEnum.FanOneHumidityHysteresis])).ToString();
                        }

                        // Exit one, and below exit two, copies the logger reading that matches its
                        // function code, so a code of 3 records the humidity text as logged.
                        if (exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_ONE_COOL || exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_ONE_HEAT)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitOneValue] = dataLine.Key[(int)RealTimeDataColumnEnum.AirTemperatureValue];
                        }
                        else if (exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_TWO_HUMIDIFY || exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_TWO_DEHUMIDIFY)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitOneValue] = dataLine.Key[(int)RealTimeDataColumnEnum.HumidityValue];
                        }
                        else if (exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_THREE_HEAT || exitDataString[(int)ExitColumnEnum.ExitOneFunction] == EXIT_SENSOR_THREE_COOL)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitOneValue] = dataLine.Key[(int)RealTimeDataColumnEnum.FluidTemperatureValue];
                        }

                        if (exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_ONE_COOL || exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_ONE_HEAT)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitTwoValue] = dataLine.Key[(int)RealTimeDataColumnEnum.AirTemperatureValue];
                        }
                        else if (exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_TWO_HUMIDIFY || exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_TWO_DEHUMIDIFY)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitTwoValue] = dataLine.Key[(int)RealTimeDataColumnEnum.HumidityValue];
                        }
                        else if (exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_THREE_HEAT || exitDataString[(int)ExitColumnEnum.ExitTwoFunction] == EXIT_SENSOR_THREE_COOL)
                        {
                            exitDataString[(int)ExitColumnEnum.ExitTwoValue] = dataLine.Key[(int)RealTimeDataColumnEnum.FluidTemperatureValue];
                        }

                        // Here both lists grow together, one line each per kept logger line.
                        this.exitDataMeasures.Add(string.Join(",", exitDataString));
                        this.fanDataMeasures.Add(string.Join(",", fanDataString));
                    }
                }
            }

            Thread.CurrentThread.CurrentCulture = oldCulture;
        }

        /// <summary>
        /// Read Csv File
        /// </summary>
        /// <param name="file">File name in disk</param>
        /// <param name="countOfColumns">Count of columns</param>
        /// <param name="idColumn">Id of column</param>
        /// <returns>Return the readed lines and the idparameters</returns>
        public static Dictionary<string[], int> ReadCsvFile(string file, byte countOfColumns, int idColumn)
        {
            // Keys are the split cells, values the parsed id column. Arrays compare by reference,
            // so every line becomes its own entry even when two lines are equal, and lookups go by
            // value. int.Parse throws when the id cell isn't a whole number, and an empty line
            // gives an empty array and an index error.
            var readLines = new Dictionary<string[], int>();
            using (var fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var bs = new BufferedStream(fs))
                {
                    using (var sr = new StreamReader(bs))
                    {
                        while (sr.Peek() >= 0)
                        {
                            string[] cell = sr.ReadLine().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            readLines.Add(cell, int.Parse(cell[idColumn]));
                        }
                    }
                }
            }

            return readLines;
        }

        /// <summary>
        /// Reads an existing database file into a map from each line's parsed time to its cells;
        /// the type picks the fan or exit time column. Parsing uses the thread's culture at the
        /// time of the call.
        /// </summary>
        private Dictionary<DateTime, string[]> ReadOldDatabase(string database, DiagramTypeEnum diagramType)
        {
            var databaseLines = new Dictionary<DateTime, string[]>();
            using (var fs = File.Open(database, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var bs = new BufferedStream(fs))
                {
                    using (var sr = new StreamReader(bs))
                    {
                        while (sr.Peek() >= 0)
                        {
                            string[] cell = sr.ReadLine().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            if (diagramType == DiagramTypeEnum.Fan)
                            {
                                databaseLines.Add(DateTime.Parse(cell[(int)FanColumnEnum.DateAndTime]), cell);
                            }
                            else
                            {
                                databaseLines.Add(DateTime.Parse(cell[(int)ExitColumnEnum.DateAndTime]), cell);
                            }
                        }
                    }
                }
            }

            return databaseLines;
        }
    }
}
