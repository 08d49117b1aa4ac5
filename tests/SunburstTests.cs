/*
 * Covers the sunburst's geometry and interaction. Sectors sweep in proportion to record values
 * from StartAngle, a builder supplied by GetLayoutBuilder replaces the layout for one node, double
 * clicks drill into a sector or back out through the centre, clicks select sectors but never the
 * root disc, and MaxDepth trades rings for width.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.BG.Common;
using FastReport.BG.Styling;
using FastReport.BG.Sunburst;
using Xunit;

public class SunburstTests
{
  [Theory]
  [InlineData(TextArcDirection.Radial)]
  [InlineData(TextArcDirection.Tangential)]
  public void SectorsSweepInProportionToValuesFromTheStartAngle(TextArcDirection direction)
  {
    Sunburst sunburst = TestData.Chart<Sunburst>();
    sunburst.TextDirection = direction;
    sunburst.StartAngle = 0;
    HierarchicalNodes top = TestData.Top(sunburst);

    // A, B and C hold 8, 4 and 3 of 15, so they sweep 192°, 96° and 72°. Each sector starts where
    // the previous one ended, and together they close the circle.
    float angle = 0;
    foreach (SunburstNode node in top)
    {
      Assert.Equal(angle, node.Geometry.StartAngle, 3);
      Assert.Equal(node.Record.Value / 15 * 360, node.Geometry.SweepAngle, 3);
      angle += node.Geometry.SweepAngle;
    }
    Assert.Equal(360, angle, 3);

    SunburstNode a = (SunburstNode)TestData.Find(top, "A");
    // Children split their parent's sweep by their share of its value: A1 holds 6 of A's 8, and A2
    // holds the other 2.
    Assert.Equal(new[] { 6 / 8f * a.Geometry.SweepAngle, 2 / 8f * a.Geometry.SweepAngle }, a.Children.Cast<SunburstNode>().Select(n => n.Geometry.SweepAngle));
    Assert.Equal(sunburst.Palette[2], a.Style.FillColor);
    // The 600×400 size inset by 5 on every side.
    Assert.Equal(new RectangleF(5, 5, 590, 390), sunburst.DisplayRectangle);

    using (Bitmap bitmap = new Bitmap(600, 400))
    {
      using (Graphics g = Graphics.FromImage(bitmap))
        sunburst.Draw(g);
      Point center = TestData.Center(TestData.Find(top, "B"));
      Assert.Equal(sunburst.Palette[1].ToArgb(), bitmap.GetPixel(center.X, center.Y + 12).ToArgb());
    }
  }

  private class EqualSweeps : SunburstLayoutBuilderBase
  {
    public EqualSweeps(SunburstGeometry geometry, SunburstNode root) : base(geometry, root)
    {
    }

    public override void BuildLayout()
    {
      // Gives every child an equal share of the parent's sweep, whatever its value.
      float sweep = geometry.SweepAngle / root.Children.Count;
      for (int i = 0; i < root.Children.Count; i++)
        root.Children[i].Build(new SunburstGeometry(geometry, geometry.Level, geometry.StartAngle + i * sweep, sweep));
    }
  }

  [Fact]
  public void LayoutBuilderFromTheEventLaysOutThatNodesChildren()
  {
    Sunburst sunburst = new Sunburst { Size = new Size(600, 400) };
    sunburst.GetLayoutBuilder += (sender, e) =>
    {
      // Only the drill-down node gets this builder, so the three top sectors each take 360 / 3 =
      // 120°.
      if (e.Node == sunburst.DrillDownNode)
        e.LayoutBuilder = new EqualSweeps(e.Geometry, e.Node);
    };
    sunburst.DataSource = TestData.Source();

    Assert.All(TestData.Top(sunburst), n => Assert.Equal(120, ((SunburstNode)n).Geometry.SweepAngle, 3));
  }

  [Fact]
  public void DoubleClickOnASectorMakesItTheCentreAndOnTheCentreGoesUp()
  {
    Sunburst sunburst = TestData.Chart<Sunburst>();
    SunburstNode a = (SunburstNode)TestData.Find(TestData.Top(sunburst), "A");
    TestData.Mouse(sunburst, "OnMouseDoubleClick", TestData.Center(a), 2);
    Assert.Same(a, sunburst.DrillDownNode);
    Assert.Equal(0, a.Geometry.Level);
    Assert.Equal(360, a.Children.Cast<SunburstNode>().Sum(n => n.Geometry.SweepAngle), 3);

    // (300,200) is the centre of the display rectangle (5,5,590,390), so the double click lands on
    // the centre disc and goes back up to All.
    TestData.Mouse(sunburst, "OnMouseDoubleClick", new Point(300, 200), 2);
    Assert.Equal("All", sunburst.DrillDownNode.Record.Text);
  }

  [Fact]
  public void ClickSelectsASectorButNotTheRootCentre()
  {
    Sunburst sunburst = TestData.Chart<Sunburst>();
    HierarchicalNode b = TestData.Find(TestData.Top(sunburst), "B");
    TestData.Mouse(sunburst, "OnMouseClick", TestData.Center(b));
    Assert.True(b.Selected);
    TestData.Mouse(sunburst, "OnMouseClick", new Point(300, 200));
    Assert.False(b.Selected);
    Assert.False(sunburst.DrillDownNode.Selected);

    TestData.Mouse(sunburst, "OnMouseMove", TestData.Center(b));
    Assert.True(b.Hover);
  }

  [Fact]
  public void MaxDepthFromTheMenuGivesFewerWiderRings()
  {
    Sunburst sunburst = TestData.Chart<Sunburst>();
    SunburstNode a = (SunburstNode)TestData.Find(TestData.Top(sunburst), "A");
    // The radius of 195 is half the 390-pixel display height. Unlimited depth splits it into four
    // rings, the centre plus three levels down to A1a, so each ring is 48.75 wide.
    Assert.Equal(195 / 4f, a.Geometry.DeltaRadius, 3);

    ToolStripMenuItem maxDepth = (ToolStripMenuItem)sunburst.ContextMenuNeeded().Items[0];
    // Drop-down item 2 is "1 level(s)", after a separator. It leaves the centre and a single ring,
    // each 97.5 wide, and hides A's children.
    maxDepth.DropDownItems[2].PerformClick();
    Assert.Equal(1, sunburst.MaxDepth);
    Assert.Equal(195 / 2f, a.Geometry.DeltaRadius, 3);
    Assert.All(a.Children, n => Assert.False(n.Visible));
  }
}
