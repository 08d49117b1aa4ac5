/*
 * Gives each child its own full-length strip, one child at a time in sorted order. Each strip runs
 * along the longer free side, with thickness set by the child's share of area. The strip is
 * removed from the free space before the next child, so the direction can flip as the remainder
 * changes shape. The allocations counter lets the last child take everything left.
 */
using System;
using System.Drawing;

namespace FastReport.BG.TreeMap
{
  public class TreeMapMinAspectLayoutBuilder : TreeMapLayoutBuilderBase
  {
    public enum Direction
    {
      Vertical,
      Horizontal
    };

    private int filledWidth;
    private int filledHeight;
    private int count;
    private int allocations;

    public TreeMapMinAspectLayoutBuilder(Rectangle bounds, TreeMapNode root)
      : base(bounds, root)
    {
      count = root.Children.Count;
    }

    protected int FreeWidth
    {
      get { return bounds.Width - filledWidth; }
    }

    protected int FreeHeight
    {
      get { return bounds.Height - filledHeight; }
    }

    protected Direction UseDirection
    {
      get
      {
        int h = FreeHeight;
        // Strips go horizontal, across the full width, when the free height exceeds the free width
        // or is used up; otherwise they go vertical.
        if (h <= 0 || h > FreeWidth)
          return Direction.Horizontal;
        return Direction.Vertical;
      }
    }

    protected int FreeSize
    {
      get
      {
        switch (UseDirection)
        {
          case Direction.Horizontal:
            return FreeWidth;

          default:
            return FreeHeight;
        }
      }
    }

    protected int FreeOtherSize
    {
      get
      {
        switch (UseDirection)
        {
          case Direction.Horizontal:
            return FreeHeight;

          default:
            return FreeWidth;
        }
      }
    }

    private void Layout(TreeMapNode node)
    {
      Direction direction = UseDirection;

      int size = FreeSize;
      int otherSize = FreeOtherSize;

      double area = node.Record.Value * ratio;

      // Thickness is the child's pixel area over the strip length, rounded. For example, area 3000
      // along 300 px gives 10. The last child instead takes the whole remaining other side.
      otherSize = Math.Min(otherSize, allocations + 1 == count ? otherSize : (int)Math.Round(area / size));

      if (direction == Direction.Horizontal)
      {
        allocations++;
        node.Build(new Rectangle(bounds.X, bounds.Y, size, otherSize));
        // The strip's thickness is removed from the free height, and the origin moves past it.
        filledHeight += otherSize;
        bounds.Y += otherSize;
      }
      else
      {
        allocations++;
        node.Build(new Rectangle(bounds.X, bounds.Y, otherSize, size));
        // For a vertical strip, the left edge moves right and the filled width grows by the
        // strip's thickness.
        bounds.X += otherSize;
        filledWidth += otherSize;
      }
    }

    public override void BuildLayout()
    {
      root.Children.Sort();

      foreach (TreeMapNode node in root.Children)
      {
        Layout(node);
      }
    }
  }
}
