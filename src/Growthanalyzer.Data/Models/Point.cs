using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// A position on the diagram canvas, in pixels.
    /// </summary>
    public class Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
