using System.Collections.Generic;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Filter.Interface
{
    /// <summary>
    /// Page-by-page browsing over a result set of readings.
    /// </summary>
    public interface IPaginator
    {
        /// <summary>
        /// Sets the limit of items that willb be printed on a page.
        /// </summary>
        byte NumberOfItemsPerPage { get; set; }

        /// <summary>
        /// Sets the current page.
        /// </summary>
        int Page { get; set; }

        /// <summary>
        /// Sets the List in aspecific type.
        /// </summary>
        HashSet<Data.Models.Filter> AllResults { get; set; }

        
        /// <summary>
        /// Each navigation call returns the readings for the page it moves to.
        /// </summary>
        HashSet<Data.Models.Filter> First();

        
        HashSet<Data.Models.Filter> Last();
        

        HashSet<Data.Models.Filter> Prev();
        

        HashSet<Data.Models.Filter> Next();

    }
}
