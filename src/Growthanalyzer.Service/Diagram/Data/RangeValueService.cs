namespace Growthanalyzer.Service.Diagram.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// Range Value Service Class
    /// </summary>
    public static class RangeValueService
    {
        /// <summary>
        /// Generate Values For Y Coordinate System
        /// </summary>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <returns>Return the values for Y coordinate system</returns>
        public static List<double> GenerateValuesForYCoordinateSystem(double min, double max)
        {
            // The axis is split into 40 steps. Example: min 0 and max 100 gives steps of 2.5.
            double increment = (max - min) / 40;

            var valuesOnYCoordinate = new List<double>();

            double i = min;
            // Floating-point accumulation can leave the last step just below max, so max may
            // appear right after a nearly equal value. If max is not above min, the result is only
            // max; for min equal to max the increment is 0, but the loop never runs.
            while (i < max)
            {
                valuesOnYCoordinate.Add(i);
                i += increment;
            }

            valuesOnYCoordinate.Add(max);

            return valuesOnYCoordinate;
        }
    }
}
