/*
 * Turns stored fan and exit measurements into per-column diagram points for a chosen time range.
 * The backend is chosen once from the DatabaseType setting. With "CSV", GenerateNewData loads the
 * whole fan and exit tables into time-sorted dictionaries, but only when the path changes, and the
 * GetData methods later cut the range from Start to Start plus days out of them. With "SQLite",
 * GenerateNewData queries that range on every call, and the GetData methods read each row's
 * properties by position. ChangeTheDateTimeValues clears and refills the point sets, fan first and
 * then exit, and GetFanValuesForLine and GetExitValuesForLine filter those sets down to one
 * diagram line.
 */
namespace Growthanalyzer.Service.Diagram.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;

    using Growthanalyzer.Data.Models;
    using Growthanalyzer.DataType.Enumerations;
    using Growthanalyzer.Service.Database;
    using Growthanalyzer.Service.Database.Interface;
    using Growthanalyzer.Service.Diagram.Data.Interface;
    using Growthanalyzer.Service.Settings;

    /// <summary>
    /// Class for fan and exit measurement data service
    /// </summary>
    public class DiagramValueRepositoryService : IDiagramValueRepositoryService
    {
        /// <summary>
        /// The day night position on fan table
        /// </summary>
        private const byte DayNightPositionOnFanTable = 15;

        /// <summary>
        /// The date time position on fan table
        /// </summary>
        private const byte DateTimePositionOnFanTable = 16;

        /// <summary>
        /// The database service previos version
        /// </summary>
        private IDatabaseRepositoryService databaseRepositoryService;

        /// <summary>
        /// The database service
        /// </summary>
        private IDatabaseService databaseService;

        /// <summary>
        /// The data type
        /// </summary>
        private string dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramValueRepositoryService" /> class.
        /// </summary>
        public DiagramValueRepositoryService()
        {
            // The setting is read once here and compared exactly with "CSV" and "SQLite" in the
            // other methods, so a later change to the settings file takes effect only in a new
            // instance. Any other value makes GenerateNewData and both GetData methods do nothing.
            this.dataType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");
            // The point sets and the CSV tables start empty, so GetFanValuesForLine and
            // GetExitValuesForLine return empty lists before anything is loaded. FanDatas and
            // ExitDatas are not created here and stay null until GenerateNewData runs in SQLite
            // mode.
            this.AllFanMeasures = new HashSet<FanDiagram>();
            this.AllExitsMeasures = new HashSet<ExitDiagram>();
            this.PartOfFanData = new Dictionary<DateTime, double[]>();
            this.PartOfExitData = new Dictionary<DateTime, double[]>();
            this.FanDatabaseInformation = new SortedDictionary<DateTime, double[]>();
            this.ExitDatabaseInformation = new SortedDictionary<DateTime, double[]>();
        }

        /// <summary>
        /// Gets or sets the part of data.
        /// </summary>
        /// <value>
        /// The part of data.
        /// </value>
        public Dictionary<DateTime, double[]> PartOfFanData { get; private set; }

        /// <summary>
        /// Gets or sets the part of data.
        /// </summary>
        /// <value>
        /// The part of data.
        /// </value>
        public Dictionary<DateTime, double[]> PartOfExitData { get; private set; }

        /// <summary>
        /// Gets or sets the database information.
        /// </summary>
        /// <value>
        /// The database information.
        /// </value>
        public SortedDictionary<DateTime, double[]> FanDatabaseInformation { get; private set; }

        /// <summary>
        /// Whole exit table for the CSV backend, keyed by time. It is replaced only when
        /// GenerateNewData gets a new path, and GetDataForExitDiagrams takes the current range from
        /// it.
        /// </summary>
        public SortedDictionary<DateTime, double[]> ExitDatabaseInformation { get; private set; }

        /// <summary>
        /// Gets the fan measurements.
        /// </summary>
        /// <value>
        /// The fan measurements.
        /// </value>
        public HashSet<FanDiagram> AllFanMeasures { get; private set; }

        /// <summary>
        /// Exit points for the current range. ChangeTheDateTimeValues empties it,
        /// GetDataForExitDiagrams fills it and GetExitValuesForLine reads it. Calling
        /// GetDataForExitDiagrams on its own adds to the points already held.
        /// </summary>
        public HashSet<ExitDiagram> AllExitsMeasures { get; private set; }

        /// <summary>
        /// Fan rows from the last SQLite query. It is null until GenerateNewData has run in SQLite
        /// mode, and the SQLite branch of GetDataForFanDiagrams enumerates it, so GenerateNewData
        /// must be called first.
        /// </summary>
        public HashSet<FanData> FanDatas { get; private set; }

        /// <summary>
        /// Exit rows from the last SQLite query, with the same null state and the same required
        /// call order as FanDatas.
        /// </summary>
        public HashSet<ExitData> ExitDatas { get; private set; }

        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public DateTime Start { get; set; }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Reads the database file
        /// </summary>
        /// <param name="filePath">The database file path.</param>
        /// <param name="days">The days.</param>
        public void GenerateNewData(string filePath, byte days)
        {
            // The tables are rebuilt only when the path differs from the last one, so repeated
            // calls with the same file reuse what is already loaded.
            if (filePath != this.FilePath)
            {
                this.FilePath = filePath;
                // A repository is created for every new path in either mode, but its tables are
                // read only in CSV mode.
                this.databaseRepositoryService = new DatabaseRepositoryService(this.FilePath);

                if (this.dataType == "CSV")
                {
                    this.databaseRepositoryService.GetAllInformationFromFanDatabaseFile();
                    // AllFanInformations is taken only after GetAllInformationFromFanDatabaseFile
                    // has filled it on the repository. The exit table follows the same two steps
                    // below.
                    this.FanDatabaseInformation = this.databaseRepositoryService.AllFanInformations;
                    // The whole fan table is also stored under the "dataInfos" key of the
                    // application properties, where each newly loaded CSV path replaces it.
                    Application.Current.Properties["dataInfos"] = this.FanDatabaseInformation;

                    this.databaseRepositoryService.GetAllInforamtionFromExitsDatabaseFile();
                    this.ExitDatabaseInformation = this.databaseRepositoryService.AllExitsInformations;
                }
            }

            // Unlike the CSV branch, this runs on every call, even when the path is unchanged.
            // Each call creates a new DatabaseService, calls Connect and queries again.
            if (this.dataType == "SQLite")
            {
                // The service gets the file name without its folder and extension; for example, a
                // path ending in data.db gives data.
                this.databaseService = new DatabaseService(Path.GetFileNameWithoutExtension(this.FilePath));
                this.databaseService.Connect();
                // The connection object is stored under the "connection" application property,
                // replacing the one stored by the previous call.
                Application.Current.Properties["connection"] = this.databaseService.SQLite;

                // The query covers Start to Start plus days; with days set to 3 it ends three days
                // after Start. Start is read as it stands, so it must be set before this call.
                // Because days is a byte, the range is at most 255 days.
                this.databaseService.GetBetweenTwoTimes(this.Start, this.Start.AddDays(days));

                // The GetData methods build points from these sets without filtering them by time
                // again.
                this.ExitDatas = this.databaseService.ExitDatas;
                this.FanDatas = this.databaseService.FanDatas;
            }
        }

        /// <summary>
        /// Gets the coordinates for line.
        /// </summary>
        /// <param name="diagram">The diagram category</param>
        /// <param name="column">Type of the line.</param>
        /// <returns></returns>
        public List<ExitDiagram> GetExitValuesForLine(ExitDiagramEnum diagram, ExitColumnEnum column)
        {
            // Both the diagram and the column must match. The result is a new list, empty when
            // nothing matches, so changing it does not touch AllExitsMeasures.
            return this.AllExitsMeasures.Where(m => m.CoordinateSystem == diagram && m.ColumnType == column).ToList();
        }

        /// <summary>
        /// Gets the coordinates for line.
        /// </summary>
        /// <param name="lineType">Type of the line.</param>
        /// <returns></returns>
        public List<FanDiagram> GetFanValuesForLine(FanColumnEnum lineType)
        {
            // This filters on the column type only and never checks the coordinate system. The
            // result is a new list, empty when no point has that type.
            return this.AllFanMeasures.Where(m => m.Type == lineType).ToList();
        }

        /// <summary>
        /// Changes the date time values.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="days">The days.</param>
        public void ChangeTheDateTimeValues(DateTime start, byte days)
        {
            if (start != this.Start)
            {
                // The CSV branches of both GetData methods read this Start to cut their range. In
                // SQLite mode the rows stay those of the last GenerateNewData query, so a new
                // start shows new data only after GenerateNewData is called again.
                this.Start = start;
            }

            // The points of an earlier range are cleared first, as CoordinateSystemService does
            // before it gets the points, so each call leaves only the points of its own range.
            this.AllFanMeasures.Clear();
            this.AllExitsMeasures.Clear();
            // Fan points are built before exit points. Each method reads only its own table and
            // its own set, so neither result depends on the other.
            this.GetDataForFanDiagrams(days);
            this.GetDataForExitDiagrams(days);
        }

        /// <summary>
        /// Gets the data for the exit diagrams.
        /// </summary>
        public void GetDataForExitDiagrams(byte days)
        {
            // block if its CSV
            if (this.dataType == "CSV")
            {
                // Both ends of the range are inclusive. With days set to 2, rows at Start and at
                // exactly two days later are kept, while a row one second after that is dropped.
                // Keys stay unique because they come from a SortedDictionary.
                this.PartOfExitData =
               this.ExitDatabaseInformation.Where(t => t.Key >= this.Start && t.Key <= this.Start.AddDays(days))
                   .ToDictionary(d => d.Key, d => d.Value);

                foreach (var time in this.PartOfExitData)
                {
                    // Each ExitColumnEnum member is tried in turn, and its numeric value is used
                    // as the index into the row's array. The enum values must therefore match the
                    // column positions of the loaded row.
                    foreach (var no in Enum.GetValues(typeof(ExitColumnEnum)))
                    {
                        // These five columns are never turned into exit points.
                        if ((ExitColumnEnum)no != ExitColumnEnum.ExitOneFunction && (ExitColumnEnum)no != ExitColumnEnum.ExitTwoFunction
                            && (ExitColumnEnum)no != ExitColumnEnum.ExitOne && (ExitColumnEnum)no != ExitColumnEnum.ExitTwo
                            && (ExitColumnEnum)no != ExitColumnEnum.DateAndTime)
                        {
                            var measurement = new ExitDiagram();
                            measurement.Time = time.Key;
                            measurement.ColumnType = (ExitColumnEnum)no;

                            // If a row's array is shorter than a used member's value, this line
                            // throws IndexOutOfRangeException.
                            measurement.Value = time.Value[(int)measurement.ColumnType];

                            // ExitOne measurement columns
                            if ((ExitColumnEnum)no == ExitColumnEnum.ExitOneValue
                                || (ExitColumnEnum)no == ExitColumnEnum.ExitOneHysteresis
                                || (ExitColumnEnum)no == ExitColumnEnum.ExitOneSet)
                            {
                                // The three ExitOne columns share one coordinate system, so
                                // GetExitValuesForLine can select them with
                                // ExitDiagramEnum.ExitOne and a column.
                                measurement.CoordinateSystem = ExitDiagramEnum.ExitOne;

                                // ExitOne points take their function from column 0 and
                                // ExitTwo points from column 5. The double is truncated to int
                                // before the cast. A code with no matching member still casts and
                                // is stored as that number.
                                measurement.Function = (ExitFunctionEnum)(int)time.Value[(int)ExitColumnEnum.ExitOneFunction];
                            }

                            // ExitTwo measurement columns
                            else if ((ExitColumnEnum)no == ExitColumnEnum.ExitTwoValue
                                || (ExitColumnEnum)no == ExitColumnEnum.ExitTwoSet
                                || (ExitColumnEnum)no == ExitColumnEnum.ExitTwoHysteresis)
                            {
                                measurement.CoordinateSystem = ExitDiagramEnum.ExitTwo;
                                measurement.Function = (ExitFunctionEnum)(int)time.Value[(int)ExitColumnEnum.ExitTwoFunction];
                            }

                            // A member outside both groups is still added, keeping the
                            // CoordinateSystem and Function that a new ExitDiagram has by default.
                            this.AllExitsMeasures.Add(measurement);
                        }
                    }
                }
            }

            else if (this.dataType == "SQLite")
            {
                // Each row yields six points, three per exit, all at the row's time. The days
                // argument is not used in this branch, because the range was set by the earlier
                // query.
                foreach (var exit in this.ExitDatas)
                {
                    // general
                    var date = (DateTime)exit.GetType().GetProperties().ElementAt(10).GetValue(exit);
                    // Properties are read by their position in the array that GetProperties
                    // returns for the row's runtime type. Position 10 is the time, 0 and 5 are the
                    // two function codes, and 1 to 3 and 6 to 8 are the values. Adding or
                    // reordering properties shifts these positions, and each cast unboxes, so a
                    // property of any other type throws InvalidCastException.
                    var leftSide = (byte)exit.GetType().GetProperties().ElementAt(0).GetValue(exit);
                    var rightSide = (byte)exit.GetType().GetProperties().ElementAt(5).GetValue(exit);

                    // convert enum
                    var leftSideFunc = (ExitFunctionEnum)Enum.Parse(typeof(ExitFunctionEnum), leftSide.ToString());
                    // Enum.Parse of a digit string returns the value with that number even when no
                    // member is defined for it, so a code of 7 becomes (ExitFunctionEnum)7. This
                    // matches the plain cast used in the CSV branch.
                    var rightSideFunc = (ExitFunctionEnum)Enum.Parse(typeof(ExitFunctionEnum), rightSide.ToString());

                    // ExitOne points take their ColumnType in the order Value, Set, Hysteresis,
                    // from properties 1, 2 and 3, and all three share the left-hand function code.
                    var exit1 = new ExitDiagram();
                    exit1.ColumnType = ExitColumnEnum.ExitOneValue;
                    exit1.CoordinateSystem = ExitDiagramEnum.ExitOne;
                    exit1.Time = date;
                    exit1.Function = leftSideFunc;
                    exit1.Value = (double)exit.GetType().GetProperties().ElementAt(1).GetValue(exit);

                    this.AllExitsMeasures.Add(exit1);

                    var exit2 = new ExitDiagram();
                    exit2.ColumnType = ExitColumnEnum.ExitOneSet;
                    exit2.CoordinateSystem = ExitDiagramEnum.ExitOne;
                    exit2.Time = date;
                    exit2.Function = leftSideFunc;
                    exit2.Value = (double)exit.GetType().GetProperties().ElementAt(2).GetValue(exit);

                    this.AllExitsMeasures.Add(exit2);

                    var exit3 = new ExitDiagram();
                    exit3.ColumnType = ExitColumnEnum.ExitOneHysteresis;
                    exit3.CoordinateSystem = ExitDiagramEnum.ExitOne;
                    exit3.Time = date;
                    exit3.Function = leftSideFunc;
                    exit3.Value = (double)exit.GetType().GetProperties().ElementAt(3).GetValue(exit);

                    this.AllExitsMeasures.Add(exit3);

                    // now right site
                    var exit4 = new ExitDiagram();
                    // ExitTwo points mirror ExitOne, using the right-hand function code and
                    // properties 6, 7 and 8.
                    exit4.ColumnType = ExitColumnEnum.ExitTwoValue;
                    exit4.CoordinateSystem = ExitDiagramEnum.ExitTwo;
                    exit4.Time = date;
                    exit4.Function = rightSideFunc;
                    exit4.Value = (double)exit.GetType().GetProperties().ElementAt(6).GetValue(exit);

                    this.AllExitsMeasures.Add(exit4);

                    var exit5 = new ExitDiagram();
                    exit5.ColumnType = ExitColumnEnum.ExitTwoSet;
                    exit5.CoordinateSystem = ExitDiagramEnum.ExitTwo;
                    exit5.Time = date;
                    exit5.Function = rightSideFunc;
                    exit5.Value = (double)exit.GetType().GetProperties().ElementAt(7).GetValue(exit);

                    this.AllExitsMeasures.Add(exit5);


                    var exit6 = new ExitDiagram();
                    exit6.ColumnType = ExitColumnEnum.ExitTwoHysteresis;
                    exit6.CoordinateSystem = ExitDiagramEnum.ExitTwo;
                    exit6.Time = date;
                    exit6.Function = rightSideFunc;
                    exit6.Value = (double)exit.GetType().GetProperties().ElementAt(8).GetValue(exit);

                    this.AllExitsMeasures.Add(exit6);
                }

            }

        }

        /// <summary>
        /// Gets the data for the fan diagrams.
        /// </summary>
        public void GetDataForFanDiagrams(byte days)
        {
            // block if its CSV
            if (this.dataType == "CSV")
            {
                // This uses the same inclusive range as the exit table, so rows at both Start and
                // Start plus days are kept.
                this.PartOfFanData =
               this.FanDatabaseInformation.Where(t => t.Key >= this.Start && t.Key <= this.Start.AddDays(days))
                   .ToDictionary(d => d.Key, d => d.Value);

                foreach (var time in this.PartOfFanData)
                {
                    // As with exits, each FanColumnEnum value is the index into the row array, so
                    // the enum values must follow the CSV column positions.
                    foreach (var no in Enum.GetValues(typeof(FanColumnEnum)))
                    {
                        // FanOnePercentage is skipped before its value is read. The other columns
                        // excluded further down are still read from the array, so each row must
                        // also reach their indexes.
                        if ((FanColumnEnum)no != FanColumnEnum.FanOnePercentage)
                        {
                            var measurement = new FanDiagram();
                            measurement.Type = (FanColumnEnum)no;
                            measurement.Time = time.Key;

                            measurement.Value = time.Value[(int)measurement.Type];

                            // AirTemperature measurement columns
                            if ((FanColumnEnum)no == FanColumnEnum.AirTemperatureValue
                                || (FanColumnEnum)no == FanColumnEnum.AirTemperatureSetFan
                                || (FanColumnEnum)no == FanColumnEnum.AirTemperatureHysteresis
                                || (FanColumnEnum)no == FanColumnEnum.AirTemperatureMaxAlarm
                                || (FanColumnEnum)no == FanColumnEnum.AirTemperatureMinAlarm)
                            {
                                measurement.CoordinateSystem = FanDiagramEnum.AirTemperature;
                            }

                            // Humidity measurement columns
                            else if ((FanColumnEnum)no == FanColumnEnum.HumidityValue || (FanColumnEnum)no == FanColumnEnum.HumiditySetFan || (FanColumnEnum)no == FanColumnEnum.HumidityHysteresis
                                || (FanColumnEnum)no == FanColumnEnum.HumidityMaxAlarm || (FanColumnEnum)no == FanColumnEnum.HumidityMinAlarm)
                            {
                                measurement.CoordinateSystem = FanDiagramEnum.Humidity;
                            }

                            // FluidTemperature measurement columns
                            else if ((FanColumnEnum)no == FanColumnEnum.FluidTemperatureValue || (FanColumnEnum)no == FanColumnEnum.FluidTemperatureMaxAlarm || (FanColumnEnum)no == FanColumnEnum.FluidTemperatureMinAlarm)
                            {
                                measurement.CoordinateSystem = FanDiagramEnum.FluidTemperature;
                            }

                            // Light measurement columns
                            else if ((FanColumnEnum)no == FanColumnEnum.LightValue || (FanColumnEnum)no == FanColumnEnum.SwitchLevel)
                            {
                                // A column in none of these four groups keeps the default
                                // CoordinateSystem of a new FanDiagram.
                                measurement.CoordinateSystem = FanDiagramEnum.Light;
                            }

                            // columns not written to the coordinate list
                            if ((FanColumnEnum)no != FanColumnEnum.FanOnePercentage
                                && (FanColumnEnum)no != FanColumnEnum.FanOneMinSpeed
                                && (FanColumnEnum)no != FanColumnEnum.FanOneMaxSpeed
                                && (FanColumnEnum)no != FanColumnEnum.FanTwoPercentage
                                && (FanColumnEnum)no != FanColumnEnum.FanTwoNegativePressure
                                && (FanColumnEnum)no != FanColumnEnum.DateAndTime)
                            {
                                // DayNight is not in the exclusion list above, so it is added here
                                // with its default CoordinateSystem, just as the SQLite branch
                                // adds its day and night point without one.
                                this.AllFanMeasures.Add(measurement);
                            }
                        }
                    }
                }
            }

            else if (this.dataType == "SQLite")
            {
                // Each row yields sixteen points at the row's time. Properties 0 to 14 become the
                // fifteen measurement points, and property 15 becomes the day and night point. The
                // days argument is not used here.
                foreach (var fan in this.FanDatas)
                {
                    // Position 16 must hold the row's DateTime. Like every position below, it
                    // counts in the property array that GetProperties returns for the row's
                    // runtime type, so changing the row's properties shifts all of them.
                    var date = (DateTime)fan.GetType().GetProperties().ElementAt(DateTimePositionOnFanTable).GetValue(fan);

                    var fan1 = new FanDiagram();
                    // Air temperature takes properties 0 to 4 in the order value, set, hysteresis,
                    // max alarm, min alarm.
                    fan1.CoordinateSystem = FanDiagramEnum.AirTemperature;
                    fan1.Time = date;
                    fan1.Type = FanColumnEnum.AirTemperatureValue;
                    fan1.Value = (double)fan.GetType().GetProperties().ElementAt(0).GetValue(fan);
                    this.AllFanMeasures.Add(fan1);

                    var fan2 = new FanDiagram();
                    fan2.CoordinateSystem = FanDiagramEnum.AirTemperature;
                    fan2.Time = date;
                    fan2.Type = FanColumnEnum.AirTemperatureSetFan;
                    fan2.Value = (double)fan.GetType().GetProperties().ElementAt(1).GetValue(fan);
                    this.AllFanMeasures.Add(fan2);

                    var fan3 = new FanDiagram();
                    fan3.CoordinateSystem = FanDiagramEnum.AirTemperature;
                    fan3.Time = date;
                    fan3.Type = FanColumnEnum.AirTemperatureHysteresis;
                    fan3.Value = (double)fan.GetType().GetProperties().ElementAt(2).GetValue(fan);
                    this.AllFanMeasures.Add(fan3);

                    var fan4 = new FanDiagram();
                    fan4.CoordinateSystem = FanDiagramEnum.AirTemperature;
                    fan4.Time = date;
                    fan4.Type = FanColumnEnum.AirTemperatureMaxAlarm;
                    fan4.Value = (double)fan.GetType().GetProperties().ElementAt(3).GetValue(fan);
                    this.AllFanMeasures.Add(fan4);

                    var fan5 = new FanDiagram();
                    fan5.CoordinateSystem = FanDiagramEnum.AirTemperature;
                    fan5.Time = date;
                    fan5.Type = FanColumnEnum.AirTemperatureMinAlarm;
                    fan5.Value = (double)fan.GetType().GetProperties().ElementAt(4).GetValue(fan);
                    this.AllFanMeasures.Add(fan5);

                    var fan6 = new FanDiagram();
                    // Humidity takes properties 5 to 9, in the same order as air temperature.
                    fan6.CoordinateSystem = FanDiagramEnum.Humidity;
                    fan6.Time = date;
                    fan6.Type = FanColumnEnum.HumidityValue;
                    fan6.Value = (double)fan.GetType().GetProperties().ElementAt(5).GetValue(fan);
                    this.AllFanMeasures.Add(fan6);

                    var fan7 = new FanDiagram();
                    fan7.CoordinateSystem = FanDiagramEnum.Humidity;
                    fan7.Time = date;
                    fan7.Type = FanColumnEnum.HumiditySetFan;
                    fan7.Value = (double)fan.GetType().GetProperties().ElementAt(6).GetValue(fan);
                    this.AllFanMeasures.Add(fan7);

                    var fan8 = new FanDiagram();
                    fan8.CoordinateSystem = FanDiagramEnum.Humidity;
                    fan8.Time = date;
                    fan8.Type = FanColumnEnum.HumidityHysteresis;
                    fan8.Value = (double)fan.GetType().GetProperties().ElementAt(7).GetValue(fan);
                    this.AllFanMeasures.Add(fan8);

                    var fan9 = new FanDiagram();
                    fan9.CoordinateSystem = FanDiagramEnum.Humidity;
                    fan9.Time = date;
                    fan9.Type = FanColumnEnum.HumidityMaxAlarm;
                    fan9.Value = (double)fan.GetType().GetProperties().ElementAt(8).GetValue(fan);
                    this.AllFanMeasures.Add(fan9);

                    var fan10 = new FanDiagram();
                    fan10.CoordinateSystem = FanDiagramEnum.Humidity;
                    fan10.Time = date;
                    fan10.Type = FanColumnEnum.HumidityMinAlarm;
                    fan10.Value = (double)fan.GetType().GetProperties().ElementAt(9).GetValue(fan);
                    this.AllFanMeasures.Add(fan10);

                    var fan11 = new FanDiagram();
                    // Fluid temperature has no set or hysteresis point, so only properties 10 to
                    // 12 map to it: value, max alarm and min alarm.
                    fan11.CoordinateSystem = FanDiagramEnum.FluidTemperature;
                    fan11.Time = date;
                    fan11.Type = FanColumnEnum.FluidTemperatureValue;
                    fan11.Value = (double)fan.GetType().GetProperties().ElementAt(10).GetValue(fan);
                    this.AllFanMeasures.Add(fan11);

                    var fan12 = new FanDiagram();
                    fan12.CoordinateSystem = FanDiagramEnum.FluidTemperature;
                    fan12.Time = date;
                    fan12.Type = FanColumnEnum.FluidTemperatureMaxAlarm;
                    fan12.Value = (double)fan.GetType().GetProperties().ElementAt(11).GetValue(fan);
                    this.AllFanMeasures.Add(fan12);

                    var fan13 = new FanDiagram();
                    fan13.CoordinateSystem = FanDiagramEnum.FluidTemperature;
                    fan13.Time = date;
                    fan13.Type = FanColumnEnum.FluidTemperatureMinAlarm;
                    fan13.Value = (double)fan.GetType().GetProperties().ElementAt(12).GetValue(fan);
                    this.AllFanMeasures.Add(fan13);

                    var fan14 = new FanDiagram();
                    // Light takes properties 13 and 14, the light value and the switch level.
                    fan14.CoordinateSystem = FanDiagramEnum.Light;
                    fan14.Time = date;
                    fan14.Type = FanColumnEnum.LightValue;
                    fan14.Value = (double)fan.GetType().GetProperties().ElementAt(13).GetValue(fan);
                    this.AllFanMeasures.Add(fan14);

                    var fan15 = new FanDiagram();
                    fan15.CoordinateSystem = FanDiagramEnum.Light;
                    fan15.Time = date;
                    fan15.Type = FanColumnEnum.SwitchLevel;
                    fan15.Value = (double)fan.GetType().GetProperties().ElementAt(14).GetValue(fan);
                    this.AllFanMeasures.Add(fan15);

                    var fan16 = new FanDiagram();
                    fan16.Time = date;
                    fan16.Type = FanColumnEnum.DayNight;
                    // The bool at position 15 becomes 1 for true and 0 for false, and the cast
                    // throws if that property is not a bool.
                    byte dayNight = (bool)fan.GetType().GetProperties().ElementAt(DayNightPositionOnFanTable).GetValue(fan) ? (byte)1 : (byte)0;
                    fan16.Value = dayNight;
                    this.AllFanMeasures.Add(fan16);
                }
            }
        }
    }
}
