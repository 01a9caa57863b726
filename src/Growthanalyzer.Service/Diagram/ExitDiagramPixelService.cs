/*
 * Turns a list of exit measurements (Measures) into drawing data for one exit: a polyline of its
 * values and background blocks for each run of the same exit function. Both paths start with
 * CalculateXPixels, which fixes Start and the time scale from the measurements and adds one x
 * pixel per measure. GenerateTheLine then maps values to y pixels, taking the degree or percent
 * range from each measure's function and dropping points outside the plot.
 * GenerateTheBlockFunction walks the measures and closes a block each time the function changes.
 * Measures and Margin must be set before either call, and Blocks is only ever added to here.
 */
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Helpers;
using Growthanalyzer.Service.Diagram.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Growthanalyzer.Service.Diagram
{
    public class ExitDiagramPixelService : DiagramPixelService, IExitDiagramPixelService
    {
        #region Private fields
        /// <summary>
        /// Y pixels of the current line, paired by index with XPositions after CalculateYPixels has
        /// removed the X entries of dropped points.
        /// </summary>
        private List<double> yPositions;
        private Dictionary<byte, Line> lines;

        /// <summary>
        /// Pixels per minute, set by CalculateXPixels and reused by GenerateTheBlockFunction for
        /// block widths after the first.
        /// </summary>
        private double divisor;

        private const string DISABLE_COLOR = "#33ffffff";
        private const string AIR_COOL_COLOR = "#338aebeb";
        private const string AIR_HEAT_COLOR = "#33ff8375";
        private const string HUMIDITY_HUMIDIFY_COLOR = "#3382ff82";
        private const string HUMIDITY_DEHUMIDIFY_COLOR = "#33b08b84";
        private const string FLUID_COOL_COLOR = "#335b9fd4";
        private const string FLUID_HEAT_COLOR = "#33cf5648";
        private const string TIMER_COLOR = "#33b8b8b8";
        #endregion

        #region Constructor(s)
        public ExitDiagramPixelService(DateTime start)
            : base(start)
        {
            this.yPositions = new List<double>();
            this.XPositions = new List<double>();
            this.lines = new Dictionary<byte, Line>();
            this.Lines = new HashSet<Line>();
            this.Blocks = new HashSet<Block>();
        }
        #endregion

        #region Public properties
        public List<ExitDiagram> Measures { get; set; }
        public HashSet<Line> Lines { get; private set; }
        public HashSet<Block> Blocks { get; private set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Each run of equal Function values becomes one block, reaching from the x of the run's
        /// first measure to the x of the next run's first measure. The final run ends at the last
        /// measure. count holds how many measures after the first the current run has seen, so i -
        /// 1 - count is the run's first index. Example with functions A A A B B: at i = 3 a block
        /// spans XPositions[0]..XPositions[3] in A's colour, and at i = 4 the closing block spans
        /// XPositions[3]..XPositions[4] in B's colour.
        /// </summary>
        public void GenerateTheBlockFunction(byte days)
        {
            this.XPositions = new List<double>();
            this.CalculateXPixels(days);

            // The first measure counts as a change unless its Function is 10. At i = 0 this only
            // records the function, since no run has ended yet.
            int oldFuntion = 10;
            int count = 0;

            for (int i = 0; i < this.Measures.Count; i++)
            {
                if ((int)this.Measures[i].Function != oldFuntion)
                {
                    oldFuntion = (int)this.Measures[i].Function;
                    if (i == 0)
                    {
                        continue;
                    }

                    Block block = new Block();
                    // Blocks are 501 px tall from y 79, so they reach y 580, the same limit
                    // CalculateYPixels keeps points within.
                    block.Height = 501;
                    block.FrameBrush = "#FF000000";
                    block.Position = new Growthanalyzer.Data.Models.Point(this.XPositions[i - 1 - count], 79);
                    // With x = minutes * divisor + Margin + 1, both branches give the same width:
                    // 30 minutes at divisor 2 is 60 px either way. The test is on Blocks, which is
                    // not cleared, so on a later call even the first block takes this branch.
                    if (this.Blocks.Count != 0)
                    {
                        // Widths after the first come from the time span times divisor; the first
                        // comes from the pixel positions of the same run.
                        block.Width = (this.Measures[i].Time - this.Measures[i - 1 - count].Time).TotalMinutes * divisor;
                    }
                    else
                    {
                        block.Width = this.XPositions[i] - XPositions[i - 1 - count];
                    }

                    // The ended run's colour comes from the measure just before the change. A
                    // function with no case here leaves Background unset.
                    if (this.Measures[i - 1].Function == ExitFunctionEnum.AirCool)
                    {
                        block.Background = AIR_COOL_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.AirHeat)
                    {
                        block.Background = AIR_HEAT_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.Disabled)
                    {
                        block.Background = DISABLE_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.FluidCool)
                    {
                        block.Background = FLUID_COOL_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.FluidHeat)
                    {
                        block.Background = FLUID_HEAT_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.HumDehumidify)
                    {
                        block.Background = HUMIDITY_DEHUMIDIFY_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.HumHumidify)
                    {
                        block.Background = HUMIDITY_HUMIDIFY_COLOR;
                    }
                    else if (this.Measures[i - 1].Function == ExitFunctionEnum.Timer)
                    {
                        block.Background = TIMER_COLOR;
                    }

                    count = 0;
                    this.Blocks.Add(block);
                }
                else
                {
                    count++;
                }


                // XPositions holds one entry per measure here, so this fires on the last measure
                // and closes the open run, which no later change would end.
                if (i == this.XPositions.Count - 1)
                {
                    Block block2 = new Block();
                    block2.Width = this.XPositions[i] - XPositions[i - count];
                    block2.Height = 501;
                    block2.Position = new Growthanalyzer.Data.Models.Point(this.XPositions[i - count], 79);
                    block2.FrameBrush = "#FF000000";
                    if (this.Measures[i].Function == ExitFunctionEnum.AirCool)
                    {
                        block2.Background = AIR_COOL_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.AirHeat)
                    {
                        block2.Background = AIR_HEAT_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.Disabled)
                    {
                        block2.Background = DISABLE_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.FluidCool)
                    {
                        block2.Background = FLUID_COOL_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.FluidHeat)
                    {
                        block2.Background = FLUID_HEAT_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.HumDehumidify)
                    {
                        block2.Background = HUMIDITY_DEHUMIDIFY_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.HumHumidify)
                    {
                        block2.Background = HUMIDITY_HUMIDIFY_COLOR;
                    }
                    else if (this.Measures[i].Function == ExitFunctionEnum.Timer)
                    {
                        block2.Background = TIMER_COLOR;
                    }

                    this.Blocks.Add(block2);
                }
            }
        }

        /// <summary>
        /// Order matters: CalculateXPixels must run before CalculateYPixels, which removes X
        /// entries for dropped points. The line's points pair the two lists by index up to the
        /// shorter length.
        /// </summary>
        public void GenerateTheLine(ExitColumnEnum column, double degreeMin, double degreeMax, double percentMin, double percentMax, byte days)
        {
            this.yPositions = new List<double>();
            this.XPositions = new List<double>();

            this.CalculateXPixels(days);
            this.CalculateYPixels(degreeMin, degreeMax, percentMin, percentMax);


            this.Line = new Line();
            this.Line.Tickness = 2;
            this.Line.HexFormat = this.GetHexFormatForCorrectColumnLine(column);

            int minCountValue = Math.Min(this.yPositions.Count, this.XPositions.Count);
            for (int i = 0; i < minCountValue; i++)
            {
                Growthanalyzer.Data.Models.Point point = new Growthanalyzer.Data.Models.Point(this.XPositions[i], this.yPositions[i]);
                this.Line.Points.Add(point);
            }
        }
        #endregion

        #region Private metods

        /// <summary>
        /// Each measure's range follows its function: degrees for air and fluid heat or cool,
        /// percent for humidify and dehumidify. Any other function reuses the range left by the
        /// previous measure, or the YMin and YMax already set for the first one.
        /// </summary>
        private void CalculateYPixels(double degreeMin, double degreeMax, double percentMin, double percentMax)
        {
            double minValue = 580; double maxValue = 80;

            int index = 0;
            foreach (var measure in this.Measures)
            {
                if (measure.Function == ExitFunctionEnum.AirCool || measure.Function == ExitFunctionEnum.AirHeat ||
                   measure.Function == ExitFunctionEnum.FluidCool || measure.Function == ExitFunctionEnum.FluidHeat)
                {
                    this.YMin = degreeMin;
                    this.YMax = degreeMax;
                }
                else if (measure.Function == ExitFunctionEnum.HumDehumidify || measure.Function == ExitFunctionEnum.HumHumidify)
                {
                    this.YMin = percentMin;
                    this.YMax = percentMax;
                }

                double yPosition = PixelCalculator.CalculateYPixel(measure.Value, this.YMin, this.YMax);
                // Points whose y pixel is above 580 or below 80 are dropped. index advances only
                // for kept points, so removing at index deletes the X entry of this same measure
                // and keeps both lists aligned.
                if (yPosition > minValue || yPosition < maxValue)
                {
                    this.XPositions.RemoveAt(index);
                    continue;
                }
                else
                {
                    index++;
                }

                this.yPositions.Add(yPosition);
            }
        }

        /// <summary>
        /// Start becomes the earlier of the first and last measure times, so x grows from Margin
        /// whichever way the list is ordered. An empty Measures list makes ElementAt throw
        /// ArgumentOutOfRangeException.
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

            this.divisor = 1;
            // The span runs from Start to the later of the first and last time. A span of zero
            // keeps the divisor 1. Example: days 1 with 720 min of data gives a divisor of 2.
            double timeValue = Math.Abs((this.Measures.ElementAt(this.Measures.Count - 1).Time - this.Measures.ElementAt(0).Time).TotalMinutes);
            if (days * 1440 > timeValue && timeValue > 0)
            {
                this.divisor = days * 1440 / timeValue;
            }

            foreach (var measure in this.Measures)
            {
                // Example: Margin 50, divisor 2 and a measure 30 minutes after Start give 30 * 2 +
                // 50 = 110, stored as 111 with the extra pixel.
                double xPosition = (measure.Time - this.Start).TotalMinutes * this.divisor + this.Margin;
                this.XPositions.Add(xPosition + 1);
            }
        }
        #endregion
    }
}
