namespace FastReport.BG.Common
{
  /// <summary>
  /// The result of a hit test: the node under the point, or null.
  /// </summary>
  public class HitTestInfo
  {
    public HitTestInfo(NodeBase node)
    {
      Node = node;
    }

    public NodeBase Node { get; }
  }
}
