/*
 * Declares the shared pixel state for a diagram line: start time, x positions, a double-to-double
 * map of y pixel values, the y range, margin, height and a Line.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    using System;
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;

    public interface IDiagramPixelService
    {
        DateTime Start { get; set; }
        List<double> XPositions { get; set; }
        Dictionary<double, double> YPixelsValues { get; set; }
        double YMin { get; set; }
        double YMax { get; set; }
        double Margin { get; set; }
        double Height { get; set; }
        Line Line { get; set; }
    }
}
