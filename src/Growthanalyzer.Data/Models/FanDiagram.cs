using System;
using Growthanalyzer.DataType.Enumerations;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One fan reading placed on a diagram.
    /// </summary>
    public class FanDiagram
    {
        public FanDiagramEnum CoordinateSystem { get; set; }
        public DateTime Time { get; set; }
        public FanColumnEnum Type { get; set; }
        public double Value { get; set; }
    }
}
