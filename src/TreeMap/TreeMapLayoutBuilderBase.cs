/*
 * Base for tree map layout builders: holds the mutable area being filled, the parent node, and the
 * pixels-per-value factor that converts record values to pixel areas.
 */
using System.Drawing;

namespace FastReport.BG.TreeMap
{
  public abstract class TreeMapLayoutBuilderBase
  {
    protected Rectangle bounds;
    protected readonly TreeMapNode root;
    protected readonly int square;
    protected readonly double ratio;

    public TreeMapLayoutBuilderBase(Rectangle bounds, TreeMapNode root)
    {
      this.bounds = bounds;
      this.root = root;
      this.square = bounds.Width * bounds.Height;
      // Pixels per unit of value. For example, 200x100 = 20000 px with a total value of 400 gives
      // 50. A zero total uses the whole area as the factor.
      this.ratio = root.Record.Value == 0 ? square : square / root.Record.Value;
    }

    public abstract void BuildLayout();
  }
}
