using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One row of the Fans table. DiagramValueRepositoryService reads the properties by
    /// position, so their order must stay as it is.
    /// </summary>
    public class FanData
    {
        public double AirTemperatureValue { get; set; }
        public double AirTemperatureSetFan { get; set; }
        public double AirTemperatureHysteresis { get; set; }
        public double AirTemperatureMaxAlarm { get; set; }
        public double AirTemperatureMinAlarm { get; set; }
        public double HumidityValue { get; set; }
        public double HumiditySetFan { get; set; }
        public double HumidityHysteresis { get; set; }
        public double HumidityMaxAlarm { get; set; }
        public double HumidityMinAlarm { get; set; }
        public double FluidTemperatureValue { get; set; }
        public double FluidTemperatureMaxAlarm { get; set; }
        public double FluidTemperatureMinAlarm { get; set; }
        public double LightValue { get; set; }
        public double SwitchLevel { get; set; }
        public bool DayNight { get; set; }
        public DateTime DateAndTime { get; set; }
    }
}
