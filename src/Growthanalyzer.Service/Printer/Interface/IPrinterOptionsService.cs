/*
 * Declares a printer options service contract with no members.
 */
namespace Growthanalyzer.Service.Printer.Interface
{
    public interface IPrinterOptionsService
    {
    }
}
