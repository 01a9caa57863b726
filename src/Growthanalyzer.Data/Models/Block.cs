using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// A filled rectangle on the diagram (day/night or exit function), with an optional title.
    /// </summary>
    public class Block
    {
        public Block()
        {
            this.Title = new Label();
            this.Title.Template = new Font();
            this.BorderWidth = new Frame(new byte[4]);
        }

        public string Background { get; set; }
        public string FrameBrush { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Point Position { get; set; }
        public Frame BorderWidth { get; set; }
        public Label Title { get; set; }
    }
}
