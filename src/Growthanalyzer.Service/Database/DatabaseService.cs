/*
 * Keeps a logger's readings in a SQLite file with three tables (Fans, Exits, Basics), each keyed
 * by a unique measurement time, and moves data between that file, the logger's CSV files and CSV
 * exports. Connect opens the file and must run first. Create then makes the tables and imports.
 * Import parses a logger CSV against the SETTINGS.CSV beside it into the FanDatas, ExitDatas and
 * BasicDatas sets, inserts them in one transaction, and widens the first and last measure times
 * kept in the settings file. GetBetweenTwoTimes refills FanDatas and ExitDatas from a time range,
 * GetDataForFilter returns a separate set, and Export writes a range back out as two CSV files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Growthanalyzer.Converters;
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Constants;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Service.Database.Interface;
using Growthanalyzer.Service.Settings;
using System.Threading;
using System.Globalization;
using System.Data.SQLite;

namespace Growthanalyzer.Service.Database
{
    /// <summary>
    /// The sets and the IsWrite flags are state shared across calls. Each Import replaces all three
    /// sets, while GetBetweenTwoTimes replaces FanDatas and ExitDatas and leaves BasicDatas as the
    /// last import left it.
    /// </summary>
    public class DatabaseService : IDatabaseService
    {
        #region Constants For Digital Exit
        /// <summary>
        /// Codes for what a digital exit follows, compared with the ExitOneFunction and
        /// ExitTwoFunction bytes from the settings row. Codes 0 (disable) and 7 (timer) get no set
        /// point. Codes 1 and 2 follow the air temperature, 3 and 4 the humidity, and 5 and 6 the
        /// fluid temperature. Any other code gets a set point but keeps the default value.
        /// </summary>
        private const byte EXIT_DISABLE = 0;
        private const byte EXIT_SENSOR_ONE_HEAT = 1;
        private const byte EXIT_SENSOR_ONE_COOL = 2;
        private const byte EXIT_SENSOR_TWO_HUMIDIFY = 3;
        private const byte EXIT_SENSOR_TWO_DEHUMIDIFY = 4;
        private const byte EXIT_SENSOR_THREE_HEAT = 5;
        private const byte EXIT_SENSOR_THREE_COOL = 6;
        private const byte EXIT_TIMER = 7;
        #endregion

        #region Constructor
        /// <summary>
        /// Base constructor of DatabaseService instance
        /// </summary>
        /// <param name="database">The name of databse file and the name of sheet by this reason</param>
        public DatabaseService(string database)
        {
            // This connection has no connection string and is not opened here. Connect replaces
            // it, so Connect must run before Create, Import, Export or either query.
            SQLite = new SQLiteConnection();
            Database = database;
            FanDatas = new HashSet<FanData>();
            ExitDatas = new HashSet<ExitData>();
            BasicDatas = new HashSet<FanBasicData>();
        }
        #endregion

        #region Connection
        /// <summary>
        /// Connect to database
        /// </summary>
        public void Connect()
        {
            const string folder = @"C:\Growthanalyzer\Databases\";
            // The file is the Database name with a .sqlite extension in the fixed databases
            // folder.
            SQLite = new SQLiteConnection("Data Source=" + folder + "//" + Database + ".sqlite; Version=3;");
            if (SQLite.State != System.Data.ConnectionState.Open) SQLite.Open();
        }
        #endregion

        #region GenerateDatabase
        /// <summary>
        /// Generates a new database 
        /// </summary>
        /// <param name="realTimeData"></param>
        public void Create(string realTimeData)
        {
            // The three creates run in one transaction, opened and closed with plain begin and end
            // statements on this command. Because of "if not exists", calling Create on a file
            // that already has the tables keeps their rows and only imports.
            using (var sqlite = new SQLiteCommand(SQLite))
            {
                sqlite.CommandText = "begin";
                sqlite.ExecuteNonQuery();

                // Every table keys its rows by a unique DateAndTime. Import's insert or ignore
                // relies on this to skip a time already stored, and Export joins Fans to Basics on
                // it.
                string createManagementData =
                    "create table if not exists Fans (AirTemperatureValue double not null, AirTemperatureSetFan double not null, AirTemperatureHysteresis double not null, AirTemperatureMaxAlarm double not null, " +
                    "AirTemperatureMinAlarm double not null, HumidityValue double not null, HumiditySetFan double not null, HumidityHysteresis double not null, HumidityMaxAlarm double not null, " +
                    "HumidityMinAlarm double not null, FluidTemperatureValue double not null, FluidTemperatureMaxAlarm double not null, " +
                    "FluidTemperatureMinAlarm double not null, LightValue double not null, SwitchLevel double not null, DayNight int2 not null, DateAndTime datetime unique not null)";
                sqlite.CommandText = createManagementData;
                sqlite.ExecuteNonQuery();

                // Unlike the other two tables, every exit column except DateAndTime accepts NULL.
                string createExitData =
                    "create table if not exists Exits (ExitOneFunction int8, ExitOneValue double, ExitOneSet double, ExitOneHysteresis double, ExitOne int2, ExitTwoFunction int8, ExitTwoValue double, " +
                    "ExitTwoSet double, ExitTwoHysteresis double, ExitTwo int2, DateAndTime datetime unique not null)";
                sqlite.CommandText = createExitData;
                sqlite.ExecuteNonQuery();

                // Basics holds the fan speed settings and fan percentages that Export joins back
                // to Fans by time.
                string createdBasicData =
                    "create table if not exists Basics (FanOnePercentage double not null, FanTwoPercentage double not null, FanOneMinSpeed double not null, FanOneMaxSpeed double not null, " +
                    "FanTwoNegativePressure double not null, DateAndTime datetime unique not null)";
                sqlite.CommandText = createdBasicData;
                sqlite.ExecuteNonQuery();

                sqlite.CommandText = "end";
                sqlite.ExecuteNonQuery();
            }


            // The import runs after the end statement, in its own transaction, so the tables are
            // committed before any row goes in.
            Import(realTimeData);
        }
        #endregion

        #region Export
        /// <summary>
        /// Writes all rows of the database as a CSV database named database (see Export with a
        /// time span) and returns the path of its fan file.
        /// </summary>
        public string Export(string database)
        {
            // DateTime.MinValue and MaxValue as bounds take every row. DateTimeSQLite turns them
            // into "1-01-01 00:00:00" and "9999-12-31 23:59:59", and since '-' sorts before any
            // digit, the first compares below any four-digit year.
            return Export(database, DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// Writes the rows from start to end (both included) to &lt;database&gt;.CSV and
        /// Exit&lt;database&gt;.CSV in the layout FileService writes: fan lines of 22 columns with the
        /// time in column 21, exit lines of 11 columns with the time in column 10. Returns the path
        /// of the fan file.
        /// </summary>
        public string Export(string database, DateTime start, DateTime end)
        {
            // Both output files go to the fixed databases folder, and the exit file takes the same
            // name with Exit in front. Existing files of those names are overwritten.
            var pathToInfo = @"C:\Growthanalyzer\Databases\" + database + ".CSV";
            var fanLines = new List<string>();
            var exitLines = new List<string>();
            // With the en-US culture, numbers use a dot as decimal separator, so a value like 21.5
            // never carries a comma that would split a CSV cell.
            CultureInfo culture = CultureInfo.GetCultureInfo("en-US");
            using (var sqlite = new SQLiteCommand(SQLite))
            {
                // Both selects run inside one begin/end pair, so they read the file in one state.
                sqlite.CommandText = "begin";
                sqlite.ExecuteNonQuery();

                // The bound parameters stay on the command and are reused by the exits select
                // below, which names the same @start and @end.
                sqlite.Parameters.Add(new SQLiteParameter("@start", DateTimeSQLite(start)));
                sqlite.Parameters.Add(new SQLiteParameter("@end", DateTimeSQLite(end)));

                // The join keeps only times present in both Fans and Basics, so a Fans row without
                // its Basics row is not exported. The select places the five Basics columns
                // between DayNight and DateAndTime, giving 22 columns with the time last, which
                // ExportLine depends on.
                sqlite.CommandText = "SELECT f.AirTemperatureValue, f.AirTemperatureSetFan, f.AirTemperatureHysteresis, f.AirTemperatureMaxAlarm, f.AirTemperatureMinAlarm, " +
                    "f.HumidityValue, f.HumiditySetFan, f.HumidityHysteresis, f.HumidityMaxAlarm, f.HumidityMinAlarm, f.FluidTemperatureValue, f.FluidTemperatureMaxAlarm, " +
                    "f.FluidTemperatureMinAlarm, f.LightValue, f.SwitchLevel, f.DayNight, b.FanOnePercentage, b.FanOneMinSpeed, b.FanOneMaxSpeed, b.FanTwoPercentage, " +
                    "b.FanTwoNegativePressure, f.DateAndTime FROM Fans f JOIN Basics b ON b.DateAndTime = f.DateAndTime " +
                    "WHERE f.DateAndTime >= @start AND f.DateAndTime <= @end ORDER BY f.DateAndTime";
                using (SQLiteDataReader sqlReader = sqlite.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        fanLines.Add(ExportLine(sqlReader, culture));
                    }
                }

                // Exits are read on their own, with no join, also ordered by time, as 11 columns
                // with DateAndTime last.
                sqlite.CommandText = "SELECT ExitOneFunction, ExitOneValue, ExitOneSet, ExitOneHysteresis, ExitOne, ExitTwoFunction, ExitTwoValue, ExitTwoSet, " +
                    "ExitTwoHysteresis, ExitTwo, DateAndTime FROM Exits WHERE DateAndTime >= @start AND DateAndTime <= @end ORDER BY DateAndTime";
                using (SQLiteDataReader sqlReader = sqlite.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        exitLines.Add(ExportLine(sqlReader, culture));
                    }
                }

                sqlite.CommandText = "end";
                sqlite.ExecuteNonQuery();
            }

            // The files are written after end, so a range with no rows still writes two empty
            // files.
            File.WriteAllLines(pathToInfo, fanLines);
            File.WriteAllLines(@"C:\Growthanalyzer\Databases\Exit" + database + ".CSV", exitLines);
            return pathToInfo;
        }

        /// <summary>
        /// Joins one row as a CSV database line: the last column is the time as the logger writes
        /// it ("2020-3-5 7:4"), every other column a number (on/off and day/night as 1 or 0).
        /// </summary>
        private string ExportLine(SQLiteDataReader sqlReader, CultureInfo culture)
        {
            // Cells are indexed by column: the last index holds the time and every earlier one is
            // read as a double. This relies on each select putting DateAndTime last.
            var cells = new string[sqlReader.FieldCount];
            for (int i = 0; i < cells.Length - 1; i++)
            {
                // GetDouble also reads the integer columns, so function codes come out as whole
                // numbers such as 3, with no decimal part.
                cells[i] = sqlReader.GetDouble(i).ToString(culture);
            }
            // Seconds are dropped, so two rows within the same minute export the same time text.
            cells[cells.Length - 1] = sqlReader.GetDateTime(cells.Length - 1).ToString("yyyy-M-d H:m", culture);
            return string.Join(",", cells);
        }

        /// <summary>
        /// Replaces FanDatas and ExitDatas with the rows whose time lies between start and end,
        /// both included, and leaves BasicDatas untouched. Each value is read back by turning the
        /// stored cell into text and parsing it with StringToDoubleConverter.
        /// </summary>
        public void GetBetweenTwoTimes(DateTime start, DateTime end)
        {
            // Clearing first makes the sets hold only this range, not rows from an earlier import
            // or read.
            if (FanDatas.Count != 0 || ExitDatas.Count != 0)
            {
                FanDatas.Clear();
                ExitDatas.Clear();
            }
            using (var sqlite = new SQLiteCommand(SQLite))
            {
                sqlite.CommandText = "begin";
                sqlite.ExecuteNonQuery();

                // The same two bound parameters serve both selects below.
                sqlite.Parameters.Add(new SQLiteParameter("@start", DateTimeSQLite(start)));
                sqlite.Parameters.Add(new SQLiteParameter("@end", DateTimeSQLite(end)));

                sqlite.CommandText = "SELECT AirTemperatureHysteresis, AirTemperatureMaxAlarm, AirTemperatureMinAlarm, AirTemperatureSetFan, AirTemperatureValue, " +
                    "DateAndTime, DayNight, FluidTemperatureMaxAlarm, FluidTemperatureMinAlarm, FluidTemperatureValue, HumidityHysteresis, HumidityMaxAlarm, HumidityMinAlarm, " +
                    "HumiditySetFan, HumidityValue, LightValue, SwitchLevel From Fans WHERE DateAndTime >= @start AND DateAndTime <= @end";

                // This select has no ORDER BY, so rows are added to the set in whatever order the
                // reader returns them.
                SQLiteDataReader sqlReader = sqlite.ExecuteReader();

                while (sqlReader.Read())
                {
                    FanData data = new FanData();
                    data.AirTemperatureHysteresis = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureHysteresis"].ToString());
                    data.AirTemperatureMaxAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureMaxAlarm"].ToString());
                    data.AirTemperatureMinAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureMinAlarm"].ToString());
                    data.AirTemperatureSetFan = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureSetFan"].ToString());
                    data.AirTemperatureValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureValue"].ToString());
                    // DateTime.Parse reads the stored time text with the thread's current culture.
                    data.DateAndTime = DateTime.Parse(sqlReader["DateAndTime"].ToString());
                    // A stored 1 reads as day (true); any other value, including 0, reads as
                    // night.
                    data.DayNight = sqlReader["DayNight"].ToString() == "1";
                    data.FluidTemperatureMaxAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureMaxAlarm"].ToString());
                    data.FluidTemperatureMinAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureMinAlarm"].ToString());
                    data.FluidTemperatureValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureValue"].ToString());
                    data.HumidityHysteresis = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityHysteresis"].ToString());
                    data.HumidityMaxAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityMaxAlarm"].ToString());
                    data.HumidityMinAlarm = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityMinAlarm"].ToString());
                    data.HumiditySetFan = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumiditySetFan"].ToString());
                    data.HumidityValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityValue"].ToString());
                    data.LightValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["LightValue"].ToString());
                    data.SwitchLevel = StringToDoubleConverter.ParseStringToDouble(sqlReader["SwitchLevel"].ToString());


                    FanDatas.Add(data);
                }
                // The reader is closed before the command runs its next statement, since a command
                // cannot start another reader while one is open on it.
                sqlReader.Close();

                sqlite.CommandText = "SELECT DateAndTime, ExitOne, ExitOneFunction, ExitOneHysteresis, ExitOneSet, ExitOneValue, ExitTwo, ExitTwoFunction, ExitTwoHysteresis, ExitTwoSet, " +
                                     "ExitTwoValue From Exits WHERE DateAndTime >= @start AND DateAndTime <= @end";

                sqlReader = sqlite.ExecuteReader();
                while (sqlReader.Read())
                {
                    ExitData data = new ExitData();
                    data.DateAndTime = DateTime.Parse(sqlReader["DateAndTime"].ToString());
                    data.ExitOne = sqlReader["ExitOne"].ToString() == "1";
                    // byte.Parse throws on a NULL cell, whose text is empty, or on a value above
                    // 255. That ends the read with FanDatas filled and ExitDatas only partly
                    // filled.
                    data.ExitOneFunction = byte.Parse(sqlReader["ExitOneFunction"].ToString());
                    data.ExitOneHysteresis = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitOneHysteresis"].ToString());
                    data.ExitOneSetExit = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitOneSet"].ToString());
                    data.ExitOneValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitOneValue"].ToString());
                    data.ExitTwo = sqlReader["ExitTwo"].ToString() == "1";
                    data.ExitTwoFunction = byte.Parse(sqlReader["ExitTwoFunction"].ToString());
                    data.ExitTwoHysteresis = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitTwoHysteresis"].ToString());
                    data.ExitTwoSetExit = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitTwoSet"].ToString());
                    data.ExitTwoValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["ExitTwoValue"].ToString());

                    ExitDatas.Add(data);
                }
                sqlReader.Close();

                sqlite.CommandText = "end";
                sqlite.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the fan readings and their alarm limits between start and end, both included, into
        /// a new set that is handed to the caller. Unlike GetBetweenTwoTimes, it leaves FanDatas
        /// and ExitDatas as they are.
        /// </summary>
        public HashSet<Data.Models.Filter> GetDataForFilter(DateTime start, DateTime end)
        {
            HashSet<Data.Models.Filter> filter = new HashSet<Data.Models.Filter>();
            using (var sqlite = new SQLiteCommand(SQLite))
            {
                sqlite.CommandText = "begin";
                sqlite.ExecuteNonQuery();

                sqlite.Parameters.Add(new SQLiteParameter("@start", DateTimeSQLite(start)));
                sqlite.Parameters.Add(new SQLiteParameter("@end", DateTimeSQLite(end)));

                sqlite.CommandText = "SELECT AirTemperatureMaxAlarm, AirTemperatureMinAlarm, AirTemperatureValue, HumidityMaxAlarm, HumidityMinAlarm, HumidityValue, FluidTemperatureMaxAlarm, " +
                                     "FluidTemperatureMinAlarm, FluidTemperatureValue, LightValue, DateAndTime FROM Fans WHERE DateAndTime >= @start AND DateAndTime <= @end";

                SQLiteDataReader sqlReader = sqlite.ExecuteReader();
                while (sqlReader.Read())
                {
                    Data.Models.Filter data = new Data.Models.Filter();
                    data.AirTemperatureMax = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureMaxAlarm"].ToString());
                    data.AirTemperatureMin = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureMinAlarm"].ToString());
                    data.AirTemperatureValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["AirTemperatureValue"].ToString());
                    data.HumidityMax = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityMaxAlarm"].ToString());
                    data.HumidityMin = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityMinAlarm"].ToString());
                    data.HumidityValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["HumidityValue"].ToString());
                    data.FluidTemperatureMax = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureMaxAlarm"].ToString());
                    data.FluidTemperatureMin = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureMinAlarm"].ToString());
                    data.FluidTemperatureValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["FluidTemperatureValue"].ToString());
                    data.LightValue = StringToDoubleConverter.ParseStringToDouble(sqlReader["LightValue"].ToString());
                    // The stored time becomes the filter row's Date, parsed with the thread's
                    // current culture.
                    data.Date = DateTime.Parse(sqlReader["DateAndTime"].ToString());
                    filter.Add(data);
                }
                sqlReader.Close();

                sqlite.CommandText = "end";
                sqlite.ExecuteNonQuery();
            }
            return filter;
        }
        #endregion

        #region ConvertData
        /// <summary>
        /// Convert the CSV file on Dictionary and insert data on Database
        /// </summary>
        /// <param name="realTimeData">The path of CSV file</param>
        public void Import(string realTimeData)
        {
            // The sets hold this import's rows alone, not those of an earlier import or read.
            FanDatas.Clear();
            ExitDatas.Clear();
            BasicDatas.Clear();
            // Fills the three sets from the logger file and the SETTINGS.CSV beside it. This can
            // stop early at a faulty row, leaving only the rows before it.
            ConvertMeasuresInData(realTimeData);

            // An import with no valid fan row writes nothing, opens no transaction and leaves the
            // settings file unchanged. IsWriteData tells the caller which case happened.
            if (FanDatas.Count != 0) IsWriteData = true;
            else
            {
                IsWriteData = false;
                return;
            }

            using (var sqlite = new SQLiteCommand(SQLite))
            {
                // All inserts share one begin/end transaction, so SQLite commits them together
                // rather than once per row.
                sqlite.CommandText = "begin";
                sqlite.ExecuteNonQuery();

                // Insert or ignore on the unique DateAndTime skips any time already in a table, so
                // importing the same logger file twice adds no rows the second time.
                foreach (FanBasicData basicData in BasicDatas)
                {
                    sqlite.CommandText = "insert or ignore into Basics (FanOnePercentage, FanTwoPercentage, FanOneMinSpeed, FanOneMaxSpeed, FanTwoNegativePressure, DateAndTime) " +
                                         "values (@param1, @param2, @param3, @param4, @param5, @param6)";
                    sqlite.Parameters.Add(new SQLiteParameter("@param1", basicData.FanOnePercentage));
                    sqlite.Parameters.Add(new SQLiteParameter("@param2", basicData.FanTwoPercentage));
                    sqlite.Parameters.Add(new SQLiteParameter("@param3", basicData.FanOneMinSpeed));
                    sqlite.Parameters.Add(new SQLiteParameter("@param4", basicData.FanOneMaxSpeed));
                    sqlite.Parameters.Add(new SQLiteParameter("@param5", basicData.FanTwoNegativePressure));
                    sqlite.Parameters.Add(new SQLiteParameter("@param6", basicData.DateAndTime));
                    sqlite.ExecuteNonQuery();
                }

                foreach (ExitData exitData in ExitDatas)
                {
                    sqlite.CommandText = "insert or ignore into Exits (ExitOneFunction, ExitOneValue, ExitOneSet, ExitOneHysteresis, ExitOne, ExitTwoFunction, ExitTwoValue, " +
                                         "ExitTwoSet, ExitTwoHysteresis, ExitTwo, DateAndTime) values (@param1, @param2, @param3, @param4, @param5, @param6, @param7, @param8, @param9, @param10, @param11)";
                    sqlite.Parameters.Add(new SQLiteParameter("@param1", exitData.ExitOneFunction));
                    sqlite.Parameters.Add(new SQLiteParameter("@param2", exitData.ExitOneValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param3", exitData.ExitOneSetExit));
                    sqlite.Parameters.Add(new SQLiteParameter("@param4", exitData.ExitOneHysteresis));
                    // SQLite stores the bool flags as integers 1 or 0. The readers turn them back
                    // into bools by comparing the text with "1".
                    sqlite.Parameters.Add(new SQLiteParameter("@param5", exitData.ExitOne));
                    sqlite.Parameters.Add(new SQLiteParameter("@param6", exitData.ExitTwoFunction));
                    sqlite.Parameters.Add(new SQLiteParameter("@param7", exitData.ExitTwoValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param8", exitData.ExitTwoSetExit));
                    sqlite.Parameters.Add(new SQLiteParameter("@param9", exitData.ExitTwoHysteresis));
                    sqlite.Parameters.Add(new SQLiteParameter("@param10", exitData.ExitTwo));
                    sqlite.Parameters.Add(new SQLiteParameter("@param11", exitData.DateAndTime));
                    sqlite.ExecuteNonQuery();
                }

                foreach (FanData fanData in FanDatas)
                {
                    sqlite.CommandText = "insert or ignore into Fans (AirTemperatureValue, AirTemperatureSetFan, AirTemperatureHysteresis, AirTemperatureMaxAlarm, AirTemperatureMinAlarm, " +
                                         "HumidityValue, HumiditySetFan, HumidityHysteresis, HumidityMaxAlarm, HumidityMinAlarm, FluidTemperatureValue, FluidTemperatureMaxAlarm, " +
                                         "FluidTemperatureMinAlarm, LightValue, SwitchLevel, DayNight, DateAndTime) values " +
                                         "(@param1, @param2, @param3, @param4, @param5, @param6, @param7, @param8, @param9, @param10, @param11, @param12, @param13, @param14, @param15, @param16, @param17)";
                    sqlite.Parameters.Add(new SQLiteParameter("@param1", fanData.AirTemperatureValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param2", fanData.AirTemperatureSetFan));
                    sqlite.Parameters.Add(new SQLiteParameter("@param3", fanData.AirTemperatureHysteresis));
                    sqlite.Parameters.Add(new SQLiteParameter("@param4", fanData.AirTemperatureMaxAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param5", fanData.AirTemperatureMinAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param6", fanData.HumidityValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param7", fanData.HumiditySetFan));
                    sqlite.Parameters.Add(new SQLiteParameter("@param8", fanData.HumidityHysteresis));
                    sqlite.Parameters.Add(new SQLiteParameter("@param9", fanData.HumidityMaxAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param10", fanData.HumidityMinAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param11", fanData.FluidTemperatureValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param12", fanData.FluidTemperatureMaxAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param13", fanData.FluidTemperatureMinAlarm));
                    sqlite.Parameters.Add(new SQLiteParameter("@param14", fanData.LightValue));
                    sqlite.Parameters.Add(new SQLiteParameter("@param15", fanData.SwitchLevel));
                    sqlite.Parameters.Add(new SQLiteParameter("@param16", fanData.DayNight));
                    sqlite.Parameters.Add(new SQLiteParameter("@param17", fanData.DateAndTime));
                    sqlite.ExecuteNonQuery();
                }

                sqlite.CommandText = "end";
                sqlite.ExecuteNonQuery();
            }
            // Runs only after rows were inserted. It reads the first and last BasicDatas entries,
            // which exist here because ConvertMeasuresInData adds to all three sets together.
            SaveTimesInSettingsFile();
        }

        /// <summary>
        /// Formats a time as year-month-day hour:minute:second with every field but the year padded
        /// to two digits: month 3 becomes "03", and 7:04:09 becomes "07:04:09". Text in this form,
        /// compared with stored times as text, orders them by time.
        /// </summary>
        private string DateTimeSQLite(DateTime datetime)
        {
            return string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", datetime.Year, datetime.Month, datetime.Day, datetime.Hour, datetime.Minute, datetime.Second);
        }

        private void SaveTimesInSettingsFile()
        {
            // The thread culture is switched to en-US so every DateTime.ToString and
            // DateTime.Parse below writes and reads the settings times in one format. The old
            // culture is restored in each branch after the conversions.
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // First and last are taken by position in BasicDatas' enumeration, not by finding the
            // smallest and largest time. They are the earliest and latest only if rows were added
            // in time order.
            DateTime firstTime = BasicDatas.ElementAt(0).DateAndTime;
            DateTime lastTime = BasicDatas.ElementAt(BasicDatas.Count - 1).DateAndTime;

            string storedFirstTime = SettingsFileService.ReadDatabaseSetting("Databases", "Database", "FirstMeasureTime", Database);

            // An empty or missing FirstMeasureTime means this database has no entry yet. A new
            // Database node is then added, with the first time as both StartMeasureTime and
            // FirstMeasureTime.
            if (string.IsNullOrWhiteSpace(storedFirstTime))
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("Name", Database);
                dict.Add("StartMeasureTime", firstTime.ToString());
                dict.Add("FirstMeasureTime", firstTime.ToString());
                dict.Add("LastMeasureTime", lastTime.ToString());
                Thread.CurrentThread.CurrentCulture = oldCI;
                SettingsFileService.AddParrentAndChildsNodes("Database", "Databases", dict);
            }
            else
            {
                // Otherwise the stored range is only widened. For example, a stored 08:00 to 18:00
                // and an import of 06:00 to 12:00 change FirstMeasureTime to 06:00 and keep
                // LastMeasureTime at 18:00. StartMeasureTime is not changed again.
                DateTime firstTimeXML = DateTime.Parse(storedFirstTime);
                DateTime lastTimeXML = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "LastMeasureTime", Database));

                if (firstTime < firstTimeXML) SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "FirstMeasureTime", firstTime.ToString(), Database);
                if (lastTime > lastTimeXML) SettingsFileService.ChangeDatabaseSetting("Databases", "Database", "LastMeasureTime", lastTime.ToString(), Database);
                Thread.CurrentThread.CurrentCulture = oldCI;
            }
        }

        /// <summary>
        /// Pairs each logger row with the settings row that has the same dictionary value and
        /// builds one FanData, ExitData and FanBasicData per valid row, all with that row's time.
        /// Sensor readings, exit states, fan percentages and day/night come from the logger row.
        /// Alarms, set points, hysteresis, speeds and exit functions come from the settings row.
        /// </summary>
        private void ConvertMeasuresInData(string realTimeData)
        {
            // SETTINGS.CSV is expected in the same folder as the logger file.
            string settings = Path.GetDirectoryName(realTimeData) + "//SETTINGS.CSV";
            // Each row is keyed by its array of cells, and its int value is what pairs a logger
            // row with its settings row.
            Dictionary<string[], int> fileData = FileService.ReadCsvFile(realTimeData, FileConstants.COUNT_OF_REAL_DATA_COLUMNS, (int)RealTimeDataColumnEnum.ParameterId);
            Dictionary<string[], int> settingsData = FileService.ReadCsvFile(settings, FileConstants.COUNT_OF_SETTING_DATA_COLUMNS, (int)SettingParameterColumnEnum.ParameterId);
            int lineFileForLogFile = 0;
            foreach (KeyValuePair<string[], int> dataLine in fileData)
            {
                // The counter follows the logger rows as enumerated, including rows without a
                // settings match, so the error log names the row's position.
                lineFileForLogFile++;
                // Logger rows whose value has no settings row are skipped without a log entry.
                if (settingsData.ContainsValue(dataLine.Value))
                {
                    // If several settings rows share the value, the first one enumerated is used.
                    string[] dataSettingLine = settingsData.Where(s => s.Value == dataLine.Value).FirstOrDefault().Key;

                    string logData = "";
                    const string errorLog = @"C:\Growthanalyzer\Databases\error.log";
                    string setting_columns = "";
                    string logFile = "";

                    // Column count mistakes only build messages here. The row is still checked for
                    // its time and sensor ranges, so one log line can report all of its faults.
                    if (dataSettingLine.Length != FileConstants.COUNT_OF_SETTING_DATA_COLUMNS || dataLine.Key.Length != FileConstants.COUNT_OF_REAL_DATA_COLUMNS)
                    {
                        if (dataSettingLine.Length != FileConstants.COUNT_OF_SETTING_DATA_COLUMNS)
                        {
                            setting_columns = "In line with parameter in first column: " + dataLine.Value + " no settings file is have mistake with the columns";
                        }

                        if (dataLine.Key.Length != FileConstants.COUNT_OF_REAL_DATA_COLUMNS)
                        {
                            logFile = "In line " + lineFileForLogFile + " on logger file is have mistake with the columns. ";
                        }
                    }

                    try
                    {
                        // The parse only tests the time column. A failure is recorded in logData
                        // instead of stopping the import.
                        DateTime.Parse(dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime]);
                    }
                    catch (Exception) { logData = "In logger file on line " + lineFileForLogFile + " the date time format is not correct on column 1. "; }
                    // A row cut short before its sensor columns is logged by its column mistake
                    // alone.
                    double tempreature1 = 0, tempreature2 = 0, humidity = 0, light = 0;
                    if (dataLine.Key.Length > 5)
                    {
                        tempreature1 = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.AirTemperatureValue]);
                        tempreature2 = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.FluidTemperatureValue]);
                        humidity = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.HumidityValue]);
                        light = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.LightValue]);
                    }

                    // Readings outside these ranges are logged as impossible, with the bounds
                    // themselves allowed: air temperature (T1) -25 to 80, humidity 0 to 100, fluid
                    // temperature (T2) -25 to 100 and light 0 to 100. For example, a T1 of 85.2
                    // adds one message.
                    if (tempreature1 > 80.0 || tempreature1 < -25.0) logData = logData + "The measure of T1 sensor is: " + tempreature1 + " and this is not possible. ";
                    if (humidity > 100.0 || humidity < 0.0) logData = logData + "The measure of Rh sensor is: " + humidity + " and this is not possible. ";
                    if (tempreature2 > 100.0 || tempreature2 < -25.0) logData = logData + "The measure of T2 sensor is: " + tempreature2 + " and this is not possible. ";
                    if (light > 100 || light < 0) logData = logData + "The measure of L1 sensor is: " + light + " and this is not possible. ";

                    // Any message ends the whole conversion, not just this row. The messages go to
                    // error.log as one line, IsWriteErrors is set, and later rows are never read.
                    // Rows already added stay in the sets, and Import still writes them.
                    if (!string.IsNullOrWhiteSpace(logData) || !string.IsNullOrWhiteSpace(logFile) || !string.IsNullOrWhiteSpace(setting_columns))
                    {
                        // The log is created when missing, then appended to, so earlier entries
                        // are kept.
                        if (!File.Exists(errorLog))
                        {
                            File.Create(errorLog).Close();
                        }

                        using (StreamWriter file = File.AppendText(errorLog))
                        {
                            file.WriteLine(setting_columns + logFile + logData);
                        }
                        // This is the only assignment to IsWriteErrors, and it only sets true.
                        // Once a bad row is met, the flag stays true for later imports on the same
                        // instance.
                        IsWriteErrors = true;
                        return;
                    }
                    else
                    {
                        FanData data = new FanData();
                        ExitData exit = new ExitData();
                        FanBasicData basic = new FanBasicData();
                        // The same parsed time keys all three records, which lets Export join Fans
                        // and Basics by DateAndTime.
                        basic.DateAndTime = DateTime.Parse(dataLine.Key[(int)RealTimeDataColumnEnum.DateAndTime]);
                        data.DateAndTime = basic.DateAndTime;
                        exit.DateAndTime = basic.DateAndTime;

                        // Byte.Parse throws on a function code that is not a number from 0 to 255.
                        // The exception leaves Import before any row is written.
                        exit.ExitOneFunction = Byte.Parse(dataSettingLine[(int)SettingParameterColumnEnum.ExitOneFunction]);
                        exit.ExitTwoFunction = Byte.Parse(dataSettingLine[(int)SettingParameterColumnEnum.ExitTwoFunction]);

                        // Every exit field starts at the file default and keeps it unless its
                        // function below gives it a set point or a value.
                        exit.ExitOneValue = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;
                        exit.ExitOneSetExit = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;
                        exit.ExitTwoSetExit = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;
                        exit.ExitTwoValue = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;
                        exit.ExitOneHysteresis = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;
                        exit.ExitTwoHysteresis = FileConstants.DEFAULT_VALUE_FOR_EMPTY_COLUMN;

                        exit.ExitOne = dataLine.Key[(int)RealTimeDataColumnEnum.ExitOne] == "1"; // Check for relai j1
                        exit.ExitTwo = dataLine.Key[(int)RealTimeDataColumnEnum.ExitTwo] == "1"; // Check for relai j6

                        data.AirTemperatureMaxAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.AirTemperatureMaxAlarm]);
                        data.AirTemperatureMinAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.AirTemperatureMinAlarm]);
                        data.AirTemperatureValue = tempreature1;
                        data.DayNight = dataLine.Key[(int)RealTimeDataColumnEnum.DayNight] == "1"; // Check for day - night            
                        data.FluidTemperatureValue = tempreature2;
                        data.FluidTemperatureMaxAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FluidTemperatureMaxAlarm]);
                        data.FluidTemperatureMinAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FluidTemperatureMinAlarm]);
                        data.HumidityValue = humidity;
                        data.HumidityMaxAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.HumidityMaxAlarm]);
                        data.HumidityMinAlarm = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.HumidityMinAlarm]);
                        data.LightValue = light;
                        data.SwitchLevel = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.SwitchLevel]);

                        basic.FanOneMaxSpeed = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneMaxSpeed]);
                        basic.FanOneMinSpeed = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneMinSpeed]);
                        basic.FanOnePercentage = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.FanOnePercentage]); // Power fan 1 
                        basic.FanTwoNegativePressure = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanTwoNegativePressure]);
                        basic.FanTwoPercentage = StringToDoubleConverter.ParseStringToDouble(dataLine.Key[(int)RealTimeDataColumnEnum.FanTwoPercentage]); // Power fan2

                        // Control function disable verify settings value  ||  Control function heat verify settings value
                        if (dataLine.Key[(int)RealTimeDataColumnEnum.DayNight] == "1")
                        {
                            // Exits with function 0 or 7 keep the default set point and
                            // hysteresis. Any other code takes the day set point, and its
                            // Hysteresis field holds set point plus offset: a set point of 24 with
                            // an offset of 2 stores 26.
                            if (exit.ExitOneFunction != EXIT_DISABLE && exit.ExitOneFunction != EXIT_TIMER)
                            {
                                exit.ExitOneSetExit = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitOneDay]);
                                exit.ExitOneHysteresis = exit.ExitOneSetExit + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitOneHysteresis]);
                            }
                            if (exit.ExitTwoFunction != EXIT_DISABLE && exit.ExitTwoFunction != EXIT_TIMER)
                            {
                                exit.ExitTwoSetExit = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitTwoDay]);
                                exit.ExitTwoHysteresis = exit.ExitTwoSetExit + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitTwoHysteresis]);
                            }
                            // The fan's stored hysteresis is likewise set point plus offset: a day
                            // temperature of 22 with hysteresis 1.5 stores 23.5.
                            data.AirTemperatureSetFan = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneTemperatureDay]);
                            data.AirTemperatureHysteresis = data.AirTemperatureSetFan + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneTemperatureHysteresis]);
                            data.HumiditySetFan = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneHumidityDay]);
                            data.HumidityHysteresis = data.HumiditySetFan + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneHumidityHysteresis]);
                        }

                        else
                        {
                            // At night (DayNight not "1"), the same rules use the night set
                            // points. The hysteresis offsets are shared by day and night.
                            if (exit.ExitOneFunction != EXIT_DISABLE && exit.ExitOneFunction != EXIT_TIMER)
                            {
                                exit.ExitOneSetExit = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitOneNight]);
                                exit.ExitOneHysteresis = exit.ExitOneSetExit + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitOneHysteresis]);
                            }
                            if (exit.ExitTwoFunction != EXIT_DISABLE && exit.ExitTwoFunction != EXIT_TIMER)
                            {
                                exit.ExitTwoSetExit = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitTwoNight]);
                                exit.ExitTwoHysteresis = exit.ExitTwoSetExit + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.ExitTwoHysteresis]);
                            }

                            data.AirTemperatureSetFan = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneTemperatureNight]);
                            data.AirTemperatureHysteresis = data.AirTemperatureSetFan + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneTemperatureHysteresis]);
                            data.HumiditySetFan = StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneHumidityNight]);
                            data.HumidityHysteresis = data.HumiditySetFan + StringToDoubleConverter.ParseStringToDouble(dataSettingLine[(int)SettingParameterColumnEnum.FanOneHumidityHysteresis]);
                        }

                        // Refresh the current value in exit one 
                        if (exit.ExitOneFunction == EXIT_SENSOR_ONE_COOL || exit.ExitOneFunction == EXIT_SENSOR_ONE_HEAT)
                        {
                            // An exit's value copies the reading its function follows: 1 or 2 the
                            // air temperature, 3 or 4 the humidity, 5 or 6 the fluid temperature.
                            // Codes 0, 7 and any other code keep the default.
                            exit.ExitOneValue = data.AirTemperatureValue;
                        }
                        else if (exit.ExitOneFunction == EXIT_SENSOR_TWO_HUMIDIFY || exit.ExitOneFunction == EXIT_SENSOR_TWO_DEHUMIDIFY)
                            exit.ExitOneValue = data.HumidityValue;
                        else if (exit.ExitOneFunction == EXIT_SENSOR_THREE_COOL || exit.ExitOneFunction == EXIT_SENSOR_THREE_HEAT)
                            exit.ExitOneValue = data.FluidTemperatureValue;

                        // Exit two uses the same mapping as exit one.
                        if (exit.ExitTwoFunction == EXIT_SENSOR_ONE_COOL || exit.ExitTwoFunction == EXIT_SENSOR_ONE_HEAT)
                            exit.ExitTwoValue = data.AirTemperatureValue;
                        else if (exit.ExitTwoFunction == EXIT_SENSOR_TWO_HUMIDIFY || exit.ExitTwoFunction == EXIT_SENSOR_TWO_DEHUMIDIFY)
                            exit.ExitTwoValue = data.HumidityValue;
                        else if (exit.ExitTwoFunction == EXIT_SENSOR_THREE_COOL || exit.ExitTwoFunction == EXIT_SENSOR_THREE_HEAT)
                            exit.ExitTwoValue = data.FluidTemperatureValue;

                        // The three records are added together, one to each set, so they stay
                        // matched by time.
                        FanDatas.Add(data);
                        ExitDatas.Add(exit);
                        BasicDatas.Add(basic);
                    }
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Replaced by Connect, and every command in this class runs on it.
        /// </summary>
        public SQLiteConnection SQLite { get; set; }
        public string Database { get; set; }
        /// <summary>
        /// Hold the last import's rows, or after GetBetweenTwoTimes its range of fans and exits.
        /// Callers read them, and only this class replaces them.
        /// </summary>
        public HashSet<FanData> FanDatas { get; private set; }
        public HashSet<ExitData> ExitDatas { get; private set; }
        public HashSet<FanBasicData> BasicDatas { get; private set; }
        /// <summary>
        /// True when the last Import found at least one valid row and wrote it.
        /// </summary>
        public bool IsWriteData { get; private set; }
        public bool IsWriteErrors { get; private set; }
        #endregion
    }
}
