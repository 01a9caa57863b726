/*
 * Declares a filter service contract with no members.
 */
namespace Growthanalyzer.Service.Filter.Interface
{
    public interface IFilterService
    {
    }
}
