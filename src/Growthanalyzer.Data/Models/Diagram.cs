/*
 * Holds one diagram's pixel data; CoordinateSystemView sizes its canvas from Width and Height,
 * draws it, and polls its flags every tick.
 */
using System;
using System.Collections.Generic;
using Growthanalyzer.DataType.Enumerations;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// One coordinate system: its lines, blocks, grid lines and labels, in pixels.
    /// </summary>
    public class Diagram
    {
        public Diagram()
        {
            this.Lines = new List<Line>();
            this.Blocks = new List<Block>();
            this.Grids = new List<Line>();
            this.Labels = new List<Label>();
            this.Network = new Network();
        }

        /// <summary>
        /// Two-point lines are axes and ticks; longer ones are measure lines shown by their check
        /// boxes.
        /// </summary>
        public List<Line> Lines { get; set; }
        public List<Block> Blocks { get; set; }
        public List<Line> Grids { get; set; }
        public List<Label> Labels { get; set; }
        public double Margin { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public FanDiagramEnum FanType { get; set; }
        public ExitDiagramEnum ExitType { get; set; }
        /// <summary>
        /// New axis limits set it; the view redraws the diagram and the service clears it.
        /// </summary>
        public bool IsValuesChanged { get; set; }
        public Network Network { get; set; }
    }
}
