/*
 * Turns a color string into a WPF Brush by passing it through BrushConverter.
 */
using System.Windows.Media;

namespace Growthanalyzer.Converters
{
    public static class StringBrushConverter
    {
        public static Brush FromStringToBrushConvert(string hexCode)
        {
            BrushConverter converter = new BrushConverter();
            return (Brush)converter.ConvertFromString(hexCode);
        }
    }
}
