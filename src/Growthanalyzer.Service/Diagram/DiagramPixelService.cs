/*
 * Base for diagram pixel services. It holds the plot geometry (Height, Margin), the value range
 * YMin..YMax and the start time, and turns them into y-axis pixel rows and line colours read from
 * the settings file. GenerateYPixelsAndValues calls GenerateYAxisPixels and pairs each row, top
 * first, with a value from RangeValueService, filling YPixelsValues. It reads Height, Margin, YMin
 * and YMax, so they must be set before it runs. XPositions and Line are filled by derived classes
 * such as ExitDiagramPixelService, which pick a colour with one of the two
 * GetHexFormatForCorrectColumnLine overloads: one for fan columns, one for exit columns.
 */
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Helpers;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Service.Diagram.Interface;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Growthanalyzer.Service.Diagram
{
    public abstract class DiagramPixelService : IDiagramPixelService
    {
        #region Constructor(s)
        /// <summary>
        /// Only YPixelsValues is created here. XPositions and Line stay null until a derived class
        /// assigns them, as the ExitDiagramPixelService constructor does for XPositions.
        /// </summary>
        public DiagramPixelService(DateTime startTime)
        {
            this.Start = startTime;
            this.YPixelsValues = new Dictionary<double, double>();
        }
        #endregion

        #region Public properties
        public DateTime Start { get; set; }
        public List<double> XPositions { get; set; }
        public Dictionary<double, double> YPixelsValues { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double Margin { get; set; }
        public double Height { get; set; }
        public Line Line { get; set; }
        #endregion

        #region Protected methods
        /// <summary>
        /// YPixelsValues is not cleared first, and Dictionary.Add throws ArgumentException on a key
        /// already present. So a second call, or two rows that round to the same pixel when the
        /// step is under 1, raises an exception.
        /// </summary>
        protected void GenerateYPixelsAndValues()
        {
            List<double> yPositions = this.GenerateYAxisPixels();

            List<double> values = RangeValueService.GenerateValuesForYCoordinateSystem(this.YMin, this.YMax);

            // Pixel rows run from the top (Margin) downward, so reversing puts the value list's
            // last entry on the top row and its first entry on the bottom edge.
            values.Reverse();

            // The two lists can differ in length; pairing stops at the shorter one and the surplus
            // of the other is dropped. With Height 600 and Margin 50 there are 41 pixel rows.
            int count = Math.Min(yPositions.Count, values.Count);

            for (int i = 0; i < count; i++)
            {
                this.YPixelsValues.Add(yPositions[i], values[i]);
            }
        }

        protected List<double> GenerateYAxisPixels()
        {
            // Step is the drawable height divided by 40, the steps of the range's values, so there
            // is one pixel row per value whatever the size. Example: Height 600, Margin 50 gives
            // (600-100)/40 = 12.5 px.
            double step = Math.Round((this.Height - this.Margin * 2) / 40, 2);
            // Math.Round uses banker's rounding, so with a 12.5 step the rows go 50, 62, 75, 88,
            // 100: 62.5 rounds down to the even 62 and 87.5 up to 88. The last row added inside
            // the loop is 538 (from 537.5), 40 rows before the closing edge.
            List<double> yPositions = new List<double>();
            for (double i = this.Margin; Math.Round(i, 0) < this.Height - this.Margin; i += step)
            {
                yPositions.Add(Math.Round(i, 0));
            }

            // The loop stops before a pixel that rounds onto Height - Margin, so the bottom edge
            // is added once, on its own, to close the axis.
            yPositions.Add(this.Height - this.Margin);

            return yPositions;
        }

        /// <summary>
        /// Reads the colour for a fan column from the "Colors" section. Measured values, set
        /// points, hysteresis, switch level, max alarms, min alarms and day/night each share one
        /// key across their columns. Any other column returns an empty string without reading the
        /// settings file.
        /// </summary>
        protected string GetHexFormatForCorrectColumnLine(FanColumnEnum columnType)
        {
            if (columnType == FanColumnEnum.AirTemperatureValue ||
                columnType == FanColumnEnum.HumidityValue ||
                columnType == FanColumnEnum.FluidTemperatureValue || columnType == FanColumnEnum.LightValue)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Value");
            }
            else if (columnType == FanColumnEnum.AirTemperatureSetFan ||
                columnType == FanColumnEnum.HumiditySetFan)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Set");
            }
            else if (columnType == FanColumnEnum.AirTemperatureHysteresis ||
                columnType == FanColumnEnum.HumidityHysteresis)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Hysteresis");
            }
            else if (columnType == FanColumnEnum.SwitchLevel)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "SwitchLevel");
            }
            else if (columnType == FanColumnEnum.AirTemperatureMaxAlarm ||
                columnType == FanColumnEnum.HumidityMaxAlarm ||
                columnType == FanColumnEnum.FluidTemperatureMaxAlarm)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMax");
            }
            else if (columnType == FanColumnEnum.AirTemperatureMinAlarm ||
               columnType == FanColumnEnum.HumidityMinAlarm ||
               columnType == FanColumnEnum.FluidTemperatureMinAlarm)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMin");
            }
            else if (columnType == FanColumnEnum.DayNight)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Day");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup for exit columns. Exit one and exit two share the hysteresis, set and value
        /// keys, and any other exit column returns an empty string without reading the settings
        /// file.
        /// </summary>
        protected string GetHexFormatForCorrectColumnLine(ExitColumnEnum columnType)
        {
            if (columnType == ExitColumnEnum.ExitOneHysteresis ||
                columnType == ExitColumnEnum.ExitTwoHysteresis)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Hysteresis");
            }
            else if (columnType == ExitColumnEnum.ExitOneSet ||
                columnType == ExitColumnEnum.ExitTwoSet)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Set");
            }
            else if (columnType == ExitColumnEnum.ExitOneValue ||
                columnType == ExitColumnEnum.ExitTwoValue)
            {
                return SettingsFileService.ReadDatabaseSetting("Colors", "Value");
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
