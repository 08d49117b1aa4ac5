using System;
using System.Drawing;
using FastReport.BG.Data;
using FastReport.BG.Styling;

namespace FastReport.BG.Common
{
  /// <summary>
  /// A chart node standing for one record, with its child nodes and its own style.
  /// </summary>
  public abstract class HierarchicalNode : NodeBase
  {
    protected HierarchicalNode parent;
    protected HierarchicalRecord record;
    /// <summary>
    /// Null for leaves.
    /// </summary>
    protected HierarchicalNodes children;
    protected Style style = new Style();

    public HierarchicalNode(HierarchicalNode parent, HierarchicalRecord record)
    {
      this.parent = parent;
      this.record = record;
    }

    public HierarchicalRecord Record => record;

    public Style Style => style;

    public virtual bool Visible { get; set; } = true;

    public abstract HierarchicalNode GetNodeAt(Point pt);

    /// <summary>
    /// A null record is kept as an empty one, so a chart without data draws nothing.
    /// </summary>
    public void SetRecord(HierarchicalRecord record)
    {
      this.record = record ?? new HierarchicalRecord();
    }

    /// <summary>
    /// Levels of the subtree, counting this node: a leaf gives 1.
    /// </summary>
    public int GetDepth()
    {
      int depth = 0;
      if (children != null)
        foreach (HierarchicalNode child in children)
          depth = Math.Max(depth, child.GetDepth());
      return depth + 1;
    }

    public void UpdateVisible(int level, int maxDepth)
    {
      Visible = maxDepth == 0 || level <= maxDepth;
      if (children != null)
        foreach (HierarchicalNode child in children)
          child.UpdateVisible(level + 1, maxDepth);
    }
  }
}
