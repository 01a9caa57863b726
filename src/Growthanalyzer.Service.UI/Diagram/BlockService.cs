/*
 * Draws and updates the diagram's background shapes on a WPF Canvas: day/night block rectangles
 * with optional centered title labels, a filled band between two polylines, and translucent alarm
 * rectangles above or below a threshold. No state is kept between calls. Each change or remove
 * method finds its earlier shapes again by searching the canvas children by type plus a font size,
 * stroke or fill string, so those values must stay the same between the draw call and the later
 * change or remove call.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Growthanalyzer.Converters;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Service.UI.Diagram
{
    /// <summary>
    /// Block service.
    /// </summary>
    public static class BlockService
    {
        /// <summary>
        /// Draws the day night blocks and their titles in the middle of the block backgrounds.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void DrawTheDayNightBlocks(Canvas canvas, Data.Models.Diagram diagram)
        {
            foreach (Data.Models.Block block in diagram.Blocks)
            {
                var blockRectangle = new Rectangle();
                blockRectangle.Width = block.Width;
                blockRectangle.Height = block.Height;
                blockRectangle.Margin = new Thickness(block.Position.X, block.Position.Y, 0, 0);
                blockRectangle.Fill = StringBrushConverter.FromStringToBrushConvert(block.Background);
                blockRectangle.Stroke = StringBrushConverter.FromStringToBrushConvert(block.FrameBrush);
                // Only the top border width is used as the stroke thickness; the other sides of
                // BorderWidth have no effect here.
                blockRectangle.StrokeThickness = block.BorderWidth.Top;
                canvas.Children.Add(blockRectangle);

                // Blocks whose title has no position get no label. The label has the block's
                // origin and size, so centered content puts the text in the middle of the
                // rectangle.
                if (block.Title.Position != null)
                {
                    var label = new Label();
                    label.Content = block.Title.Title;
                    label.Margin = new Thickness(block.Position.X, block.Position.Y, 0, 0);
                    label.Foreground = StringBrushConverter.FromStringToBrushConvert(block.Title.Template.Foreground);
                    label.FontSize = block.Title.Template.Size;
                    label.Width = block.Width;
                    label.Height = block.Height;
                    label.VerticalContentAlignment = VerticalAlignment.Center;
                    label.HorizontalContentAlignment = HorizontalAlignment.Center;
                    canvas.Children.Add(label);
                }
            }
        }

        /// <summary>
        /// Changes the day night blocks.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void ChangeTheDayNightBlocks(Canvas canvas, Data.Models.Diagram diagram)
        {
            // Labels with font size 11 are taken as block titles. The i-th such label, in canvas
            // order, gets the title of the i-th block whose title is not blank, so the two
            // sequences have to line up.
            var lbls = canvas.Children.OfType<Label>().Where(l => l.FontSize == 11);
            byte i = 0;
            foreach (var label in lbls)
            {
                label.Content = diagram.Blocks.Where(b => !string.IsNullOrWhiteSpace(b.Title.Title)).ToList()[i].Title.Title;
                ++i;
            }
        }


        /// <summary>
        /// Draws the hysteresis block.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="hysteresisColor">Hysteresis color.</param>
        /// <param name="defaultColor">Default color.</param>
        public static void DrawTheHysteresisBlock(Canvas canvas, string hysteresisColor, string defaultColor)
        {
            // The first Polygon on the canvas is removed before drawing, so repeated calls leave
            // one band instead of stacking them.
            RemoveTheHysteresisBlock(canvas);

            // The lines are found by comparing each stroke's string form with the given color
            // strings, so the colors must be spelled the way the brush prints itself. If either
            // line is missing, nothing is drawn.
            var hysteresisLine = canvas.Children.OfType<Polyline>().Where(l => l.Stroke.ToString() == hysteresisColor).FirstOrDefault();
            var defaultLine = canvas.Children.OfType<Polyline>().Where(l => l.Stroke.ToString() == defaultColor).FirstOrDefault();

            if (defaultLine == null || hysteresisLine == null) return;
            // Both lines need the same, non-zero number of points.
            if ((defaultLine.Points.Count != hysteresisLine.Points.Count) || (defaultLine.Points.Count == 0 && hysteresisLine.Points.Count == 0)) return;
            var polygon = new Polygon();
            polygon.Fill = StringBrushConverter.FromStringToBrushConvert(hysteresisColor);

            // The outline runs forward along the default line, then backward along the hysteresis
            // line, and then repeats both start points to close the shape. Example: default
            // (0,10),(5,12) and hysteresis (0,8),(5,9) give
            // (0,10),(5,12),(5,9),(0,8),(0,8),(0,10).
            for (int i = 0; i <= defaultLine.Points.Count - 1; i++)
                polygon.Points.Add(defaultLine.Points[i]);
            for (int i = hysteresisLine.Points.Count - 1; i >= 0; i--)
                polygon.Points.Add(hysteresisLine.Points[i]);

            polygon.Points.Add(new Point(hysteresisLine.Points[0].X, hysteresisLine.Points[0].Y));
            polygon.Points.Add(new Point(defaultLine.Points[0].X, defaultLine.Points[0].Y));

            canvas.Children.Add(polygon);
        }

        /// <summary>
        /// Removes the hysteresis block.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public static void RemoveTheHysteresisBlock(Canvas canvas)
        {
            var polygon = canvas.Children.OfType<Polygon>().FirstOrDefault();
            canvas.Children.Remove(polygon);
        }
        
        /// <summary>
        /// Draws the minimum alarm block.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="alarm">Alarm.</param>
        /// <param name="minimum">Minimum.</param>
        /// <param name="maximum">Maximum.</param>
        /// <param name="days">Days.</param>
        public static void DrawMinAlarmBlock(Canvas canvas, double alarm, double minimum, double maximum, byte days)
        {
            // The rectangle reaches from the alarm's pixel row down to y 580, starting at x 81 and
            // 1440 pixels wide per day. Example: a pixel row of 300 and 2 days give a rectangle
            // 2880 wide and 280 high with its top at 300.
            double userValuePixel = Helpers.PixelCalculator.CalculateYPixel( alarm, minimum, maximum);
            var minAlarmRectangle = new Rectangle();
            minAlarmRectangle.Stroke = StringBrushConverter.FromStringToBrushConvert("#aacdcdcd");
            minAlarmRectangle.Fill = StringBrushConverter.FromStringToBrushConvert("#aacdcdcd");
            minAlarmRectangle.Width = days * 1440;
            minAlarmRectangle.Height = 580 - userValuePixel;
            minAlarmRectangle.Margin = new Thickness(81, userValuePixel, 0, 0);
            canvas.Children.Add(minAlarmRectangle);
        }

        /// <summary>
        /// Draws the max alarm block.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="alarm">Alarm.</param>
        /// <param name="minimum">Minimum.</param>
        /// <param name="maximum">Maximum.</param>
        /// <param name="days">Days.</param>
        public static void DrawMaxAlarmBlock(Canvas canvas, double alarm, double minimum, double maximum, byte days)
        {
            double userValuePixel = Helpers.PixelCalculator.CalculateYPixel(alarm, minimum, maximum);
            var maxAlarmRectangle = new Rectangle();
            maxAlarmRectangle.Stroke = StringBrushConverter.FromStringToBrushConvert("#aacdcdcd");
            maxAlarmRectangle.Fill = StringBrushConverter.FromStringToBrushConvert("#aacdcdcd");
            maxAlarmRectangle.Width = days * 1440;
            // The rectangle spans from y 79 down to one pixel past the alarm's row. Example: a row
            // of 300 gives height 221 starting at 79.
            maxAlarmRectangle.Height = userValuePixel + 1 - 80;
            maxAlarmRectangle.Margin = new Thickness(81, 79, 0, 0);
            canvas.Children.Add(maxAlarmRectangle);
        }

        /// <summary>
        /// Removes the alarm blocks.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public static void RemoveAlarmBlocks(Canvas canvas)
        {
            // Alarm rectangles are recognized by comparing the fill's string form with the
            // upper-case spelling of the color the draw methods pass in. ToList copies the matches
            // first, because the children collection can't be changed while it is being
            // enumerated.
            foreach (var rectangle in canvas.Children.OfType<Rectangle>().Where(r => r.Fill.ToString() == "#AACDCDCD").ToList())
                canvas.Children.Remove(rectangle);
        }
    }
    
}
