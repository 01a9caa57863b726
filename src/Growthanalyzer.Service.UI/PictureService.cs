/*
 * Produces image output for the diagram in three ways. It splits a large image file into scaled
 * JPEG strips saved in a subfolder, renders a Canvas to a JPEG file, and fills a print Canvas with
 * copies of the diagram's elements plus a header and a date-range label. The header lists the
 * per-sensor "DiagramSettings" entries read through SettingsFileService that are switched on, with
 * captions from the language service. The methods share no state, so the order of calls is up to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Catel.Services;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Service.UI
{
    public static class PictureService
    {
        /// <summary>
        /// The strip width is floored to a multiple of this value before 14 is taken off.
        /// </summary>
        const byte DIAGRAM_RANGE_BETWEEN_TWO_TIMES = 180;
        
        public static void SplitImageOnFewImages(string imagePath, int xResolution, int yResolution, int width, int height)
        {
            var filename = Path.GetFileNameWithoutExtension(imagePath);
            var filepath = Path.GetDirectoryName(imagePath);

            using (var image = new Bitmap(imagePath))
            {
                // The strip width starts at the image width and is divided by 1.01 until it is no
                // larger than height. It then drops by 20, is floored to a multiple of 180 and
                // drops by 14. Example: width 3000 and height 1000 reach about 994 after 111
                // steps, then 974, 900 and 886, giving strips at x 0, 886, 1772 and 2658, the last
                // one 342 wide.
                double calculatePicture = image.Width;
                while (calculatePicture > height)
                    calculatePicture = calculatePicture/1.01;

                // When less than 180 remains after the 20 is taken off, the width becomes -14, the
                // ratio in the loop is negative and no strip is saved.
                calculatePicture -= 20;
                calculatePicture = (int) (calculatePicture/DIAGRAM_RANGE_BETWEEN_TWO_TIMES)*
                                      DIAGRAM_RANGE_BETWEEN_TWO_TIMES - 14;
                
                // One piece per calculatePicture pixels of width. Rounding to 10 digits keeps a
                // ratio such as 3.0000000001 from adding an empty extra piece.
                for (byte i = 0; i < Math.Round(image.Width/calculatePicture, 10); i++)
                {
                    var rectangle = new Rectangle();
                    rectangle.X = (int)(i * calculatePicture);
                    rectangle.Y = 0;
                    // Each strip covers every row but the last.
                    rectangle.Height = image.Height - 1;

                    // A strip that would run past the right edge is cut to the pixels that are
                    // left.
                    if ((i + 1) * calculatePicture <= image.Width)
                        rectangle.Width = (int)calculatePicture;
                    else
                        rectangle.Width = image.Width - (int)(i*calculatePicture);

                    using var oneSplittedImage = image.Clone(rectangle, System.Drawing.Imaging.PixelFormat.Undefined);

                    // Strips go into a subfolder named after the image, beside it, created on
                    // first use. Each file is named by the strip index, a dash, the image name and
                    // a .jpg extension.
                    if(!Directory.Exists(filepath + "//" + filename))
                        Directory.CreateDirectory(filepath + "//" + filename);

                    // The piece is scaled by resolution / 100, e.g. 150 gives 1.5 and 72 gives 0.72.
                    using (var pictureToSave = new Bitmap(oneSplittedImage, (int)(oneSplittedImage.Width * (xResolution / 100.0)),
                        (int)(oneSplittedImage.Height * (yResolution / 100.0))))
                    {
                        // Only the stored DPI is set here; the pixel scaling was already done by
                        // the constructor above.
                        pictureToSave.SetResolution(xResolution, yResolution);

                        pictureToSave.Save(filepath + "//" + filename + "//" + i + "-" +
                                           Path.GetFileNameWithoutExtension(imagePath) + ".jpg");
                    }
                }
            }
        }
        
        public static void CreateSaveBitmap(Canvas canvas, string filename, string sensor, int height, int width)
        {
            // The white background stays on the canvas after the call.
            canvas.Background = System.Windows.Media.Brushes.White;
            
            // At 96 DPI the bitmap has exactly width by height pixels. Measure and Arrange lay the
            // canvas out at that size first, so Render draws it with its current layout.
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            canvas.Measure(new System.Windows.Size(width, height));
            canvas.Arrange(new Rect(new System.Windows.Size(width, height)));

            bitmap.Render(canvas);

            var jppegEncoder = new JpegBitmapEncoder();
            jppegEncoder.Frames.Add(BitmapFrame.Create(bitmap));
            // An IOException while creating or writing the file is caught, and the method returns
            // without a file.
            try
            {
                using (var fileStream = File.Create(filename))
                {
                    jppegEncoder.Save(fileStream);
                }
            }
            catch (IOException)
            {
                
            }
        }

        public static void GetCanvasElements(Canvas diagram, Canvas print, string filename, string sensor, ILanguageService languageService, DateTime endDateTime, DateTime startDateTime, byte days)
        {
            // The print canvas is cleared first, so repeated calls don't pile up copies.
            print.Children.Clear();
            
            foreach (UIElement element in diagram.Children)
            {
                // Each element is copied by writing it to XAML and parsing it back, because a
                // UIElement can have only one parent and can't sit on both canvases. Only state
                // that XamlWriter serializes survives the copy.
                var copyElement = XamlReader.Parse(XamlWriter.Save(element)) as UIElement;
                print.Children.Add(copyElement);
            }
            
            var head = new TextBlock();
            head.Text = SetHeadForPrintImage(sensor, languageService);
            head.FontSize = 12;
            head.Margin = new Thickness(500, 25, 0, 0);
            head.Width = 450;
            head.TextWrapping = TextWrapping.WrapWithOverflow;
            print.Children.Add(head);

            var date = new Label();

            // When the range is longer than the given number of days, the printed end date is cut
            // to that many days after the start.
            if ((endDateTime - startDateTime).TotalMinutes > 1440*days)
                endDateTime = startDateTime.AddDays(days);
            
            date.Content = "Date: " + startDateTime.ToShortDateString() + " " + startDateTime.ToLongTimeString() + " - " + endDateTime.ToShortDateString() + " " + endDateTime.ToLongTimeString();
            date.FontSize = 12;
            // The date label sits 25 pixels above the diagram canvas's Height. Dates and times use
            // the current culture's short date and long time formats.
            date.Margin = new Thickness(500, diagram.Height - 25, 0, 0);
            print.Children.Add(date);
        }

        private static void RotateImageToPortraitPosition(string imagePath)
        {
            using (var bitmap = new Bitmap(imagePath))
            {
                // Turns the image 90 degrees clockwise and writes it to the fixed relative path
                // Print//print-image.png, leaving the source file unchanged.
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                bitmap.Save("Print//print-image.png");
            }
        }

        /// <summary>
        /// Builds "sensor: A + B" from the settings that are switched on. The separator rule uses
        /// the index among all settings, so the " + " left when the last setting is off is cut.
        /// </summary>
        private static string SetHeadForPrintImage(string sensor, ILanguageService languageService)
        {
            // The display names "T1 °C", "Rh %" and "T2 °C" are mapped to their settings section
            // names, and "L1 %" is passed on unchanged. Any other name yields no settings, so the
            // head is just "sensor: ".
            var head = sensor + ": ";
            if (sensor == "T1 °C")
                sensor = "AirTemperature";
            else if (sensor == "Rh %")
                sensor = "Humidity";
            else if (sensor == "T2 °C")
                sensor = "FluidTemperature";
            var diagramSettingsValue = CheckTheShowLines(sensor, languageService);
            var i = 0;
            foreach (var item in diagramSettingsValue)
            {
                // Only the exact string "True" counts as switched on. Example: with settings A on,
                // B off, C on, D off and E off, "A + " and "C + " are added, and the trailing
                // separator is then cut, giving "sensor: A + C".
                if (item.Value == "True")
                    if (i < diagramSettingsValue.Count - 1)
                        head += (item.Key + " + ");
                    else 
                        head += item.Key;
                ++i;
            }
            if (head.EndsWith(" + "))
                head = head.Remove(head.Length - 3);
            return head;
        }
        
        private static Dictionary<string, string> CheckTheShowLines(string sensor, ILanguageService languageService)
        {
            // The keys are the localized captions, so they must differ from one another, because
            // Dictionary.Add throws ArgumentException on a duplicate key. Fluid temperature has no
            // set-fan or hysteresis entries, and light reads the "Light" section with a switch
            // level instead.
            var diagramSettingsValue = new Dictionary<string, string>();
            if (sensor == "AirTemperature")
            {
                diagramSettingsValue.Add(languageService.GetString("ValueDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "AirTemperature", "Value"));
                diagramSettingsValue.Add(languageService.GetString("SetFanDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "AirTemperature", "SetFan"));
                diagramSettingsValue.Add(languageService.GetString("HysteresisDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "AirTemperature", "Hysteresis"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMaxDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "AirTemperature", "AlarmMax"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMinDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "AirTemperature", "AlarmMin"));
            }
            else if (sensor == "Humidity")
            {
                diagramSettingsValue.Add(languageService.GetString("ValueDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Humidity", "Value"));
                diagramSettingsValue.Add(languageService.GetString("SetFanDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Humidity", "SetFan"));
                diagramSettingsValue.Add(languageService.GetString("HysteresisDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Humidity", "Hysteresis"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMaxDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Humidity", "AlarmMax"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMinDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Humidity", "AlarmMin"));
            }
            else if (sensor == "FluidTemperature")
            {
                diagramSettingsValue.Add(languageService.GetString("ValueDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "FluidTemperature", "Value"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMaxDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "FluidTemperature", "AlarmMax"));
                diagramSettingsValue.Add(languageService.GetString("AlarmMinDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "FluidTemperature", "AlarmMin"));
            }
            else if (sensor == "L1 %")
            {
                diagramSettingsValue.Add(languageService.GetString("ValueDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Light", "Value"));
                diagramSettingsValue.Add(languageService.GetString("SwitchLevelDiagramSettings"), SettingsFileService.ReadDatabaseSetting("DiagramSettings", "Light", "SwitchLevel"));
            }
            return diagramSettingsValue;
        }
    }
}
