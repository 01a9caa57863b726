using System;
namespace Growthanalyzer.Helpers
{
    public static class OpacityCalculator
    {

        public static String CalculateOpacity(double percent)
        {
            // The two-digit hex alpha of the percentage, e.g. 20 gives "33".
            return ((int)Math.Round(percent * 255 / 100)).ToString("X2");
        }
    }
}
