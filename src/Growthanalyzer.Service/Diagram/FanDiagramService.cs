/*
 * Builds the axes and grid lines of a fan diagram that plots one kind of value, on
 * CoordinateSystem. GenerateYPixelsAndValues reads the minimum and maximum for the diagram's
 * FanType from the settings file, gets tick values from RangeValueService, maps each to a y pixel
 * and stores value-to-pixel pairs. MakeYAxis turns every divisor-th pair into a label with a unit
 * symbol and a short tick line. ChangeYAxis rewrites those label titles for a new range without
 * moving them. The grid methods add or remove lines at the stored x and y pixels; XAxisesPixels is
 * created empty here and only read afterwards.
 */
using Growthanalyzer.Service.Diagram.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Helpers;
using Growthanalyzer.Converters;
using Growthanalyzer.DataType.Constants;
using Growthanalyzer.DataType.Enumerations;

namespace Growthanalyzer.Service.Diagram
{
    public class FanDiagramService : DiagramService, IFanDiagramService
    {
        /// <summary>
        /// Maps a tick value to its y pixel; a repeated value would make Add throw in
        /// GenerateYPixelsAndValues.
        /// </summary>
        private Dictionary<double, double>  yAxisesPixels;
        public FanDiagramService() : base()
        {
            this.yAxisesPixels = new Dictionary<double, double>();
            this.XAxisesPixels = new Dictionary<DateTime, double>();
            this.CoordinateSystem = new Growthanalyzer.Data.Models.Diagram();
        }

        public FanDiagramService(DateTime start) 
            :this()
        {
            this.Start = start;
        }

        /// <summary>
        /// The flags are independent; the shown code does not check for existing grid lines, so
        /// calling twice adds a second set.
        /// </summary>
        public void GenerateGridLines(bool x, bool y)
        {
            if(x)
            {
                GenerateXGridLines();
            }

            if(y)
            {
                GenerateYGridLines();
            }
        }

        /// <summary>
        /// Grid lines are found by their shape, not by any stored reference, so this works on lines
        /// added by any earlier call.
        /// </summary>
        public void RemoveGridLines(bool x, bool y)
        {
            if(x)
            {
                RemoveXGridLines();
            }

            if(y)
            {
                RemoveYGridLines();
            }
        }

        /// <summary>
        /// The map is built only while empty, so a new range from settings needs
        /// ClearTheOldPixelValues first. The value is rounded to one decimal before the symbol is
        /// added: 23.46 with "°" gives "23.5°".
        /// </summary>
        public void MakeYAxis(string symbol)
        {
            Font baseFont = new Font() { Family = "Arial", Foreground = "#FF313031", Size = 12.97, Weight = "Regular" };

            if (this.yAxisesPixels.Count == 0)
            {
                this.GenerateYPixelsAndValues();
            }

            byte divisor = MakeCorrectDivisor((byte)this.yAxisesPixels.Count, 2);

            string outlineColor = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");

            for (int i = 0; i < this.yAxisesPixels.Count; i++)
            {
                Line line = new Line();

                if (i % divisor == 0)
                {
                    Label label = new Label();
                    double titleVal = Math.Round(this.yAxisesPixels.ElementAt(i).Key, 1);
                    label.Title = titleVal.ToString() + symbol;
                    // Labels sit 30 pixels from the left edge and 14 pixels above their tick.
                    label.Position = new Point(30, this.yAxisesPixels.ElementAt(i).Value - 14);
                    label.Template = baseFont;
                    this.CoordinateSystem.Labels.Add(label);
                    
                    // Short tick from Margin/1.1 to Margin+1 at the tick height.
                    line.Points.Add(new Point(this.CoordinateSystem.Margin / 1.1, this.yAxisesPixels.ElementAt(i).Value));
                    line.Points.Add(new Point(this.CoordinateSystem.Margin + 1.0, this.yAxisesPixels.ElementAt(i).Value));
                    line.Tickness = 2;
                    line.HexFormat = outlineColor;
                    line.IsDotLine = false;
                    this.CoordinateSystem.Lines.Add(line);
                }
            }
        }

        /// <summary>
        /// Recomputes tick values for the new range and keeps every divisor-th one. Each label
        /// whose text before the unit symbol parses as a number then takes the next value, rounded
        /// to two decimals. There must be no more such labels than values kept, or indexing
        /// correctAxisesValues throws.
        /// </summary>
        public void ChangeYAxis(double min, double max)
        {
            byte i = 0;
            List<double> yAxisesValues = RangeValueService.GenerateValuesForYCoordinateSystem(min, max);
            byte divisor = MakeCorrectDivisor((byte)yAxisesValues.Count, 2);
            List<double> correctAxisesValues = new List<double>();

            for (int j = 0; j < yAxisesValues.Count; j++)
            {
                if (j % divisor == 0)
                {
                    correctAxisesValues.Add(yAxisesValues[j]);
                }
            }

            foreach (Label label in this.CoordinateSystem.Labels)
            {
                string symbol = "";

                try
                {
                    int indexOfSymbol = 0;

                    // AirTemperature and FluidTemperature labels carry "°", every other type "%". Labels without that
                    // symbol, such as x-axis dates, give an IndexOf of -1. Substring then throws,
                    // so those labels are skipped.
                    if ((this.CoordinateSystem.FanType == FanDiagramEnum.AirTemperature)||( this.CoordinateSystem.FanType == FanDiagramEnum.FluidTemperature))
                    {
                        indexOfSymbol = label.Title.IndexOf("°");
                        symbol = "°";
                    }
                    else
                    {
                        indexOfSymbol = label.Title.IndexOf("%");
                        symbol = "%";
                    }

                    string stringValue = "";
                    try
                    {
                        stringValue = label.Title.Substring(0, indexOfSymbol);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        continue;
                    }

                    // The result is discarded; the call only serves as a test, and a
                    // FormatException from it skips the label.
                    StringToDoubleConverter.ParseStringToDouble(stringValue);
                }
                catch (FormatException)
                {
                    continue;
                }
                
                label.Title = Math.Round(correctAxisesValues[i], 2).ToString() + symbol;
                i++;
            }
        }

        /// <summary>
        /// Rebuilds the map from the current settings and FanType, so FanType must be set before
        /// the call.
        /// </summary>
        public void ClearTheOldPixelValues()
        {
            this.yAxisesPixels.Clear();
            this.GenerateYPixelsAndValues();
        }

        private void GenerateYPixelsAndValues()
        {
            // Settings are looked up under "Values", then the FanType name, then "Minimum" or
            // "Maximum".
            double minValue = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", this.CoordinateSystem.FanType.ToString(),"Minimum"));
            double maxValue = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", this.CoordinateSystem.FanType.ToString(),"Maximum"));
            List<double> yAxisesPixelsList = new List<double>();
            List<double> yAxisesValues = RangeValueService.GenerateValuesForYCoordinateSystem(minValue, maxValue);
            foreach(double value in yAxisesValues)
            {
                yAxisesPixelsList.Add(PixelCalculator.CalculateYPixel(value,minValue,maxValue));
            }

            for (int i = 0; i < yAxisesValues.Count; i++)
            {
                this.yAxisesPixels.Add(yAxisesValues[i], yAxisesPixelsList[i]);
            }
        }

        /// <summary>
        /// Index 0 is skipped. Each remaining x pixel gets a vertical line from Height − Margin − 1
        /// up to Margin.
        /// </summary>
        private void GenerateXGridLines()
        {
            for (int i = 1; i < this.XAxisesPixels.Count; i++)
            {
                Line xLine = new Line();
                xLine.HexFormat = ColorConstants.GRID_LINES;
                xLine.IsDotLine = false;
                xLine.Tickness = 2;
                xLine.Points.Add(new Point(this.XAxisesPixels.ElementAtOrDefault(i).Value, this.CoordinateSystem.Height - this.CoordinateSystem.Margin - 1.0));
                xLine.Points.Add(new Point(this.XAxisesPixels.ElementAtOrDefault(i).Value, this.CoordinateSystem.Margin));
                this.CoordinateSystem.Grids.Add(xLine);
            }
        }

        /// <summary>
        /// Index 0 is skipped. Each remaining tick gets a horizontal line from Margin+1 to Width −
        /// Margin + 1.
        /// </summary>
        private void GenerateYGridLines()
        {
            for (int i = 1; i < this.yAxisesPixels.Count; i++)
            {
                Line yLine = new Line();
                yLine.HexFormat = ColorConstants.GRID_LINES;
                yLine.IsDotLine = false;
                yLine.Tickness = 2;
                yLine.Points.Add(new Point(this.CoordinateSystem.Margin + 1.0, this.yAxisesPixels.ElementAtOrDefault(i).Value));
                yLine.Points.Add(new Point(this.CoordinateSystem.Width - this.CoordinateSystem.Margin + 1.0, this.yAxisesPixels.ElementAt(i).Value));
                this.CoordinateSystem.Grids.Add(yLine);
            }
        }

        private void RemoveYGridLines()
        {
            // Every grid line whose first two points share a Y is horizontal and is removed.
            // ToList takes a snapshot, so removing from Grids does not break the loop.
            foreach (Line g in this.CoordinateSystem.Grids.Where(g => g.Points.ElementAt(0).Y == g.Points.ElementAt(1).Y).ToList())
            {
                this.CoordinateSystem.Grids.Remove(g);
            }
        }

        private void RemoveXGridLines()
        {
            // Removes every grid line whose first two points share an X, that is, every vertical
            // line.
            foreach (Line g in this.CoordinateSystem.Grids.Where(g => g.Points.ElementAt(0).X == g.Points.ElementAt(1).X).ToList())
            {
                this.CoordinateSystem.Grids.Remove(g);
            }
        }
    }
}
