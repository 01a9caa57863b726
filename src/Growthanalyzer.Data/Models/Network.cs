using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// The grid line switches of a diagram and the checkbox images that show them.
    /// </summary>
    public class Network
    {
        public bool IsXGridChecked { get; set; }
        public bool IsYGridChecked { get; set; }
        public bool IsXGridChanged { get; set; }
        public bool IsYGridChanged { get; set; }
        public string XGridImage { get; set; }
        public string YGridImage { get; set; }
    }
}
