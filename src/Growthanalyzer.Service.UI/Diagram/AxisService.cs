using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Growthanalyzer.Converters;

namespace Growthanalyzer.Service.UI.Diagram
{
    /// <summary>
    /// Axis service.
    /// </summary>
    public static class AxisService
    {
        /// <summary>
        /// Draws the axis labels.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void DrawAxisLabels(Canvas canvas, Data.Models.Diagram diagram)
        {
            foreach (Data.Models.Label lb in diagram.Labels)
            {
                var label = new Label();
                label.Content = lb.Title;
                label.FontSize = lb.Template.Size;
                label.FontWeight = FontWeights.Regular;

                label.Foreground = StringBrushConverter.FromStringToBrushConvert(lb.Template.Foreground);
                label.Margin = new Thickness(lb.Position.X, lb.Position.Y, 0, 0);
                label.HorizontalContentAlignment = HorizontalAlignment.Right;
                canvas.Children.Add(label);
            }
        }

        /// <summary>
        /// Changes the X axis labels.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void ChangeXAxisLabels(Canvas canvas, Data.Models.Diagram diagram)
        {
            // The X labels sit below the plot area (top > Height - Margin), where no Y label,
            // block title or #FF1E1E1E line description is; they are paired with the diagram's X
            // labels by order.
            var lbls = canvas.Children.OfType<Label>().Where(l => l.Foreground.ToString() != "#FF1E1E1E" && l.Margin.Top > diagram.Height - diagram.Margin).ToList();
            var titles = diagram.Labels.Where(l => l.Position.Y > diagram.Height - diagram.Margin).ToList();
            for (int i = 0; i < lbls.Count && i < titles.Count; i++)
            {
                lbls[i].Content = titles[i].Title;
            }
        }

        /// <summary>
        /// Changes the Y axis labels.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void ChangeYAxisLabels(Canvas canvas, Data.Models.Diagram diagram)
        {
            // Labels in #FF1E1E1E are skipped, so only the other labels are renamed.
            var lbls = canvas.Children.OfType<Label>().Where(l => l.Foreground.ToString() != "#FF1E1E1E");
            byte i = 0;
            foreach (var label in lbls)
            {
                try
                {
                    // Labels are paired with titles by position. Running out of titles stops the
                    // loop early instead of failing.
                    label.Content = diagram.Labels[i].Title;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return;
                }
                ++i;
            }
        }
    }
}
