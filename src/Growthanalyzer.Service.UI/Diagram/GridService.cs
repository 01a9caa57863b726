/*
 * Adds and removes the diagram's grid lines on a Canvas, handling vertical lines (same X at both
 * ends) and horizontal lines (same Y at both ends) separately. A canvas line counts as a grid line
 * when its stroke's string form equals ColorConstants.GRID_LINES. Each add method draws only when
 * no grid line of its direction is on the canvas yet, so calling it again does not duplicate the
 * grid. A Remove followed by an Add rebuilds that direction from the model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using Growthanalyzer.Converters;
using Growthanalyzer.DataType.Constants;

namespace Growthanalyzer.Service.UI.Diagram
{
    /// <summary>
    /// Grid service.
    /// </summary>
    public static class GridService
    {
        /// <summary>
        /// Adds the X grid.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="coordinateSystem">Coordinate system.</param>
        public static void AddXGrid(Canvas canvas, Data.Models.Diagram coordinateSystem)
        {
            // This check sees only lines whose stroke prints as GRID_LINES. Lines drawn from a
            // HexFormat with a different spelling are not counted.
            var gridlines = canvas.Children.OfType<Line>().Where(g => g.Stroke.ToString() == ColorConstants.GRID_LINES && g.X1 == g.X2).ToList();
            if (gridlines == null || gridlines.Count == 0)
            {
                // A model line counts as vertical when its first two points share X, and only
                // those two points are drawn. ElementAt throws ArgumentOutOfRangeException for a
                // line with fewer than two points. A zero-length line matches both directions.
                foreach (Growthanalyzer.Data.Models.Line grd in coordinateSystem.Grids.Where(g => g.Points.ElementAt(0).X == g.Points.ElementAt(1).X).ToList())
                {
                    var gridLine = new Line();
                    
                    gridLine.Stroke = StringBrushConverter.FromStringToBrushConvert(grd.HexFormat);
                    gridLine.StrokeThickness = grd.Tickness;
                    gridLine.X1 = grd.Points.ElementAt(0).X;
                    gridLine.Y1 = grd.Points.ElementAt(0).Y;
                    gridLine.X2 = grd.Points.ElementAt(1).X;
                    gridLine.Y2 = grd.Points.ElementAt(1).Y;
                    canvas.Children.Add(gridLine);
                }
            }
        }

        /// <summary>
        /// Adds the Y grid.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        /// <param name="coordinateSystem">Coordinate system.</param>
        public static void AddYGrid(Canvas canvas, Data.Models.Diagram coordinateSystem)
        {
            var gridlines = canvas.Children.OfType<Line>().Where(g => g.Stroke.ToString() == ColorConstants.GRID_LINES && g.Y1 == g.Y2).ToList();
            if (gridlines == null || gridlines.Count == 0)
            {
                // A model line counts as horizontal when its first two points share Y; the same
                // two-point rule applies as for the vertical grid.
                foreach (Growthanalyzer.Data.Models.Line grd in coordinateSystem.Grids.Where(g => g.Points.ElementAt(0).Y == g.Points.ElementAt(1).Y).ToList())
                {
                    var gridLine = new Line();

                    gridLine.Stroke = StringBrushConverter.FromStringToBrushConvert(grd.HexFormat);
                    gridLine.StrokeThickness = grd.Tickness;
                    gridLine.X1 = grd.Points.ElementAt(0).X;
                    gridLine.Y1 = grd.Points.ElementAt(0).Y;
                    gridLine.X2 = grd.Points.ElementAt(1).X;
                    gridLine.Y2 = grd.Points.ElementAt(1).Y;
                    canvas.Children.Add(gridLine);
                }
            }
        }



        /// <summary>
        /// Removes the X grid.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public static void RemoveXGrid(Canvas canvas)
        {
            // ToList copies the matches before removal, because the children collection can't be
            // changed while it is being enumerated.
            foreach (var gridLine in canvas.Children.OfType<Line>().Where(g => g.Stroke.ToString() == ColorConstants.GRID_LINES && g.X1 == g.X2).ToList())
                canvas.Children.Remove(gridLine);
        }

        /// <summary>
        /// Removes the Y grid.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public static void RemoveYGrid(Canvas canvas)
        {
            foreach (var gridLine in canvas.Children.OfType<Line>().Where(g => g.Stroke.ToString() == ColorConstants.GRID_LINES && g.Y1 == g.Y2).ToList())
                canvas.Children.Remove(gridLine);
        }
    }
}
