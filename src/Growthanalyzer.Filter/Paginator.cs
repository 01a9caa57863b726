/*
 * Each navigation builds a fresh pager from the current NumberOfItemsPerPage, Page and AllResults.
 * All three must therefore be set before the first call, and a change to AllResults takes effect
 * on the next move.
 */
using System;
using System.Collections.Generic;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Filter.Interface;
using Growthanalyzer.Service.Filter;

namespace Growthanalyzer.Filter
{
    /// <summary>
    /// Hands each navigation on to the service's PagerService with this page size, page and
    /// results, and keeps the page it moves to.
    /// </summary>
    public class Paginator : IPaginator
    {
        public byte NumberOfItemsPerPage { get; set; }
        public int Page { get; set; }
        public HashSet<Data.Models.Filter> AllResults { get; set; }

        public HashSet<Data.Models.Filter> First()
        {
            return HandOn(pager => pager.First());
        }
        public HashSet<Data.Models.Filter> Last()
        {
            return HandOn(pager => pager.Last());
        }
        public HashSet<Data.Models.Filter> Prev()
        {
            return HandOn(pager => pager.Prev());
        }
        public HashSet<Data.Models.Filter> Next()
        {
            return HandOn(pager => pager.Next());
        }
        private HashSet<Data.Models.Filter> HandOn(Func<PagerService, HashSet<Data.Models.Filter>> move)
        {
            PagerService pager = new PagerService() { NumberOfItemsPerPage = NumberOfItemsPerPage, Page = Page, AllResults = AllResults };
            HashSet<Data.Models.Filter> page = move(pager);
            // Copying the pager's page back is what lets successive Next or Prev calls advance,
            // instead of repeating the same move from the old page.
            Page = pager.Page;
            return page;
        }
    }
}
