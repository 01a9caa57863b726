/*
 * Extends the diagram service with exit y axes bounded by degree and percent ranges, and a method
 * to clear old pixel values.
 */
namespace Growthanalyzer.Service.Diagram.Interface
{
    public interface IExitDiagramService : IDiagramService
    {
        void ChangeYAxis(double degreeMin, double degreeMax, double percentMin, double percentMax);
        void MakeYAxis(double degreeMin, double degreeMax, double percentMin, double percentMax);
        void ClearTheOldPixelValues();
    }
}
