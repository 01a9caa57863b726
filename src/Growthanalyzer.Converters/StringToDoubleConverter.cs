/*
 * Parses numbers from display text, taking a comma or a period as the decimal mark whatever the
 * current culture.
 */
using System.Globalization;

namespace Growthanalyzer.Converters
{
    public static class StringToDoubleConverter
    {
        public static double ParseStringToDouble(string value)
        {
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";

            return double.Parse(value.Replace(",", "."), provider);
        }

        public static double ExtractDoubleFromString(string value)
        {
            // For example, "Temp: 21,5 °C" splits into "Temp:", "21,5" and "C", so index 1 holds
            // 21.5. Text with fewer than two pieces throws.
            return ParseStringToDouble(value.Split(new string[] { " ", "%", "°", }, System.StringSplitOptions.RemoveEmptyEntries)[1]);
        }
        
    }
}
