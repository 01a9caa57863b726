/*
 * Extends the diagram service with x and y grid lines, a y axis set by symbol or by a min/max
 * range, and clearing old pixels.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    public interface IFanDiagramService : IDiagramService
    {
        void GenerateGridLines(bool x, bool y);
        void RemoveGridLines(bool x, bool y);
        void MakeYAxis(string symbol);
        void ChangeYAxis(double min, double max);
        void ClearTheOldPixelValues();
    }
}
