/*
 * Keeps the readings whose chosen measurement lies in the inclusive range Minimum..Maximum, taken
 * either from the raw map of timestamps to column arrays or from Filter records already built.
 * FilterType picks the measurement. Both overloads read it and the bounds at call time and return
 * a new set, leaving the input untouched. The two overloads differ in how they treat unrecognised
 * FilterType values and in which fields end up in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Data.Models;

namespace Growthanalyzer.Filter
{
    public class ValueFilter
    {
        /// <summary>
        /// The constructor takes minimum before maximum. Swapping them gives Minimum greater than
        /// Maximum, and then no value can pass either overload's range test.
        /// </summary>
        public ValueFilter(ValueFilterEnum filterType, double minimum, double maximum)
        {
            FilterType = filterType;
            Maximum = maximum;
            Minimum = minimum;
        }

        public ValueFilterEnum FilterType { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }

        /// <summary>
        /// Filters all Data and returns the filtered data as a hashset.
        /// </summary>
        /// <param name="information">All Data from CSV.</param>
        public HashSet<Growthanalyzer.Data.Models.Filter> GetAllData(SortedDictionary<DateTime, double[]> information)
        {
            HashSet<Data.Models.Filter> allFilters = new HashSet<Data.Models.Filter>();
            byte column = 0;

            if (this.FilterType == ValueFilterEnum.AirTemperature)
            {
                column = (byte)FanColumnEnum.AirTemperatureValue;
            }
            else if (this.FilterType == ValueFilterEnum.FluidTemperature)
            {
                column = (byte)FanColumnEnum.FluidTemperatureValue;
            }
            else if (this.FilterType == ValueFilterEnum.Humidity)
            {
                column = (byte)FanColumnEnum.HumidityValue;
            }
            else
            {
                // Every FilterType other than the three above, Light included, falls back to the
                // light column.
                column = (byte)FanColumnEnum.LightValue;
            }

            // Both bounds are inclusive: with Minimum 20 and Maximum 25, the values 20 and 25 pass
            // and 25.1 does not. A NaN value fails both comparisons and is dropped.
            var listOfFilteredData = information
                .Where(v => v.Value[column] >= this.Minimum && v.Value[column] <= this.Maximum)
                .ToDictionary(d => d.Key, d => d.Value);
            foreach (var filtered in listOfFilteredData)
            {
                // Only the date and the four measured values are copied; the min and max alarm
                // fields that DateTimeFilter fills are left unset here.
                Growthanalyzer.Data.Models.Filter filter = new Growthanalyzer.Data.Models.Filter()
                {
                    Date = filtered.Key,
                    AirTemperatureValue = filtered.Value[(int)FanColumnEnum.AirTemperatureValue],
                    FluidTemperatureValue = filtered.Value[(int)FanColumnEnum.FluidTemperatureValue],
                    HumidityValue = filtered.Value[(int)FanColumnEnum.HumidityValue],
                    LightValue = filtered.Value[(int)FanColumnEnum.LightValue]
                };
                allFilters.Add(filter);
            }
            return allFilters;
        }

        /// <summary>
        /// Filters all Data from SQLite.
        /// </summary>
        /// <param name="allFilters">Hashset of all Filters.</param>
        public HashSet<Growthanalyzer.Data.Models.Filter> GetAllData(HashSet<Data.Models.Filter> allFilters)
        {
            HashSet<Data.Models.Filter> filteredList = new HashSet<Data.Models.Filter>();
            // The same inclusive test is applied to the matching property of each record, and the
            // matching records themselves are added to the result.
            if (this.FilterType == ValueFilterEnum.AirTemperature)
            {
                foreach (var filter in allFilters)
                {
                    if (filter.AirTemperatureValue >= this.Minimum &&
                        filter.AirTemperatureValue <= this.Maximum)
                    {
                        filteredList.Add(filter);
                    }
                }
            }
            else if (this.FilterType == ValueFilterEnum.FluidTemperature)
            {
                foreach (var filter in allFilters)
                {
                    if (filter.FluidTemperatureValue >= this.Minimum &&
                        filter.FluidTemperatureValue <= this.Maximum)
                    {
                        filteredList.Add(filter);
                    }
                }
            }
            else if (this.FilterType == ValueFilterEnum.Humidity)
            {
                foreach (var filter in allFilters)
                {
                    if (filter.HumidityValue >= this.Minimum &&
                        filter.HumidityValue <= this.Maximum)
                    {
                        filteredList.Add(filter);
                    }
                }
            }
            else if (this.FilterType == ValueFilterEnum.Light)
            {
                foreach (var filter in allFilters)
                {
                    if (filter.LightValue >= this.Minimum &&
                        filter.LightValue <= this.Maximum)
                    {
                        filteredList.Add(filter);
                    }
                }
            }
            // Unlike the other overload, a FilterType outside the four named values matches no
            // branch, so the result is empty.
            return filteredList;
        }
    }
}
