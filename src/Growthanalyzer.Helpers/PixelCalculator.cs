/*
 * Maps a measurement linearly onto a screen y coordinate: minimum lands at pixel 580, maximum 500
 * pixels higher at 80.
 */
namespace Growthanalyzer.Helpers
{
    public static class PixelCalculator
    {
		public static double CalculateYPixel(double measureValue, double minimum, double maximum)
		{

			double line = 500;
			double interval = maximum * 10 - minimum * 10;
			double correspondenceOfPixel = line / interval;

			double result = (measureValue - minimum) * 10 * correspondenceOfPixel;
			return 580 - result;
		}
	}
}
