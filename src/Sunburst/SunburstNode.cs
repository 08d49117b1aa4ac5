/*
 * Ties each hierarchy record to one drawable sunburst segment. Constructing a node recursively
 * creates nodes for all child records, and each one listens for the chart's style and palette
 * changes. Build turns a geometry into a disc or ring-sector path and lays out the children one
 * ring further out. Draw and GetNodeAt walk the same tree. A node without a path skips its own
 * drawing and ends any hit search through it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.BG.Common;
using FastReport.BG.Data;
using FastReport.BG.Styling;
using System.Linq;

namespace FastReport.BG.Sunburst
{
    public class SunburstNode : HierarchicalNode
    {
        private SunburstGeometry geometry; // Contains position information
        private GraphicsPath path;

        protected Sunburst sunburst;

        public SunburstNode(SunburstNode parent, HierarchicalRecord record, Sunburst sunburst) : base(parent, record)
        {
            this.sunburst = sunburst;
            // Every node subscribes to the chart's style and palette events; Detach unsubscribes
            // the nodes that a rebuild discards.
            this.sunburst.Styles.Changed += new EventHandler(Styles_Changed);
            this.sunburst.Palette.Changed += new EventHandler(Palette_Changed);
            UpdateStyle();

            if(record.Children != null && record.Children.Count() > 0)
            {
                this.children = new SunburstNodes();
                foreach(HierarchicalRecord childRecord in record.Children)
                {
                    this.children.Add(new SunburstNode(this, childRecord, this.sunburst));    
                }
            }
        }

        void Palette_Changed(object sender, EventArgs e)
        {
            UpdateStyle();
        }

        void Styles_Changed(object sender, EventArgs e)
        {
            UpdateStyle();
        }

        /// <summary>
        /// Unsubscribes this node and its descendants from the chart's events once a rebuild
        /// discards them.
        /// </summary>
        internal void Detach()
        {
            // Removes the same handler methods the constructor attached, so the -= finds and drops
            // them.
            sunburst.Styles.Changed -= Styles_Changed;
            sunburst.Palette.Changed -= Palette_Changed;
            if (children != null)
                foreach (SunburstNode child in children)
                    child.Detach();
        }


        public override void Draw(Graphics g)
        {
            // An invisible node hides its whole subtree, because its children are not visited
            // either.
            if (!Visible) return;

            if (path != null)
            {
                // Handlers get a freshly merged style on every draw, so it reflects the current
                // hover and selection state.
                SunburstRecordDrawEventArgs args = new SunburstRecordDrawEventArgs(g, geometry, path, DrawStyle, Record);
                sunburst.DoDrawRecord(args);
            }

            // Recursive drawing children
            if (children != null)
            {
                foreach (SunburstNode child in children)
                {
                    child.Draw(g);
                }
            }
        }

        protected virtual void UpdateStyle()
        {
            style.Assign(sunburst.Styles.Record);
            // The parent resolves the palette colour, and the chart may replace it through
            // DoGetNodeColor before it becomes the fill.
            GetNodeColorEventArgs args = new GetNodeColorEventArgs(this, Parent.GetPaletteColor(Record.Index));
            sunburst.DoGetNodeColor(args);
            style.FillColor = args.Color;
        }

        public virtual Color GetPaletteColor(int index)
        {
            // The index argument is ignored: each node passes its own record index upward, so the
            // root is finally asked with the index of the top-level ancestor. A top-level node
            // with index 2, and every descendant below it, gets Palette[2].
            return Parent.GetPaletteColor(Record.Index);
        }

        // Get sunburst node at the specific point (recursive search)
        public override HierarchicalNode GetNodeAt(Point pt)
        {
            // A node that has not been built has no path, and its subtree is not searched either.
            if (path == null) return null;
            // A point inside this segment matches it before any child is tried.
            if (path.IsVisible(pt)) return this;
            if (children != null)
            {
                return Children.GetNodeAt(pt);
            }
            return null;
        }

        public SunburstNode Parent
        {
            get { return (SunburstNode)parent; }
        }

        public SunburstNodes Children
        {
            get { return (SunburstNodes)this.children; }
        }

        public SunburstGeometry Geometry
        {
            get { return geometry; }
        }

        public GraphicsPath Path
        {
            get { return path; }
        }

        public override Rectangle Bounds
        {
            get
            {
                if (path != null)
                {
                    // This is the rounded bounding box of the built path; before Build the result
                    // is Rectangle.Empty.
                    return Rectangle.Round(path.GetBounds());
                }
                return Rectangle.Empty;
            }
        }

        protected virtual Style DrawStyle
        {
            get
            {
                // A new copy is returned, so merging in the hover or selection style never alters
                // the node's stored style. Selection wins when both flags are set.
                Style result = new Style();
                result.Assign(style);
                if (Selected)
                {
                    result.MergeWith(sunburst.Styles.RecordSelected);
                }
                else if (Hover)
                {
                    result.MergeWith(sunburst.Styles.RecordHover);
                }
                return result;
            }
        }

        public virtual void Build(SunburstGeometry geometry)
        {
            this.geometry = geometry;

            // Level 0 is the centre disc, with a radius of one ring width. Deeper levels are
            // sectors between MinRadius and MaxRadius, such as 100 to 150 at level 2 with a width
            // of 50.
            if (geometry.Level == 0)
            {
                float radius = geometry.DeltaRadius;
                path = new GraphicsPath();
                path.AddEllipse(new RectangleF(geometry.Center.X - radius, geometry.Center.Y - radius, 2.0f * radius, 2.0f * radius));
            }
            else
            {
                path = Drawer.CreateDoughnutSectorPath(geometry.StartAngle, geometry.SweepAngle, geometry.Center, geometry.MinRadius,
                                                geometry.MaxRadius);
            }

            if (children == null) return;
            
            // Children receive this node's angles at the next level, and the layout builder splits
            // those angles among them. A level-1 node spanning 0 to 90 degrees therefore hands
            // that quarter to its children on level 2.
            sunburst.NewLayoutBuilder(new SunburstGeometry(geometry, geometry.Level+1), this).BuildLayout();
        }
    }
}
