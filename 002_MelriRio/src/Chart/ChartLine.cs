using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MelriRio.Chart
{
    /// <summary>
    /// A set of line segments drawn on a ucChart, each with its own colour, in data coordinates.
    /// </summary>
    public class ChartLine
    {
        internal readonly List<Segment> Segments = new List<Segment>();

        public bool IsDashed { get; set; }

        /// <summary>
        /// Whether the line answers the mouse (its points show their values as tool tips).
        /// </summary>
        public bool IsHitTest { get; set; }

        public double LineThickness { get; set; }

        public bool ShowPoints { get; set; }

        public void AddSegment(Point first, Point second, Color color)
        {
            Segments.Add(new Segment { First = first, Second = second, Color = color });
        }

        internal class Segment
        {
            public Point First;
            public Point Second;
            public Color Color;
        }
    }
}
