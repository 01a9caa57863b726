using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// The sizes of the print preview frame and of the diagram in it.
    /// </summary>
    public class PaperSettings
    {
        public string PreviewImageSource { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public double DiagramPaperWidth { get; set; }
        public double DiagramPaperHeight { get; set; }
    }
}
