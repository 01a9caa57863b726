/*
 * Base for diagram services that builds the frame of a time-based diagram on the CoordinateSystem
 * model: the two axis lines, the tick marks and date labels of the x axis, and the strip of day
 * and night blocks along its bottom. CoordinateSystem and XAxisesPixels are not created here, so a
 * caller must assign them before use. SetDefaultValuesForDiagram then sets the size that later
 * positions are computed from. Both MakeXAxis and MakeDayNightBlocks scale minutes to pixels by
 * days*1440 divided by the data span when the span is shorter than the requested days. Text comes
 * from the Catel ILanguageService and colours from the settings file.
 */
using Catel.IoC;
using Catel.Services;
using Growthanalyzer.DataType.Constants;
using Growthanalyzer.DataType.Enumerations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Diagram.Data;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Service.Diagram.Interface;

namespace Growthanalyzer.Service.Diagram
{
    public abstract class DiagramService : IDiagramService
    {
        #region Private fields
        /// <summary>
        /// Day/night transitions kept by the last MakeDayNightBlocks call: each key is a time where
        /// the value changes, and value 1 marks day while any other value is drawn as night.
        /// </summary>
        private Dictionary<DateTime, byte> dayNight;
        #endregion

        #region Constructor(s)
        public DiagramService()
        {
            this.dayNight = new Dictionary<DateTime, byte>();
        }
        #endregion

        #region Public properties
        public Dictionary<DateTime, double> XAxisesPixels { get; set; }
        

        public Growthanalyzer.Data.Models.Diagram CoordinateSystem { get; set; }

        public DateTime Start { get; set; }
        #endregion

        #region Public methods                
        /// <summary>
        /// Must follow the assignment of CoordinateSystem, which this class never creates. Margin
        /// is kept on every side of the axes, so the drawable area is Width - 2*Margin by Height -
        /// 2*Margin.
        /// </summary>
        public void SetDefaultValuesForDiagram(double diagramWidth, double diagramHeight, double margin)
        {
            this.CoordinateSystem.Margin = margin;
            this.CoordinateSystem.Height = diagramHeight;
            this.CoordinateSystem.Width = diagramWidth;
        }

        /// <summary>
        /// Adds the y axis from (Margin, Margin) down to (Margin, Height - Margin) and the x axis
        /// along Height - Margin to Width - Margin. Example: Width 800, Height 600, Margin 50 gives
        /// (50,50)-(50,550) and (50,550)-(750,550). The lines are appended to
        /// CoordinateSystem.Lines, so calling this twice adds them twice.
        /// </summary>
        public void GenerateDefaultCoordinateSystem()
        {
            string hexColorOfLine = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");
            Line firstVerticalLine = new Line();
            firstVerticalLine.Points.Add(new Growthanalyzer.Data.Models.Point(this.CoordinateSystem.Margin, this.CoordinateSystem.Margin));
            firstVerticalLine.Points.Add(new Growthanalyzer.Data.Models.Point(this.CoordinateSystem.Margin, this.CoordinateSystem.Height - this.CoordinateSystem.Margin));
            firstVerticalLine.Tickness = 2;
            firstVerticalLine.HexFormat = hexColorOfLine;
            firstVerticalLine.IsDotLine = false;

            Line firstHorizontalLine = new Line();
            firstHorizontalLine.Points.Add(new Growthanalyzer.Data.Models.Point(this.CoordinateSystem.Margin, this.CoordinateSystem.Height - this.CoordinateSystem.Margin));
            firstHorizontalLine.Points.Add(new Growthanalyzer.Data.Models.Point(this.CoordinateSystem.Width - this.CoordinateSystem.Margin, this.CoordinateSystem.Height - this.CoordinateSystem.Margin));
            firstHorizontalLine.Tickness = 2;
            firstHorizontalLine.HexFormat = hexColorOfLine;
            firstHorizontalLine.IsDotLine = false;

            this.CoordinateSystem.Lines.Add(firstVerticalLine);
            this.CoordinateSystem.Lines.Add(firstHorizontalLine);
        }

        /// <summary>
        /// Retitles the existing blocks after a language change without rebuilding them. Blocks
        /// with a blank title are left alone, and any titled block without the day background gets
        /// the night text.
        /// </summary>
        public void ChangeTheLanguageOfDayNightBlock()
        {
            var languageService = this.GetDependencyResolver().Resolve<ILanguageService>();
            string newDayBlockValue =  languageService.GetString("DayCoordinateSystem");
            string newNightBlockValue = languageService.GetString("NightCoordinateSystem");

            foreach (var block in this.CoordinateSystem.Blocks.Where(b => !string.IsNullOrWhiteSpace(b.Title.Title)))
            {
                // Day and night blocks are told apart by the day background colour set in
                // MakeDayNightBlocks.
                if (block.Background == ColorConstants.DAY_DIAGRAM_BLOCK)
                {
                    block.Title.Title = newDayBlockValue;
                }
                else
                {
                    block.Title.Title = newNightBlockValue;
                }
            }
        }

        /// <summary>
        /// Builds one block per day/night run, laid end to end from x 79. GenerateDayNightValues
        /// first reduces the input to its transitions. Each block is as wide as the minutes to the
        /// next transition times the scale, and the last block is stretched to the end of the x
        /// axis.
        /// </summary>
        public List<Block> MakeDayNightBlocks(Dictionary<DateTime, byte> dayNightValues, byte days)
        {
            this.GenerateDayNightValues(dayNightValues);

            var languageService = this.GetDependencyResolver().Resolve<ILanguageService>();

            Growthanalyzer.Data.Models.Frame frame = new Growthanalyzer.Data.Models.Frame(new byte[4] { 0, 2, 0, 2 });
            byte countOfblock = 0;
            List<Block> blocks = new List<Block>();

            string colorOfFrame = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");
            string dayValue = languageService.GetString("DayCoordinateSystem");
            string nightValue = languageService.GetString("NightCoordinateSystem");

            // The span is measured between the first and last keys of the raw input, not the
            // reduced transitions. An empty input makes ElementAt throw
            // ArgumentOutOfRangeException.
            double minuteValue = (dayNightValues.Keys.ElementAt(dayNightValues.Keys.Count - 1) - dayNightValues.Keys.ElementAt(0)).TotalMinutes;

            double divisorOfMinutes = 1;

            // The scale is raised only when the data covers less than the requested days. Example:
            // days 1 and 720 minutes of data give 1440 / 720 = 2, so a 60-minute block is 120 px
            // wide. With a full day or more of data it stays at 1 px per minute.
            if (days * 1440 > minuteValue)
            {
                divisorOfMinutes = days * 1440 / minuteValue;
            }

            foreach (var item in this.dayNight)
            {
                Block block = new Block();
                if (item.Value == 1)
                {
                    block.Background = ColorConstants.DAY_DIAGRAM_BLOCK;
                    block.Title.Template.Foreground = ColorConstants.DAY_DIAGRAM_LABEL;
                    block.Title.Title = dayValue;
                }
                else
                {
                    block.Background = ColorConstants.NIGHT_DIAGRAM_BLOCK;
                    block.Title.Template.Foreground = ColorConstants.NIGHT_DIAGRAM_LABEL;
                    block.Title.Title = nightValue;
                }

                // Each block starts where the earlier ones end: 79 plus the widths of all blocks
                // built so far.
                double xPosition = 79;
                for (int i = 0; i < blocks.Count; i++)
                {
                    xPosition += blocks[i].Width;
                }

                block.Height = this.CoordinateSystem.Margin / 3.4;
                block.BorderWidth = frame;
                block.FrameBrush = colorOfFrame;
                block.Position = new Growthanalyzer.Data.Models.Point(xPosition, this.CoordinateSystem.Height - this.CoordinateSystem.Margin - 1);
                if (countOfblock == this.dayNight.Count - 1)
                {
                    // The last block runs to one pixel past the x axis end. Example: Width 1600,
                    // Margin 50 and xPosition 1300 give 1600 - 50 - 1300 + 1 = 251.
                    block.Width = this.CoordinateSystem.Width - this.CoordinateSystem.Margin - xPosition + 1;
                }
                else
                {
                    // ElementAtOrDefault would yield DateTime.MinValue past the end, but this
                    // branch is reached only when a next transition exists.
                    block.Width = (this.dayNight.Keys.ElementAtOrDefault(countOfblock + 1) - this.dayNight.Keys.ElementAtOrDefault(countOfblock)).TotalMinutes * divisorOfMinutes;
                }

                block.Title.Template.Size = 11;
                block.Title.Template.Family = "Arial";
                block.Title.Template.Weight = "Regular";

                block.Title.Position = new Growthanalyzer.Data.Models.Point(xPosition, this.CoordinateSystem.Height - this.CoordinateSystem.Margin / 2);

                countOfblock++;
                blocks.Add(block);
            }

            return blocks;
        }

        /// <summary>
        /// Draws a short tick below the x axis and a date label for each generated calendar time.
        /// GenerateXPixelsAndValues fills XAxisesPixels first without clearing it, so a repeated
        /// call with the same times throws on the duplicate keys. Example: Height 600 and Margin 50
        /// give a tick from y 550 to 568.75 and a label at y 566.67, 50 px left of the tick.
        /// </summary>
        public Dictionary<Line, Label> MakeXAxis(DateTime finishTime, byte days)
        {
            Growthanalyzer.Data.Models.Font labelTemplate = new Growthanalyzer.Data.Models.Font();
            labelTemplate.Family = "Arial";
            labelTemplate.Foreground = "#FF313031";
            labelTemplate.Size = 12;
            labelTemplate.Weight = "Bold";

            Dictionary<Line, Label> horizontalLines = new Dictionary<Line, Label>();
            this.GenerateXPixelsAndValues(finishTime, days);

            string hexColorOfLine = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");

            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            for (int i = 0; i < this.XAxisesPixels.Count; i++)
            {
                Line line = new Line();
                line.Tickness = 2;
                line.HexFormat = hexColorOfLine;
                line.IsDotLine = false;
                line.Points.Add(new Growthanalyzer.Data.Models.Point(this.XAxisesPixels.ElementAtOrDefault(i).Value, this.CoordinateSystem.Height - this.CoordinateSystem.Margin));
                line.Points.Add(new Growthanalyzer.Data.Models.Point(this.XAxisesPixels.ElementAtOrDefault(i).Value, this.CoordinateSystem.Height - this.CoordinateSystem.Margin / 1.6));

                Label horizontalLabel = new Label();
                string labelValue = this.GenerateCorrectDateTimeTitle(this.XAxisesPixels.ElementAtOrDefault(i).Key, culture);

                horizontalLabel.Title = labelValue;

                horizontalLabel.Position = new Growthanalyzer.Data.Models.Point(this.XAxisesPixels.ElementAtOrDefault(i).Value - 50, this.CoordinateSystem.Height - this.CoordinateSystem.Margin / 1.5);
                // All labels share this single Font instance, so changing the template through one
                // label changes it for every label.
                horizontalLabel.Template = labelTemplate;

                horizontalLines.Add(line, horizontalLabel);
            }

            return horizontalLines;
        }

        /// <summary>
        /// Halves length, rounding down, until it is no larger than count. Example: length 40 and
        /// count 12 go 40, 20, 10 and return 10. A length already at or below count is returned
        /// unchanged.
        /// </summary>
        protected byte MakeCorrectDivisor(byte length, byte count)
        {
            byte divisor = length;
            while (divisor > count)
            {
                divisor = (byte)(length / 2);
                length = divisor;
            }

            return divisor;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The "tt" pattern yields the AM/PM designator. A culture without one gets a 24-hour time,
        /// and any other gets a 12-hour time with the designator; under en-US, 15:30 on Monday the
        /// 5th becomes "05, Mon 03:30:00 PM".
        /// </summary>
        private string GenerateCorrectDateTimeTitle(DateTime dateTime, System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(dateTime.ToString("tt", culture)))
            {
                return dateTime.ToString("dd, ddd HH:mm:ss", culture);
            }
            else
            {
                return dateTime.ToString("dd, ddd hh:mm:ss tt", culture);
            }
        }

        /// <summary>
        /// Adds one entry per calendar time from RangeTimeService, at x = minutes since Start times
        /// the scale plus Margin. Example: Margin 50, scale 2 and a time 360 minutes after Start
        /// land at 770. The span for the scale runs from the first generated time to finishTime.
        /// </summary>
        private void GenerateXPixelsAndValues(DateTime finishTime, byte days)
        {
            List<DateTime> dateTimes = RangeTimeService.GenerateCalendarValuesForDiagram(this.Start, finishTime, days);

            double divisor = 1;
            double timeLenght = (finishTime - dateTimes.ElementAt(0)).TotalMinutes;
            if (days * 1440 > timeLenght)
            {
                divisor = days * 1440 / timeLenght;
            }

            for (int i = 0; i < dateTimes.Count; i++)
            {
                double xPosition = (dateTimes[i] - this.Start).TotalMinutes * divisor + this.CoordinateSystem.Margin;
                this.XAxisesPixels.Add(dateTimes[i], xPosition);
            }
        }

        /// <summary>
        /// Keeps only entries whose value differs from the last kept one. Starting mark at 2 makes
        /// the first entry count as a change unless its own value is 2. Example: 06:00→1, 07:00→1,
        /// 20:00→0, 21:00→0 reduces to 06:00→1, 20:00→0.
        /// </summary>
        private void GenerateDayNightValues(Dictionary<DateTime, byte> dayNightValues)
        {
            byte mark = 2;
            this.dayNight = new Dictionary<DateTime, byte>();

            foreach (var item in dayNightValues)
            {
                if (item.Value != mark)
                {
                    this.dayNight.Add(item.Key, item.Value);
                    mark = item.Value;
                }
            }
        }
        #endregion
    }
}
