/*
 * Declares FilterService as a public IFilterService implementation with no members.
 */
namespace Growthanalyzer.Service.Filter
{
    using Growthanalyzer.DataType.Enumerations;
    using Service;
    using Growthanalyzer.Service.Filter.Interface;

    public class FilterService : IFilterService
    {
    }
}
