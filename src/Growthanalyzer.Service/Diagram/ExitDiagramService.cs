/*
 * Builds the y-axis of the exits diagram, where each tick carries a degree value and a percent
 * value in a single "degree/percent" title. CalculateYAxis pairs the two value ranges, places the
 * ticks by the degree values alone and stores title-to-pixel pairs in a shared dictionary.
 * MakeYAxis rebuilds that dictionary and adds a label and a short tick line to CoordinateSystem
 * for every divisor-th entry. ChangeYAxis only acts while the dictionary is empty: it fills it and
 * rewrites the titles of existing slash labels. ClearTheOldPixelValues empties the dictionary.
 */
using System;
using System.Collections.Generic;
using Growthanalyzer.Service.Diagram.Interface;
using System.Linq;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Helpers;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Service.Diagram
{
    public class ExitDiagramService : DiagramService, IExitDiagramService
    {
        private List<double> degreeAverageValues;
        private List<double> percentAverageValues;
        /// <summary>
        /// Maps a "degree/percent" title to its y pixel; when rounding produces a repeated title,
        /// only the first is kept.
        /// </summary>
        private Dictionary<string, double> yAxisesPixels;

        /// <summary>
        /// Creates the empty collections and a new Diagram, so every instance draws into its own
        /// coordinate system.
        /// </summary>
        public ExitDiagramService() : base()
        {
            this.degreeAverageValues = new List<double>();
            this.percentAverageValues = new List<double>();
            this.XAxisesPixels = new Dictionary<DateTime, double>();
            this.yAxisesPixels = new Dictionary<string, double>();
            this.CoordinateSystem = new Growthanalyzer.Data.Models.Diagram();
        }

        public 
ExitDiagramService(DateTime start) 
            :this()
        {
            this.Start = start;
        }

        /// <summary>
        /// Labels keep their positions; only their titles change, taken in order from every
        /// divisor-th entry of the new map.
        /// </summary>
        public void ChangeYAxis(double degreeMin, double degreeMax,double percentMin, double percentMax)
        {
            // When the map already holds values, the whole method does nothing.
            if (this.yAxisesPixels.Count == 0)
            {
                CalculateYAxis(degreeMin, degreeMax, percentMin, percentMax);

                byte i = 0;
                List<string> axisesTitles = new List<string>();
                byte divisor = MakeCorrectDivisor((byte)this.yAxisesPixels.Count, 2);

                for (int j = 0; j < this.yAxisesPixels.Count; j++)
                {
                    // Picks indices 0, divisor, 2·divisor and so on; with a divisor of 2 and five
                    // entries, titles 0, 2 and 4 are taken.
                    if (j % divisor == 0)
                    {
                        axisesTitles.Add(this.yAxisesPixels.ElementAt(j).Key);
                    }
                }

                foreach (Label label in this.CoordinateSystem.Labels)
                {
                    // Only labels whose title splits into at least two non-empty parts around '/'
                    // are treated as y-axis labels. There must be no more of them than titles
                    // chosen, or indexing axisesTitles throws.
                    if (label.Title.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                    {
                        label.Title = axisesTitles[i];
                        i++;
                    }
                }

                foreach (KeyValuePair<string, double> values in this.yAxisesPixels)
                {
                    // Splitting a title back into its degree and percent parts relies on the
                    // "degree/percent" format built in CalculateYAxis.
                    double degree = double.Parse(values.Key.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                    double percent = double.Parse(values.Key.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                }
            }
        }

        /// <summary>
        /// Each call recalculates the map from the given ranges. It adds labels and tick lines to
        /// CoordinateSystem without removing any that are already there.
        /// </summary>
        public void MakeYAxis(double degreeMin, double degreeMax, double percentMin, double percentMax)
        {

            Font baseFont = new Font() { Family = "Arial", Foreground = "#FF313031", Size = 12.97, Weight = "Regular" };

            if (this.yAxisesPixels.Count == 0)
            {
                CalculateYAxis(degreeMin, degreeMax, percentMin, percentMax);
            }
            else
            {
                // Clearing first stops titles from an earlier range from mixing with the new ones,
                // because the dictionary would otherwise keep both sets.
                this.ClearTheOldPixelValues();
                CalculateYAxis(degreeMin, degreeMax, percentMin, percentMax);
            }

            byte divisor = MakeCorrectDivisor((byte)this.yAxisesPixels.Count, 2);

            string outlineColor = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");

            for (int i = 0; i < this.yAxisesPixels.Count; i++)
            {
                // A line object is made on every pass but is added only together with a label.
                Line line = new Line();

                if (i % divisor == 0)
                {
                    Label label = new Label();
                    label.Title = this.yAxisesPixels.ElementAt(i).Key;
                    // The label sits 10 pixels from the left edge and 14 pixels above its tick.
                    label.Position = new Point(10, this.yAxisesPixels.ElementAt(i).Value - 14);
                    label.Template = baseFont;
                    this.CoordinateSystem.Labels.Add(label);

                    // The tick runs from Margin/1.1 to Margin+1; for a margin of 55 that is 50 to
                    // 56.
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
        /// Tick positions come only from the degree values scaled between degreeMin and degreeMax;
        /// the percent values appear only in the titles. Titles and pixels are paired by index.
        /// </summary>
        private void CalculateYAxis(double degreeMin, double degreeMax, double percentMin, double percentMax)
        {
            List<double> pixelList = new List<double>();

            List<double> degreesValueList = RangeValueService.GenerateValuesForYCoordinateSystem(degreeMin, degreeMax);

            List<double> percentValueList = RangeValueService.GenerateValuesForYCoordinateSystem(percentMin, percentMax);

            // Pixels are computed before the lists are trimmed, so a degree value dropped below
            // still leaves its pixel at the end of pixelList, where no title reaches it.
            for (int j = 0; j < degreesValueList.Count; j++)
            {
                pixelList.Add(PixelCalculator.CalculateYPixel(degreesValueList[j], degreeMin, degreeMax));
            }

            List<string> labelList = new List<string>();

            // Trimming removes a single element, so the pairing assumes the two counts differ by
            // at most one; if the percent list were two or more shorter, the loop below would
            // index past its end.
            if (degreesValueList.Count > percentValueList.Count)
            {
                degreesValueList.RemoveAt(degreesValueList.Count - 1);
            }
            else if (percentValueList.Count > degreesValueList.Count)
            {
                percentValueList.RemoveAt(percentValueList.Count - 1);
            }

            for (int i = 0; i < degreesValueList.Count; i++)
            {
                // Both values are rounded to one decimal, so degree 12.34 and percent 40 give
                // "12.3/40".
                string labelTitle = Math.Round(degreesValueList[i], 1) + "/" + Math.Round(percentValueList[i], 1);
                labelList.Add(labelTitle);
            }

            for (int i = 0; i < labelList.Count; i++)
            {
                try
                {
                    // Two ticks that round to the same title make Add throw; the catch skips the
                    // later one.
                    this.yAxisesPixels.Add(labelList[i], pixelList[i]);
                }
                catch (ArgumentException)
                {
                    continue;
                }
            }
        }

        public void ClearTheOldPixelValues()
        {
            this.yAxisesPixels.Clear();
        }
    }
}
