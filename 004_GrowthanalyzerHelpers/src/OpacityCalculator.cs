using System;
namespace Growthanalyzer.Helpers
{
    public static class OpacityCalculator
    {

        public static String CalculateOpacity(double percent)
        {
            // Always returns an empty string; percent is ignored.
            return "";
        }
    }
}
