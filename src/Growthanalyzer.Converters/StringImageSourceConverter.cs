/*
 * Loads an image from a path or URI string and shows it by replacing the Source of the given WPF
 * Image control.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Growthanalyzer.Converters
{
    public static class StringImageSourceConverter
    {
        public static void StringToImageConvert(string stringPath, Image myImage)
        {
            // RelativeOrAbsolute lets the string be either an absolute path or a relative
            // reference.
            BitmapImage bitmapImage = new BitmapImage(new Uri(stringPath, UriKind.RelativeOrAbsolute));

            myImage.Source = bitmapImage;
        }
    }
}
