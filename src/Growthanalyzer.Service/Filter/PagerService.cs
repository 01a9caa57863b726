namespace Growthanalyzer.Service.Filter
{
    using System.Collections.Generic;
    using System.Linq;

    using Growthanalyzer.Data.Models;
    using Growthanalyzer.Service.Filter.Interface;

    /// <summary>
    /// Pages AllResults by NumberOfItemsPerPage. Each navigation method moves Page and returns that
    /// page's readings; Next past the last page wraps to 1 and Prev before 1 to the last, as the
    /// filter window pages.
    /// </summary>
    public class PagerService : IPagerService
    {
        public byte NumberOfItemsPerPage { get; set; }

        public int Page { get; set; }

        public HashSet<Filter> AllResults { get; set; }

        /// <summary>
        /// The count of pages, the last one partly filled: 23 results at 10 per page give 3.
        /// </summary>
        private int Pages
        {
            get { return (AllResults.Count + NumberOfItemsPerPage - 1) / NumberOfItemsPerPage; }
        }

        public HashSet<Filter> First()
        {
            Page = 1;
            return CurrentPage();
        }

        public HashSet<Filter> Last()
        {
            Page = Pages;
            return CurrentPage();
        }

        public HashSet<Filter> Prev()
        {
            Page--;
            if (Page < 1)
            {
                Page = Pages;
            }
            return CurrentPage();
        }

        public HashSet<Filter> Next()
        {
            Page++;
            if (Page > Pages)
            {
                Page = 1;
            }
            return CurrentPage();
        }

        private HashSet<Filter> CurrentPage()
        {
            return new HashSet<Filter>(AllResults.Skip((Page - 1) * NumberOfItemsPerPage).Take(NumberOfItemsPerPage));
        }
    }
}
