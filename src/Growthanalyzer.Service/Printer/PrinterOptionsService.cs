/*
 * Declares PrinterOptionsService as a public IPrinterOptionsService implementation with no
 * members.
 */
namespace Growthanalyzer.Service.Printer
{
    using Growthanalyzer.Service.Printer.Interface;
    using System.Data.SQLite;

    public class PrinterOptionsService : IPrinterOptionsService
    {

    }
}
