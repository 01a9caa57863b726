/*
 * Extends the pixel service for fan diagrams with a measure list and a method that builds one
 * column's line over a byte day count.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;
    using Growthanalyzer.DataType.Enumerations;

    public interface IFanDiagramPixelService : IDiagramPixelService
    {
        List<FanDiagram> Measures { get; set; }

        void GenerateTheLine(FanColumnEnum columnType, byte days);
    }
}
