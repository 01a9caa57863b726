/*
 * Declares printing through System.Drawing.Printing: a settable document, page settings, paper
 * size, resolution, printer settings and image path. It lists installed printers, papers and
 * resolutions as observable string collections, gives the default of each as a string, and offers
 * Print.
 */
namespace Growthanalyzer.Service.Printer.Interface
{
    using System.Collections.ObjectModel;
    using System.Drawing.Printing;

    public interface IPrinterService
    {
        PrintDocument Document { get; set; }
        PageSettings Page { get; set; }
        PaperSize Paper { get; set; }
        PrinterResolution Resolution { get; set; }
        PrinterSettings Settings { get; set; }
        string ImagePath { get; set; }

        ObservableCollection<string> GetAllInstalledPrinters();
        ObservableCollection<string> GetAllPrinterPapers();
        ObservableCollection<string> GetAllPrinterResolutions();
        void Print();
        string GetDefaultPrinter();
        string GetDefaultPrinterPaper();
        string GetDefaultPrinterResolution();
    }
}
