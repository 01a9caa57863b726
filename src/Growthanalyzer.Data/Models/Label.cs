using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// A text on the diagram. A label without a Position is not drawn on a block.
    /// </summary>
    public class Label
    {
        public string Title { get; set; }
        public Point Position { get; set; }
        public Font Template { get; set; }
    }
}
