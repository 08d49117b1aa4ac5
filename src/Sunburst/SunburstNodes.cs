/*
 * Node collection that resolves hit tests by asking each node in order and returning the first
 * match, or null when nothing matches or the collection is empty.
 */
using System.Drawing;
using FastReport.BG.Common;

namespace FastReport.BG.Sunburst
{
    public class SunburstNodes : HierarchicalNodes
    {
        /// <summary>
        /// Declared with new, so this method applies only where the collection is typed as
        /// SunburstNodes, as it is in SunburstNode.GetNodeAt.
        /// </summary>
        public new HierarchicalNode GetNodeAt(Point pt)
        {
            HierarchicalNode result = null;
            foreach (SunburstNode node in this)
            {
                result = node.GetNodeAt(pt);
                if (result != null) return result;
            }
            return result;
        }

        public new SunburstNode this[int Index]
        {
            get { return (SunburstNode)base[Index]; }
        }
    }
}
