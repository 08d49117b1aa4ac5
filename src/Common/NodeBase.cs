using System.Drawing;

namespace FastReport.BG.Common
{
  /// <summary>
  /// What the chart base selects, hovers and hit-tests.
  /// </summary>
  public abstract class NodeBase
  {
    public bool Selected { get; set; }

    public bool Hover { get; set; }

    public abstract Rectangle Bounds { get; }

    public abstract void Draw(Graphics g);
  }
}
