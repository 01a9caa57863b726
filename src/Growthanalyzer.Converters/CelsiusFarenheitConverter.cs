/*
 * Converts temperatures between Fahrenheit and Celsius, rounding each result to two decimal
 * places.
 */
namespace Growthanalyzer.Converters
{
    public static class CelsiusFarenheitConverter
    {
        public static double ConvertFromFarenheitToCelsius(double value)
        {
            // For example, 212 gives (212 - 32) * 5 / 9 = 100.
            return System.Math.Round((value - 32.0) * 5.0 / 9.0, 2);
        }

        public static double ConvertFromCelsiusToFarenheit(double value)
        {
            return System.Math.Round(value * 1.8 + 32.0, 2);
        }
    }
}
