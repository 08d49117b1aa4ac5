using System;
using System.Drawing;

namespace FastReport.BG.Common
{
  /// <summary>
  /// Event data for choosing a node's fill colour; a handler may set Color.
  /// </summary>
  public class GetNodeColorEventArgs : EventArgs
  {
    public GetNodeColorEventArgs(HierarchicalNode node, Color color)
    {
      Node = node;
      Color = color;
    }

    public HierarchicalNode Node { get; }

    public Color Color { get; set; }
  }
}
