/*
 * Draws and removes measurement polylines and their text labels on a WPF canvas. A line's colour
 * string identifies it: it finds an existing polyline by matching the brush's ToString() against
 * the colour, and it finds the label through a settings lookup of that colour. Lines with more
 * than two points get a label at their last point, while two-point lines are drawn plain. The
 * label-text mapping in DrawTheDescriptionLine and RemoveTheDescriptionLine must produce the same
 * text, or removal will not find the label it drew.
 */
namespace Growthanalyzer.Service.UI.Diagram
{
    #region

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using Growthanalyzer.Converters;
    using Growthanalyzer.Data.Models;
    using Growthanalyzer.Helpers;
    using Growthanalyzer.Service.Settings;

    using Line = Growthanalyzer.Data.Models.Line;
    using Point = System.Windows.Point;
    using Label = System.Windows.Controls.Label;

    #endregion

    /// <summary>
    ///     Service for diagram lines.
    /// </summary>
    public static class LineService
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Removes all lines.
        /// </summary>
        /// <param name="canvas">The canvas.</param>
        public static void RemoveAllMeasureLines(Canvas canvas)
        {
            // get the lines for the specific canvas.
            var all = canvas.Children.OfType<Polyline>()
                .Where(p => p.Points.Count != 2).ToList();

            foreach (var line in all)
            {
                // remove the lines from the canvas.
                canvas.Children.Remove(line);

                // remove the description names from the canvas.
                RemoveTheDescriptionLine(canvas, line.Stroke.ToString());
            }
        }

        /// <summary>
        ///     Draw the measure line.
        /// </summary>
        /// <param name="canvas">The canvas.</param>
        /// <param name="line">The line</param>
        public static void DrawTheMeasureLine(Canvas canvas, Line line)
        {
            // A null line draws nothing.
            if (line == null)
            {
                return;
            }

            var polyLine = new Polyline { Stroke = StringBrushConverter.FromStringToBrushConvert(line.HexFormat), StrokeThickness = line.Tickness };
            // Two-point lines are added on every call, with no duplicate check, dash pattern or
            // label.
            if (line.Points.Count == 2)
            {
                foreach (var item in line.Points)
                {
                    var startPoint = new Point { X = item.X, Y = item.Y };
                    polyLine.Points.Add(startPoint);
                }

                canvas.Children.Add(polyLine);
                return;
            }

            try
            {
                // check if it is not already draw on the canvas.
                canvas.Children.OfType<Polyline>().Where(l => l.Stroke.ToString() == line.HexFormat).First();
            }
            catch (Exception)
            {
                // Lines with zero or one point reach here but are not drawn.
                if (line.Points.Count > 2)
                {
                    if (line.IsDotLine)
                    {
                        // In WPF, dash lengths are multiples of the stroke thickness, so a
                        // thickness of 2 gives dashes 8 units long with 4-unit gaps.
                        polyLine.StrokeDashArray = new DoubleCollection { 4, 2 };
                    }
                    foreach (var item in line.Points)
                    {
                        var startPoint = new Point { X = item.X, Y = item.Y };
                        polyLine.Points.Add(startPoint);
                    }

                    canvas.Children.Add(polyLine);

                    // The label sits at the last point, where the line ends.
                    DrawTheDescriptionLine(canvas, line.HexFormat, line.Points.ElementAt(line.Points.Count - 1));
                }
            }
        }

        /// <summary>
        ///     Remove the measure line.
        /// </summary>
        /// <param name="canvas">The canvas</param>
        /// <param name="line">The line</param>
        public static void RemoveTheMeasureLine(Canvas canvas, Line line)
        {
            if (line != null)
            {
                // Only the first polyline with a matching stroke is removed.
                var lineToRemove = canvas.Children.OfType<Polyline>()
                    .Where(p => p.Stroke.ToString() == line.HexFormat).FirstOrDefault();

                canvas.Children.Remove(lineToRemove);

                RemoveTheDescriptionLine(canvas, line.HexFormat);
            }
        }

        /// <summary>
        ///     Draw the name of the line.
        /// </summary>
        /// <param name="canvas">The canvas</param>
        /// <param name="hexFormat">The hex color</param>
        /// <param name="position">The position</param>
        public static void DrawTheDescriptionLine(Canvas canvas, string hexFormat, Growthanalyzer.Data.Models.Point position)
        {
            var lineName = new Label();
            // The colour is looked up to get a key name, which is then mapped to the display key
            // below.
            lineName.Content = SettingsFileService.FindColorInSettingsFile(hexFormat);
            if (lineName.Content.ToString() == "Set")
            {
                // "Set" means different things on the canvases named ExitOne and ExitTwo than on
                // the others, so it gets a separate description key there.
                if (canvas.Name != "ExitOne" && canvas.Name != "ExitTwo")
                {
                    lineName.Content = "SetFan";
                }
                else
                {
                    lineName.Content = "SetExit";

                }
            }
            else if (lineName.Content.ToString() == "Day")
            {
                lineName.Content = "Value";
            }

            // The key is replaced by its text from the Descriptions settings, so the label shows
            // that text and not the key.
            lineName.Content = SettingsFileService.ReadDatabaseSetting("Descriptions", lineName.Content.ToString());

            lineName.Content = TextSeparator.SeparateTextInFewWords(lineName.Content.ToString());

            lineName.Foreground = StringBrushConverter.FromStringToBrushConvert("#FF1E1E1E");
            try
            {
                // The label is placed 5 units right of and 8 units above the point. For example, a
                // point at (100, 50) gives a left margin of 105 and a top margin of 42.
                lineName.Margin = new Thickness(position.X + 5, position.Y - 8, 0, 0);
                lineName.FontSize = 8.9;
                lineName.FontFamily = StringFontConverter.ConvertFromStringToFontFamily("Arial");
                lineName.FontWeight = StringFontConverter.ConvertFromStringToFontWeight("Bold");
            }
            catch (Exception)
            {
                return;
            }

            // Labels are deduplicated by their text, so two lines that resolve to the same
            // description share one label.
            var isDrawn = canvas.Children.OfType<Label>().Where(l => l.Content.ToString() == lineName.Content.ToString()).FirstOrDefault();

            if (isDrawn != null)
            {
                return;
            }

            canvas.Children.Add(lineName);
        }

        /// <summary>
        ///     Remove the name of the line.
        /// </summary>
        /// <param name="canvas">The canvas</param>
        /// <param name="hexFormat">The hex Format</param>
        public static void RemoveTheDescriptionLine(Canvas canvas, string hexFormat)
        {
            var description = SettingsFileService.FindColorInSettingsFile(hexFormat);

            // A colour with no settings entry has no label to remove.
            if (string.IsNullOrWhiteSpace(description))
            {
                return;
            }

            // This repeats the key mapping in DrawTheDescriptionLine so it arrives at the same
            // label text.
            if (description == "Set")
            {
                if (canvas.Name != "ExitOne" && canvas.Name != "ExitTwo")
                {
                    description = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetFan");
                }
                else
                {
                    description = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetExit");

                }
            }
            else if (description == "Day")
            {
                description = SettingsFileService.ReadDatabaseSetting("Descriptions", "Value");
            }
            else
            {
                description = SettingsFileService.ReadDatabaseSetting("Descriptions", description);
            }

            // The text is lowercased here and in the label comparison below, so the match ignores
            // case.
            description = TextSeparator.SeparateTextInFewWords(description).ToLower();

            var lineName = canvas.Children.OfType<Label>().Where(l =>
                {
                    var label = l.Content.ToString().ToLower();
                    return label == description;
                }).FirstOrDefault();

            canvas.Children.Remove(lineName);
        }

        #endregion
    }
}
