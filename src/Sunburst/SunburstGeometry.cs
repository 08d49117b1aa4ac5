/*
 * Immutable value describing where one sunburst segment sits: the chart centre, the ring width
 * shared by all levels, the segment's level, and its start and sweep angles in degrees. The full
 * constructor derives the centre and ring width from the chart bounds once. The two copying
 * constructors carry those values into child geometries, replacing only the level, or the level
 * and the angles, as layout descends the hierarchy. Radii are not stored; each level's inner and
 * outer radius follow from its level number and the ring width.
 */
using System;
using System.Drawing;
using FastReport.BG.Styling;

namespace FastReport.BG.Sunburst
{
    /// <summary>
    /// Sunburst chart geometry
    /// </summary>
    public struct SunburstGeometry
    {
        private Rectangle bounds;
        private int depth;
        private float deltaRadius;
        private PointF center;
        private float startAngle;
        private float sweepAngle;
        private int level;
        private TextArcDirection textDirection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bounds">Charting area bounds</param>
        /// <param name="depth">Hierarchy depth</param>
        /// <param name="level">Hierarchy level</param>
        /// <param name="startAngle">Start angle in degrees</param>
        /// <param name="sweepAngle">Sweep angle in degrees</param>
        /// <param name="textDirection">Text direction</param>
        public SunburstGeometry(Rectangle bounds, int depth, int level, float startAngle, float sweepAngle, TextArcDirection textDirection)
        {
            this.bounds = bounds;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
            this.depth = depth;
            this.level = level;
            this.textDirection = textDirection;
            center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
            // Ring width is the largest radius that fits the bounds, split evenly among the
            // levels: bounds of 400x300 with depth 3 give 150 / 3 = 50. With a depth of zero this
            // float division yields infinity rather than throwing.
            deltaRadius = Math.Min(bounds.Width, bounds.Height) / 2.0f / depth;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source"></param>
        public SunburstGeometry(SunburstGeometry source, int level)
        {
            // Copies everything, angles included, and changes only the level; a node builds its
            // children's starting geometry this way, so their layout divides the parent's own
            // angular span.
            bounds = source.bounds;
            depth = source.depth;
            deltaRadius = source.deltaRadius;
            center = source.center;
            startAngle = source.startAngle;
            sweepAngle = source.sweepAngle;
            textDirection = source.textDirection;
            this.level = level;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source"></param>
        public SunburstGeometry(SunburstGeometry source, int level, float startAngle, float sweepAngle)
        {
            // Same as the copy above, except that the angles are replaced by the child's share
            // chosen by the layout builder.
            bounds = source.bounds;
            depth = source.depth;
            deltaRadius = source.deltaRadius;
            center = source.center;
            textDirection = source.textDirection;
            this.level = level;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public int Level
        {
            get { return level; }
        }

        public int Depth
        {
            get { return depth; }
        }

        public float DeltaRadius
        {
            get { return deltaRadius; }
        }

        public float MinRadius
        {
            // Level n covers the band from n to n+1 ring widths: with a width of 50, level 2 spans
            // radii 100 to 150 and level 0 spans 0 to 50.
            get { return level * deltaRadius; }
        }

        public float MaxRadius
        {
            get { return MinRadius + deltaRadius; }
        }

        public PointF Center
        {
            get { return center; }
        }

        public float StartAngle
        {
            get { return startAngle; }
        }

        public float SweepAngle
        {
            get { return sweepAngle; }
        }

        public TextArcDirection TextDirection
        {
            get { return textDirection; }
        }
    }
}
