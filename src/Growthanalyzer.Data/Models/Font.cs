using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// The look of a label's text.
    /// </summary>
    public class Font
    {
        public string Family { get; set; }
        public string Foreground { get; set; }
        public string Weight { get; set; }
        public double Size { get; set; }
    }
}
