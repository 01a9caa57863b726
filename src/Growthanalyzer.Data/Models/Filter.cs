/*
 * Pairs air temperature, humidity and fluid temperature each with a maximum and a minimum, while
 * light carries only its value; Date stamps the row, and no member computes or checks anything.
 */
using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One reading shown in the filter list, with its alarm limits.
    /// </summary>
    public class Filter
    {
        public DateTime Date { get; set; }
        public double AirTemperatureValue { get; set; }
        public double AirTemperatureMax { get; set; }
        public double AirTemperatureMin { get; set; }
        public double HumidityValue { get; set; }
        public double HumidityMax { get; set; }
        public double HumidityMin { get; set; }
        public double FluidTemperatureValue { get; set; }
        public double FluidTemperatureMax { get; set; }
        public double FluidTemperatureMin { get; set; }
        public double LightValue { get; set; }
    }
}
