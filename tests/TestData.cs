using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FastReport.BG.Common;
using FastReport.BG.Data;
using FastReport.BG.Sunburst;
using FastReport.BG.TreeMap;
using Xunit;

// Windows Forms under Mono takes one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Three levels of records, added smallest first so sorting moves them; and the mouse as the
/// control receives it.
/// </summary>
static class TestData
{
  public static HierarchicalDataSource Source()
  {
    HierarchicalRecord root = new HierarchicalRecord("All", 0);
    root.Add(new HierarchicalRecord("C", 3));
    HierarchicalRecord b = root.Add(new HierarchicalRecord("B", 0));
    b.Add(new HierarchicalRecord("B2", 1));
    b.Add(new HierarchicalRecord("B1", 0)).Add(new HierarchicalRecord("B1a", 3));
    HierarchicalRecord a = root.Add(new HierarchicalRecord("A", 0));
    a.Add(new HierarchicalRecord("A2", 2));
    HierarchicalRecord a1 = a.Add(new HierarchicalRecord("A1", 0));
    a1.Add(new HierarchicalRecord("A1b", 2));
    a1.Add(new HierarchicalRecord("A1a", 4));
    return new HierarchicalDataSource { Root = root };
  }

  public static T Chart<T>() where T : HierarchicalChartBase, new()
  {
    return new T { Size = new Size(600, 400), DataSource = Source() };
  }

  /// <summary>
  /// The children of the drill-down node, laid out.
  /// </summary>
  public static HierarchicalNodes Top(HierarchicalChartBase chart)
  {
    return chart is TreeMap ? (HierarchicalNodes)((TreeMapNode)chart.DrillDownNode).Children : ((SunburstNode)chart.DrillDownNode).Children;
  }

  public static HierarchicalNode Find(HierarchicalNodes nodes, string text)
  {
    foreach (HierarchicalNode node in nodes)
      if (node.Record.Text == text)
        return node;
    return null;
  }

  /// <summary>
  /// The centre of a node: of its rectangle in a tree map, of its ring sector in a sunburst.
  /// </summary>
  public static Point Center(HierarchicalNode node)
  {
    if (node is SunburstNode sector)
    {
      SunburstGeometry g = sector.Geometry;
      double angle = (g.StartAngle + g.SweepAngle / 2) * System.Math.PI / 180;
      double radius = (g.MinRadius + g.MaxRadius) / 2;
      return Point.Round(new PointF(g.Center.X + (float)(radius * System.Math.Cos(angle)), g.Center.Y + (float)(radius * System.Math.Sin(angle))));
    }
    return new Point(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
  }

  public static void Mouse(Control control, string handler, Point pt, int clicks = 1)
  {
    typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
      .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, pt.X, pt.Y, 0) });
  }
}
