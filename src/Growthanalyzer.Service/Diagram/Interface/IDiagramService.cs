/*
 * Declares the diagram base: x-axis pixels keyed by time, a coordinate system and a start time.
 * Its methods set size and margin, build the default coordinate system, build the labelled x axis
 * and the day/night blocks, and relabel those blocks for language.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    using System;
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;

    public interface IDiagramService
    {
        Dictionary<DateTime, double> XAxisesPixels { get; set; }
        Growthanalyzer.Data.Models.Diagram CoordinateSystem { get; set; }
        DateTime Start { get; set; }

        void SetDefaultValuesForDiagram(double diagramWidth, double diagramHeight, double margin);
        void GenerateDefaultCoordinateSystem();
        void ChangeTheLanguageOfDayNightBlock();
        List<Block> MakeDayNightBlocks(Dictionary<DateTime, byte> dayNightValues, byte days);
        Dictionary<Line, Label> MakeXAxis(DateTime finishTime, byte days);
    }
}
