using System;
using System.Collections.Generic;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// A line drawn through its points; two points make an axis, tick or grid line.
    /// </summary>
    public class Line
    {
        public Line()
        {
            this.Points = new List<Point>();
        }

        public List<Point> Points { get; set; }
        public string HexFormat { get; set; }
        public double Tickness { get; set; }
        public bool IsDotLine { get; set; }
    }
}
