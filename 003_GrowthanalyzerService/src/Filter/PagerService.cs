namespace Growthanalyzer.Service.Filter
{
    using System.Collections.Generic;

    using Growthanalyzer.Data.Models;
    using Growthanalyzer.Service.Filter.Interface;

    /// <summary>
    /// Every navigation method returns a new empty set, whatever Page and AllResults hold.
    /// </summary>
    public class PagerService : IPagerService
    {
        public byte NumberOfItemsPerPage { get; set; }

        public int Page { get; set; }

        public HashSet<Filter> AllResults { get; set; }

        /// <summary>
        /// Page and NumberOfItemsPerPage are not read by any of these methods.
        /// </summary>
        public HashSet<Filter> First()
        {
            return new HashSet<Filter>();
        }

        public HashSet<Filter> Last()
        {
            return new HashSet<Filter>();
        }

        public HashSet<Filter> Prev()
        {
            return new HashSet<Filter>();
        }

        public HashSet<Filter> Next()
        {
            return new HashSet<Filter>();
        }
    }
}
