/*
 * Parses text into WPF font settings: family, weight, style and stretch. Each method creates the
 * matching WPF type converter and casts its ConvertFromString result. So a string must be a value
 * that converter accepts, such as "Bold" for weight or "Italic" for style.
 */
using System.Windows;
using System.Windows.Media;

namespace Growthanalyzer.Converters
{
    public static class StringFontConverter
    {
        public static FontFamily ConvertFromStringToFontFamily(string fontFamily)
        {
            FontFamilyConverter converter = new FontFamilyConverter();

            // A comma-separated list of family names gives one FontFamily that falls back through
            // those names in order.
            return (FontFamily)converter.ConvertFromString(fontFamily);
        }

        public static FontWeight ConvertFromStringToFontWeight(string fontWeight)
        {
            FontWeightConverter converter = new FontWeightConverter();

            return (FontWeight)converter.ConvertFromString(fontWeight);
        }

        public static FontStyle ConvertFromStringToFontStyle(string fontStyle)
        {
            FontStyleConverter converter = new FontStyleConverter();

            return (FontStyle)converter.ConvertFromString(fontStyle);
        }

        public static FontStretch ConvertFromStringToFontStretch(string fontStretch)
        {
            FontStretchConverter converter = new FontStretchConverter();

            return (FontStretch)converter.ConvertFromString(fontStretch);
        }
    }
}
