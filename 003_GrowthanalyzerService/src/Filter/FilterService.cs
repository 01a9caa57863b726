namespace Growthanalyzer.Service.Filter
{
    using Growthanalyzer.Data.Models.Base;
    using Growthanalyzer.DataType.Enumerations;
    using Service;
    using Growthanalyzer.Service.Filter.Interface;

    public class FilterService : IFilterService
    {
    }
}
