/*
 * Pins the expected results of the unit, number, pixel, text, path and opacity helpers for fixed
 * inputs.
 */
using System;
using Growthanalyzer.Converters;
using Growthanalyzer.Helpers;
using Xunit;

namespace Growthanalyzer.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void CelsiusAndFarenheitConvertBothWays()
        {
            // 100 °F gives (100 − 32) × 5 / 9 = 37.777…, which is expected rounded to two
            // decimals; 100 °C gives 212.
            Assert.Equal(37.78, CelsiusFarenheitConverter.ConvertFromFarenheitToCelsius(100));
            Assert.Equal(212, CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(100));
        }

        [Fact]
        public void StringToDoubleAcceptsCommaAndTakesTheSecondToken()
        {
            Assert.Equal(3.5, StringToDoubleConverter.ParseStringToDouble("3,5"));
            // The second space-separated token "23,5°C" is read with the comma as decimal
            // separator and the unit ignored.
            Assert.Equal(23.5, StringToDoubleConverter.ExtractDoubleFromString("Temp 23,5°C"));
        }

        [Fact]
        public void PixelCalculatorMapsValueIntoTheDiagramHeight()
        {
            // Value 25 of the range 0 to 50 maps to 330 and the maximum maps to 80, so larger
            // values get smaller Y pixels.
            Assert.Equal(330, PixelCalculator.CalculateYPixel(25, 0, 50));
            Assert.Equal(80, PixelCalculator.CalculateYPixel(50, 0, 50));
        }

        [Fact]
        public void TextSeparatorSplitsBeforeCapitals()
        {
            Assert.Equal("Height for age", TextSeparator.SeparateTextInFewWords("HeightForAge"));
        }

        [Fact]
        public void GetTheCorrectPathTakesAProgramFolderFewerThanFourDeep()
        {
            var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
            // Overriding this AppContext entry changes what AppContext.BaseDirectory returns; the
            // finally block restores the saved value so later tests see the real base.
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", @"C:\Growthanalyzer\");
            try
            {
                Assert.Equal(@"C:\Growthanalyzer\hand.cur", AbsoluteRelativePath.GetTheCorrectPath("hand.cur"));
            }
            finally
            {
                AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            }
        }

        [Fact]
        public void OpacityIsTheTwoDigitHexAlphaOfThePercentage()
        {
            // 20 percent of 255 is 51, which is hex 33; the bounds 0 and 100 give 00 and FF.
            Assert.Equal("33", OpacityCalculator.CalculateOpacity(20));
            Assert.Equal("00", OpacityCalculator.CalculateOpacity(0));
            Assert.Equal("FF", OpacityCalculator.CalculateOpacity(100));
        }
    }
}
