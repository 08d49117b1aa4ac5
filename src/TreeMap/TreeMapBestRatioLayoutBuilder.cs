/*
 * Lays out a node's children as rows of rectangles, aiming for shapes close to square. Children
 * are sorted, then added one at a time to a pending row while the row's aspect ratios improve;
 * when they would not, the row is placed as a strip along the free area's longer side and a new
 * row begins. Each strip shrinks the free area through bounds and the filled counters. The
 * allocations counter tells Layout when the final row is being placed, so that row takes all
 * remaining space.
 */
using System;
using System.Drawing;

namespace FastReport.BG.TreeMap
{
  public class TreeMapBestRatioLayoutBuilder : TreeMapLayoutBuilderBase
  {

    public enum Direction
    {
      Vertical,
      Horizontal
    };

    private readonly int count;
    private int allocations;
    private int filledWidth;
    private int filledHeight;
    /// <summary>
    /// Aspect ratios here are min(a/b, b/a), so they lie in (0, 1] and higher means squarer. These
    /// start values mean no row has been measured yet.
    /// </summary>
    private double minRatio = double.MaxValue;
    private double maxRatio = double.MinValue;

    public TreeMapBestRatioLayoutBuilder(Rectangle bounds, TreeMapNode root)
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
        // Rows run horizontally, across the full free width, when the free height is larger than
        // the free width or nothing is left. For example, 200x300 free gives Horizontal with a
        // strip length of 200.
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

    private void Reset()
    {
      minRatio = double.MaxValue;
      maxRatio = double.MinValue;
    }

    private bool AddIfAspectRatioAllows(TreeMapNodes nodes, TreeMapNode next)
    {
      // The row's total value is turned into pixel area by ratio, and the strip thickness is area
      // / length. For example, values summing to 50 with ratio 20 give 1000 px, and along 200 px
      // the edge is 5.
      double ratioSum = (next.Record.Value + nodes.Sum()) * ratio;

      double size = FreeSize;

      double edge = ratioSum / size;

      if (nodes.Count == 0)
      {
        // A row's first item is always accepted; its ratio is the strip's edge against its length.
        maxRatio = Math.Min(edge / size, size / edge);
        minRatio = maxRatio;
        nodes.Add(next);
        return true;
      }

      // An item's other side is its area / edge, so its aspect ratio is (edge * edge) / area,
      // taken as min(a/b, b/a).

      double edgeSquare = edge * edge;
      double nextArea = next.Record.Value * ratio;

      double newWorst = Math.Min(edgeSquare / nextArea, nextArea / edgeSquare);

      double maxArea = nodes.Max() * ratio;

      double maxWorst = Math.Min(edgeSquare / maxArea, maxArea / edgeSquare);

      // The new item is accepted only when the combined change in the smallest item's ratio and
      // the largest item's ratio is positive, that is, when the row overall gets squarer.
      if (newWorst - minRatio + (maxWorst - maxRatio) > 0)
      {
        maxRatio = maxWorst;
        minRatio = newWorst;
        nodes.Add(next);
        return true;
      }

      return false;
    }

    private void Layout(TreeMapNodes nodes)
    {
      int count = nodes.Count;

      Direction direction = UseDirection;

      int size = FreeSize;
      int otherSize = FreeOtherSize;

      double area = nodes.Sum() * ratio;

      // Thickness is the row's area divided by its length, rounded. The final row (allocations +
      // count equals all children) takes the entire remaining other side, which absorbs rounding
      // losses.
      otherSize = Math.Min(otherSize, allocations + count == this.count ? otherSize : (int)Math.Round(area / size));

      if (direction == Direction.Horizontal)
      {
        if (count == 1)
        {
          allocations++;
          nodes[0].Build(new Rectangle(bounds.X, bounds.Y, size, otherSize));
        }
        else
        {
          int x = bounds.X;
          int sum = 0;

          for (int i = 0; i < count; i++)
          {
            // Each item gets a width proportional to its area; the last one takes size - sum so
            // the row exactly fills its length.
            int width = i == count - 1 ? size - sum : (int)Math.Round(nodes[i].Record.Value * ratio / otherSize);

            allocations++;
            nodes[i].Build(new Rectangle(x, bounds.Y, width, otherSize));

            x += width;
            sum += width;
          }
        }

        // The strip is consumed by moving the top edge down and reducing the free height.
        filledHeight += otherSize;
        bounds.Y += otherSize;
      }
      else
      {
        if (nodes.Count == 1)
        {
          allocations++;
          nodes[0].Build(new Rectangle(bounds.X, bounds.Y, otherSize, size));
        }
        else
        {
          int y = bounds.Y;
          int sum = 0;

          for (int i = 0; i < count; i++)
          {
            int height = i == count - 1 ? size - sum : (int)Math.Round(nodes[i].Record.Value * ratio / otherSize);

            allocations++;
            nodes[i].Build(new Rectangle(bounds.X, y, otherSize, height));

            y += height;
            sum += height;
          }
        }

        bounds.X += otherSize;
        filledWidth += otherSize;
      }
    }

    public override void BuildLayout()
    {
      root.Children.Sort();

      TreeMapNodes stack = new TreeMapNodes();

      foreach (TreeMapNode node in root.Children)
      {
        if (!AddIfAspectRatioAllows(stack, node))
        {
          Layout(stack);
          stack.Clear();
          Reset();
          // The rejected node starts the new row; with an empty stack it is always accepted.
          AddIfAspectRatioAllows(stack, node);
        }
      }

      // Whatever row remains after the loop is placed as the final strip.
      if (stack.Count > 0)
        Layout(stack);
    }
  }
}
