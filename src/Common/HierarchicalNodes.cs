using System.Collections.Generic;
using System.Linq;

namespace FastReport.BG.Common
{
  /// <summary>
  /// The child nodes of a node.
  /// </summary>
  public class HierarchicalNodes : List<HierarchicalNode>
  {
    /// <summary>
    /// Largest value first; equal values keep their order.
    /// </summary>
    public new void Sort()
    {
      List<HierarchicalNode> sorted = this.OrderByDescending(node => node.Record.Value).ToList();
      Clear();
      AddRange(sorted);
    }

    public double Sum()
    {
      return Enumerable.Sum(this, node => node.Record.Value);
    }

    public double Max()
    {
      return Enumerable.Max(this, node => node.Record.Value);
    }
  }
}
