/*
 * Holds tree-map nodes and hit-tests them: the first node whose bounds contain the point resolves
 * it further, otherwise null.
 */
using System;
using System.Drawing;
using FastReport.BG.Common;

namespace FastReport.BG.TreeMap
{
  public class TreeMapNodes : HierarchicalNodes
  {
    public HierarchicalNode GetNodeAt(Point pt)
    {
      foreach (var node in this)
        if (node.Bounds.Contains(pt))
          return node.GetNodeAt(pt);

      return null;
    }

    public new TreeMapNode this[Int32 Index] => (TreeMapNode)base[Index];
  }
}
