/*
 * Declares PrinterDialogService as a public IPrinterDialogService implementation with an empty
 * body.
 */
namespace Growthanalyzer.Service.Printer
{
    using System.Windows;
    using Growthanalyzer.Service.Printer.Interface;
    using System.Drawing.Printing;

    public class PrinterDialogService : IPrinterDialogService
    {
    }
}
