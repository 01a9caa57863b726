/*
 * Shows the AM/PM combo box only when the given culture formats the current time with a non-blank
 * "tt" designator, and collapses it for cultures that have none.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Growthanalyzer.Service.UI.Diagram
{
    public static class DatePickerService
    {
        public static void CheckTheTimeSystemCulture(ComboBox combo, CultureInfo culture)
        {
            if (String.IsNullOrWhiteSpace(DateTime.Now.ToString("tt", culture)))
            {
                combo.Visibility = Visibility.Collapsed;
                return;
            }
            combo.Visibility = Visibility.Visible;
        }
    }
}
