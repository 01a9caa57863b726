/*
 * Selects readings inside a Start..End time window. It either goes through the database service
 * over a caller's SQLite connection, or scans an in-memory map of timestamps to column arrays and
 * builds one Filter record per match. Both paths read Start and End at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Database.Interface;
using Growthanalyzer.Service.Settings;
using System.Data.SQLite;

namespace Growthanalyzer.Filter
{
    public class DateTimeFilter
    {
        /// <summary>
        /// Nothing checks that Start precedes End; if it does not, the CSV path returns an empty
        /// set.
        /// </summary>
        public DateTimeFilter(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public HashSet<Data.Models.Filter> GetAllSQliteData(SQLiteConnection conn)
        {
            // A new service is built on each call from the ActiveDatabase setting, then given the
            // caller's connection before the query runs.
            IDatabaseService service = new DatabaseService(SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase"));
            service.SQLite = conn;
            return service.GetDataForFilter(Start, End);
        }

        public HashSet<Data.Models.Filter> GetAllCSVData(SortedDictionary<DateTime, double[]> information)
        {
            // Both bounds are exclusive, so a reading stamped exactly at Start or End is dropped.
            // The keys come from a dictionary, so ToDictionary meets no duplicate keys.
            var readingsInSpan = information
                .Where(t => t.Key > Start && t.Key < End)
                .ToDictionary(d => d.Key, d => d.Value);
            HashSet<Data.Models.Filter> allFilters = new HashSet<Data.Models.Filter>();
            foreach (var line in readingsInSpan)
            {
                // Each array must hold every column named below, including the alarm limits; a
                // shorter array throws IndexOutOfRangeException.
                Data.Models.Filter filter = new Data.Models.Filter()
                {
                    Date = line.Key,
                    AirTemperatureValue = line.Value[(int)FanColumnEnum.AirTemperatureValue],
                    AirTemperatureMax = line.Value[(int)FanColumnEnum.AirTemperatureMaxAlarm],
                    AirTemperatureMin = line.Value[(int)FanColumnEnum.AirTemperatureMinAlarm],
                    FluidTemperatureValue = line.Value[(int)FanColumnEnum.FluidTemperatureValue],
                    FluidTemperatureMax = line.Value[(int)FanColumnEnum.FluidTemperatureMaxAlarm],
                    FluidTemperatureMin = line.Value[(int)FanColumnEnum.FluidTemperatureMinAlarm],
                    HumidityValue = line.Value[(int)FanColumnEnum.HumidityValue],
                    HumidityMax = line.Value[(int)FanColumnEnum.HumidityMaxAlarm],
                    HumidityMin = line.Value[(int)FanColumnEnum.HumidityMinAlarm],
                    LightValue = line.Value[(int)FanColumnEnum.LightValue]
                };
                allFilters.Add(filter);
            }

            return allFilters;
        }
    }
}
