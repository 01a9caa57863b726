/*
 * Turns the Measures list of timestamped fan values into a single polyline for one column.
 * GenerateTheLine resets Line and both position lists, computes x pixels from the times, then
 * computes y pixels from the values. The y step also removes the x pixel of any point whose y
 * falls outside the drawing band, so both lists stay aligned by index before they are paired into
 * points. Measures must hold at least one entry and YMin and YMax must be set before the call.
 */
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Growthanalyzer.Service.Diagram
{
    public class FanDiagramPixelService : DiagramPixelService, Interface.IFanDiagramPixelService
    {
        /// <summary>
        /// Y pixels of the points kept, in the same order as XPositions.
        /// </summary>
        private List<double> yPositions;

        public FanDiagramPixelService(DateTime start) : base(start)
        {
            this.Measures = new List<FanDiagram>();
        }

        /// <summary>
        /// Read in list order; only the first and last entries decide the start time and the span.
        /// </summary>
        public List<FanDiagram> Measures { get; set; }

        /// <summary>
        /// Each call builds a new Line, so an earlier line is not changed; days sets the width the
        /// series is stretched to.
        /// </summary>
        public void GenerateTheLine(FanColumnEnum columnType, byte days)
        {
            this.Line = new Line();
            this.XPositions = new List<double>();
            this.yPositions = new List<double>();
            CalculateXPixels(days);
            CalculateYPixels();
            this.Line.Tickness = 2;

            switch (columnType)
            {
                // Target, hysteresis and limit columns are drawn dotted so they stand apart from the
                // measured values.
                case FanColumnEnum.AirTemperatureSetFan:
                case FanColumnEnum.HumiditySetFan:
                case FanColumnEnum.AirTemperatureHysteresis:
                case FanColumnEnum.HumidityHysteresis:
                case FanColumnEnum.AirTemperatureMaxAlarm: case FanColumnEnum.AirTemperatureMinAlarm:
                case FanColumnEnum.HumidityMaxAlarm: case FanColumnEnum.HumidityMinAlarm:
                case FanColumnEnum.FluidTemperatureMaxAlarm: case FanColumnEnum.FluidTemperatureMinAlarm:
                    this.Line.IsDotLine = true;
                    break;
                default:
                    this.Line.IsDotLine = false;
                    break;
            }

            // The colour is chosen per column by the base class.
            this.Line.HexFormat = GetHexFormatForCorrectColumnLine(columnType);

            // After pruning, the lists are expected to have equal length; taking the minimum keeps
            // indexing within both.
            int size = Math.Min(this.yPositions.Count, this.XPositions.Count);

            for (int i = 0; i < size; i++)
            {
                Point point = new Point(this.XPositions[i], this.yPositions[i]);
                this.Line.Points.Add(point);
            }
        }

        /// <summary>
        /// Start is the earlier of the first and last timestamps; entries in between do not affect
        /// it.
        /// </summary>
        private void CalculateXPixels(byte days)
        {
            if (this.Measures.ElementAt(0).Time < this.Measures.ElementAt(this.Measures.Count - 1).Time)
            {
                this.Start = this.Measures.ElementAt(0).Time;
            }
            else
            {
                this.Start = this.Measures.ElementAt(this.Measures.Count - 1).Time;
            }

            double factor = 1.00d;

            // The span runs from Start to the later of the first and last timestamps.
            double minutes = Math.Abs((this.Measures.ElementAt(Measures.Count - 1).Time - this.Measures.ElementAt(0).Time).TotalMinutes);

            // Spreads a short series across the requested span. For example, 2 days is 2880
            // minutes, so 720 minutes of data gives a factor of 4. If all times are equal, minutes
            // is 0 and the factor stays 1.
            if ((days * 1440) > minutes && minutes > 0)
            {
                factor = (days * 1440) / minutes;
            }
            foreach (FanDiagram measuring in this.Measures)
            {
                // The pixel is minutes since Start times factor, plus Margin and one more pixel.
                // With a margin of 50, a factor of 4 and 30 minutes, it is 50 + 120 + 1 = 171.
                double xPixel = ((measuring.Time - this.Start).TotalMinutes * factor) + Margin;
                this.XPositions.Add(xPixel + 1);
            }
        }

        /// <summary>
        /// Only pixels from 80 to 580 inclusive are kept.
        /// </summary>
        private void CalculateYPixels()
        {
            // Index of the x position that belongs to the current measure once earlier ones have
            // been removed. For example, if the second of three measures is out of range, its x at
            // index 1 is removed, and the third measure's x moves to index 1, which the counter
            // still holds.
            int listCorrection = 0;

            double lowerLineValue = 580;
            double topLineValue = 80;
            foreach (FanDiagram measuring in this.Measures)
            {
                double yPixel = Helpers.PixelCalculator.CalculateYPixel(measuring.Value, this.YMin, this.YMax);

                if (yPixel > lowerLineValue || yPixel < topLineValue)
                {
                    this.XPositions.RemoveAt(listCorrection);
                    continue;
                }
                else
                {
                    listCorrection++;
                    this.yPositions.Add(yPixel);
                }
            }
        }
    }
}
