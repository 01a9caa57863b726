/*
 * Declares paging over a set of Filter results: page size as a byte (at most 255), the current
 * page, and first, last, previous and next page moves.
 */
namespace Growthanalyzer.Service.Filter.Interface
{
    using System.Collections.Generic;
    using Growthanalyzer.Data.Models;

    public interface IPagerService
    {
        byte NumberOfItemsPerPage { get; set; }
        int Page { get; set; }
        HashSet<Filter> AllResults { get; set; }

        HashSet<Filter> First();
        HashSet<Filter> Last();
        HashSet<Filter> Prev();
        HashSet<Filter> Next();
    }
}
