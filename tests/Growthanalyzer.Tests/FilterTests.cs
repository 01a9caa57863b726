/*
 * Checks both filters against three readings an hour apart. DateTimeFilter turns the raw
 * timestamped rows into filtered records, and ValueFilter narrows either the raw rows or those
 * records to one measure's range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Filter;
using Xunit;

namespace Growthanalyzer.Tests
{
    public class FilterTests
    {
        private static readonly DateTime Day = new DateTime(2026, 5, 1);

        // A CSV reading: 0 air, 3/4 air max/min, 5 humidity, 8/9 humidity max/min, 10-12 fluid, 13 light.
        private static double[] Reading(double air, double humidity, double fluid, double light)
        {
            var row = new double[22];
            // Air max and min are derived as air ±5, so the 25° reading has a maximum of 30; every
            // slot not written here stays 0.
            row[0] = air; row[3] = air + 5; row[4] = air - 5;
            row[5] = humidity; row[10] = fluid; row[13] = light;
            return row;
        }

        private static SortedDictionary<DateTime, double[]> Readings()
        {
            return new SortedDictionary<DateTime, double[]>
            {
                { Day, Reading(20, 50, 30, 10) },
                { Day.AddHours(1), Reading(25, 60, 35, 40) },
                { Day.AddHours(2), Reading(30, 70, 40, 80) },
            };
        }

        [Fact]
        public void DateTimeFilterKeepsTheReadingsInsideTheSpan()
        {
            // The span runs from the first key to the last, yet only the middle reading is
            // expected, so both ends are excluded.
            var filtered = new DateTimeFilter(Day, Day.AddHours(2)).GetAllCSVData(Readings());

            var only = Assert.Single(filtered);
            Assert.Equal(Day.AddHours(1), only.Date);
            Assert.Equal(25, only.AirTemperatureValue);
            Assert.Equal(30, only.AirTemperatureMax);
            Assert.Equal(40, only.LightValue);
        }

        [Fact]
        public void ValueFilterKeepsTheReadingsInTheRangeOfTheChosenMeasure()
        {
            var csv = new ValueFilter(ValueFilterEnum.Humidity, 55, 70).GetAllData(Readings());
            // Humidity 50 falls below 55, while 70 equals the upper bound and is kept; sorting
            // keeps the check independent of the filter's output order.
            Assert.Equal(new[] { 60.0, 70.0 }, csv.Select(f => f.HumidityValue).OrderBy(v => v));

            var all = new DateTimeFilter(Day.AddHours(-1), Day.AddHours(3)).GetAllCSVData(Readings());
            // The wider span keeps all three records; light 10 and 40 lie within 0 to 40, and 80
            // is dropped.
            var light = new ValueFilter(ValueFilterEnum.Light, 0, 40).GetAllData(all);
            Assert.Equal(new[] { 10.0, 40.0 }, light.Select(f => f.LightValue).OrderBy(v => v));
        }
    }
}
