/*
 * Extends the pixel service for exit diagrams with a measure list and read-only line and block
 * sets. Its methods build the blocks and draw one column's line over degree and percent ranges for
 * a byte day count.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;
    using Growthanalyzer.DataType.Enumerations;

    public interface IExitDiagramPixelService : IDiagramPixelService
    {
        List<ExitDiagram> Measures { get; set; }
        HashSet<Line> Lines { get; }
        HashSet<Block> Blocks { get; }

        void GenerateTheBlockFunction(byte days);
        void GenerateTheLine(ExitColumnEnum column, double degreeMin, double degreeMax, double percentMin, double percentMax, byte days);
    }
}
