/*
 * Holds one row of basic fan readings: both fan percentages, fan one's speed limits and fan two's
 * negative pressure, stamped with DateAndTime.
 */
using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One row of the Basics table.
    /// </summary>
    public class FanBasicData
    {
        public double FanOnePercentage { get; set; }
        public double FanTwoPercentage { get; set; }
        public double FanOneMinSpeed { get; set; }
        public double FanOneMaxSpeed { get; set; }
        public double FanTwoNegativePressure { get; set; }
        public DateTime DateAndTime { get; set; }
    }
}
