using System.Collections.Generic;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Filter.Interface;

namespace Growthanalyzer.Filter
{
    /// <summary>
    /// Every navigation method returns a new empty set; the page size, page and results are stored
    /// but not read.
    /// </summary>
    public class Paginator : IPaginator
    {
        public byte NumberOfItemsPerPage { get; set; }
        public int Page { get; set; }
        public HashSet<Data.Models.Filter> AllResults { get; set; }

        /// <summary>
        /// Always empty, whatever AllResults holds.
        /// </summary>
        public HashSet<Data.Models.Filter> First()
        {
            return new HashSet<Data.Models.Filter>();
        }
        public HashSet<Data.Models.Filter> Last()
        {
            return new HashSet<Data.Models.Filter>();
        }
        public HashSet<Data.Models.Filter> Prev()
        {
            return new HashSet<Data.Models.Filter>();
        }
        public HashSet<Data.Models.Filter> Next()
        {
            return new HashSet<Data.Models.Filter>();
        }
    }
}
