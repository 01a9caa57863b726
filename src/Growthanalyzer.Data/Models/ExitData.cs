using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One row of the Exits table. DiagramValueRepositoryService reads the properties by
    /// position, so their order must stay as it is.
    /// </summary>
    public class ExitData
    {
        public byte ExitOneFunction { get; set; }
        public double ExitOneValue { get; set; }
        public double ExitOneSetExit { get; set; }
        public double ExitOneHysteresis { get; set; }
        public bool ExitOne { get; set; }
        public byte ExitTwoFunction { get; set; }
        public double ExitTwoValue { get; set; }
        public double ExitTwoSetExit { get; set; }
        public double ExitTwoHysteresis { get; set; }
        public bool ExitTwo { get; set; }
        public DateTime DateAndTime { get; set; }
    }
}
