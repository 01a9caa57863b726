/*
 * Draws one vertical axis line, two pixels wide, at x 80 from y 80 down to y 580. Its color comes
 * from the "Colors"/"Outline" database setting, read through SettingsFileService and turned into a
 * brush by StringBrushConverter. This line is the only element the service adds to the canvas; the
 * diagram argument plays no part in it.
 */
using System.Windows.Controls;
using System.Windows.Shapes;
using Growthanalyzer.Converters;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Service.UI.Diagram
{
    /// <summary>
    /// Diagram service.
    /// </summary>
    public static class DiagramService
    {
        /// <summary>
        /// Makes the default diagram.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="diagram">Diagram.</param>
        public static void MakeDefaultDiagram(Canvas canvas, Data.Models.Diagram diagram)
        {
            var yAxis = new Line();
            yAxis.X1 = 80;
            yAxis.Y1 = 80;
            yAxis.X2 = 80;
            yAxis.Y2 = 580;
            yAxis.Stroke = StringBrushConverter.FromStringToBrushConvert(SettingsFileService.ReadDatabaseSetting("Colors", "Outline"));
            yAxis.StrokeThickness = 2;
            canvas.Children.Add(yAxis);
        }
    }
}
