/*
 * Loads an image from a relative or absolute path or URI string and sets it as the source of a WPF
 * Image control.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Growthanalyzer.Updater.Service
{
    public static class StringImageSourceConverter
    {
        public static void StringToImageConvert(string stringPath, Image myImage)
        {
            var imageSource = new BitmapImage(new Uri(stringPath, UriKind.RelativeOrAbsolute));
            myImage.Source = imageSource;
        }
    }
}
