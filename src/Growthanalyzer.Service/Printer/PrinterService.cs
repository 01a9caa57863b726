namespace Growthanalyzer.Service.Printer
{
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;

    using Growthanalyzer.Service.Printer.Interface;

    /// <summary>
    /// Holds the print setup and prints the image at ImagePath.
    /// </summary>
    public class PrinterService : IPrinterService
    {
        public PrinterService()
        {
            this.Document = new PrintDocument();
            this.Page = new PageSettings();
            this.Paper = new PaperSize();
            this.Resolution = new PrinterResolution();
            // A new PrinterSettings refers to the system default printer until PrinterName
            // changes.
            this.Settings = new PrinterSettings();
        }

        public PrintDocument Document { get; set; }

        public PageSettings Page { get; set; }

        public PaperSize Paper { get; set; }

        public PrinterResolution Resolution { get; set; }

        public PrinterSettings Settings { get; set; }

        public string ImagePath { get; set; }

        /// <summary>
        /// Method to get all printers.
        /// </summary>
        /// <returns>ObsrvableCollection.</returns>
        public ObservableCollection<string> GetAllInstalledPrinters()
        {
            var collection = new ObservableCollection<string>();

            // add all our printer to colletion
            foreach (string InstalledPrinter in PrinterSettings.InstalledPrinters)
            {
                collection.Add(InstalledPrinter);
            }

            return collection;
        }

        /// <summary>
        /// Method to get all papers for selected printer.
        /// </summary>
        /// <returns>ObsrvableCollection.</returns>
        public ObservableCollection<string> GetAllPrinterPapers()
        {
            var collection = new ObservableCollection<string>();

            // add all our printer to colletion
            foreach (PaperSize paperSize in this.Settings.PaperSizes)
            {
                // Custom sizes are left out, so only named paper kinds are offered.
                if (paperSize.Kind.ToString() != "Custom")
                {
                    collection.Add(paperSize.Kind.ToString());
                }
            }

            return collection;
        }

        /// <summary>
        /// Method to get all printer resolutions.
        /// </summary>
        /// <returns>ObsrvableCollection.</returns>
        public ObservableCollection<string> GetAllPrinterResolutions()
        {
            var collection = new ObservableCollection<string>();

            // add all our printer to colletion
            foreach (PrinterResolution resolution in this.Settings.PrinterResolutions)
            {
                // Drops entries below 100 dpi. Preset quality entries such as Draft report
                // negative values, so they are dropped too.
                if (resolution.X >= 100 && resolution.Y >= 100)
                {
                    collection.Add(resolution.X + "x" + resolution.Y);
                }
            }

            return collection;
        }

        /// <summary>
        /// Method to print a screenshot.
        /// </summary>
        public void Print()
        {
            // The handler is taken off first, so each call draws each page once.
            this.Document.PrintPage -= this.Document_PrintPage;
            this.Document.PrintPage += this.Document_PrintPage;
            this.Document.Print();
        }

        /// <summary>
        /// Method to draw the image on the page.
        /// </summary>
        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // ImagePath must point to an existing image, or FromFile throws. The image is drawn at
            // its own size from the top-left corner; it and its file are released after drawing.
            using var img = Image.FromFile(this.ImagePath);

            Point p = new Point(0, 0);

            e.Graphics.DrawImage(img, p);
        }

        public string GetDefaultPrinter()
        {
            return this.Settings.PrinterName;
        }

        public string GetDefaultPrinterPaper()
        {
            string paperName = string.Empty;

            foreach (PaperSize paperSize in this.Settings.PaperSizes)
            {
                if (paperSize.Kind.ToString() == "A4")
                {
                    paperName = paperSize.Kind.ToString();
                }
            }

            if (string.IsNullOrWhiteSpace(paperName))
            {
                // Used when A4 is absent. It throws when the printer reports no paper sizes.
                paperName = this.Settings.PaperSizes[0].Kind.ToString();
            }

            return paperName;
        }

        public string GetDefaultPrinterResolution()
        {
            // Picks the highest X, then the highest Y. First throws when the list is empty.
            var resolution = this.Settings.PrinterResolutions.OfType<PrinterResolution>()
                .OrderByDescending(r => r.X)
                .ThenByDescending(r => r.Y)
                .First();

            return resolution.X + "x" + resolution.Y;
        }
    }
}
