/*
 * Centre node of the chart. It draws with the root style, ends the palette lookup chain, and owns
 * the top-level nodes, which RebuildNodeHierarchy replaces from its record.
 */
using FastReport.BG.Common;
using FastReport.BG.Data;
using FastReport.BG.Styling;
using System.Drawing;

namespace FastReport.BG.Sunburst
{
    // This class used for root node drawing and storing
    internal class SunburstRootNode : SunburstNode
    {
        public SunburstRootNode(Sunburst sunburst, HierarchicalRecord record)
            : base(null, record, sunburst)
        {
            this.children = new SunburstNodes();
        }
        
        protected override void UpdateStyle()
        {
            style.Assign(sunburst.Styles.Root);
        }

        // Rebuild hierarchy
        internal void RebuildNodeHierarchy()
        {
            // Old nodes are detached first, so discarded ones stop restyling on chart events. A
            // null record or a null child list leaves the root with no children.
            foreach (SunburstNode node in children)
                node.Detach();
            children.Clear();
            if ((Record == null) || (Record.Children == null)) return;

            foreach(HierarchicalRecord child in Record.Children)
            {
                SunburstNode node = new SunburstNode(this, child, sunburst);
                children.Add(node);
            }
        }

        public override Color GetPaletteColor(int index)
        {
            return sunburst.Palette[index];
        }

        protected override Style DrawStyle
        {
            get
            {
                // Returns the stored style itself, unmerged: the root never shows a hover or
                // selection look, and any changes a handler makes to it persist.
                return style;
            }
        }
    }    
}
