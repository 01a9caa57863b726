using System;
using Growthanalyzer.DataType.Enumerations;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One exit reading placed on a diagram, with the function the exit ran.
    /// </summary>
    public class ExitDiagram
    {
        public ExitDiagramEnum CoordinateSystem { get; set; }
        public DateTime Time { get; set; }
        public ExitColumnEnum ColumnType { get; set; }
        public ExitFunctionEnum Function { get; set; }
        public double Value { get; set; }
    }
}
