using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// The border widths of a block: left, top, right and bottom.
    /// </summary>
    public class Frame
    {
        public Frame(byte[] widths)
        {
            this.Left = widths[0];
            this.Top = widths[1];
            this.Right = widths[2];
            this.Bottom = widths[3];
        }

        public byte Left { get; set; }
        public byte Top { get; set; }
        public byte Right { get; set; }
        public byte Bottom { get; set; }
    }
}
