/*
 * Checks the styling layer on its own: how MergeWith lays a hover or selected overlay onto a
 * node's style, which brush CreateBrush builds for each fill style, and that a full doughnut
 * sector leaves out its inner hole.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.BG.Styling;
using Xunit;
using SunburstStyles = FastReport.BG.Sunburst.SunburstStyles;
using TreeMapStyles = FastReport.BG.TreeMap.TreeMapStyles;

public class StylingTests
{
  /// <summary>
  /// Copies the record style and gives the copy its own fill colour; this is the base that the
  /// overlays are merged onto.
  /// </summary>
  private static Style NodeStyle(Style record, Color fill)
  {
    Style style = new Style();
    style.Assign(record);
    style.FillColor = fill;
    return style;
  }

  [Fact]
  public void MergeTakesOnlyWhatTheOverlaySetsOrItsClassOverrides()
  {
    TreeMapStyles treeMap = new TreeMapStyles();
    Font font = new Font(FontFamily.GenericSerif, 14);
    treeMap.Record.Font = font;
    Style hover = NodeStyle(treeMap.Record, Color.Red);
    hover.BorderColor = Color.Pink;
    // The hover style's HotTrack border replaces Pink, while the fill colour, the fill style and
    // the font come through from the node style.
    hover.MergeWith(treeMap.RecordHover);
    Assert.Equal(Color.Red, hover.FillColor);
    Assert.Equal(SystemColors.HotTrack, hover.BorderColor);
    Assert.Equal(FillStyle.Solid, hover.FillStyle);
    Assert.Same(font, hover.Font);

    // A value set on the overlay after it was built is taken too.
    treeMap.RecordHover.BorderColor = Color.Lime;
    hover.MergeWith(treeMap.RecordHover);
    Assert.Equal(Color.Lime, hover.BorderColor);

    SunburstStyles sunburst = new SunburstStyles();
    Style sunburstHover = NodeStyle(sunburst.Record, Color.Red);
    sunburstHover.MergeWith(sunburst.RecordHover);
    // The sunburst overlays differ from the tree map's: hover hatches with half-transparent black,
    // and selection uses a cross hatch on a transparent background.
    Assert.Equal(FillStyle.Hatch, sunburstHover.FillStyle);
    Assert.Equal(Color.FromArgb(128, Color.Black), sunburstHover.Color2);
    Assert.Equal(Color.Red, sunburstHover.FillColor);

    Style selected = NodeStyle(sunburst.Record, Color.Red);
    selected.MergeWith(sunburst.RecordSelected);
    Assert.Equal(HatchStyle.Cross, selected.HatchStyle);
    Assert.Equal(Color.Transparent, selected.Color2);
  }

  [Fact]
  public void BrushFollowsTheFillStyle()
  {
    Style style = NodeStyle(new TreeMapStyles().Record, Color.Red);
    Rectangle rect = new Rectangle(0, 0, 10, 10);
    using (SolidBrush brush = (SolidBrush)style.CreateBrush(rect))
      Assert.Equal(Color.Red.ToArgb(), brush.Color.ToArgb());

    // After the merge the fill is a hatch, with the node colour in front and transparency behind.
    style.MergeWith(new TreeMapStyles().RecordSelected);
    using (HatchBrush brush = (HatchBrush)style.CreateBrush(rect))
    {
      Assert.Equal(Color.Red.ToArgb(), brush.ForegroundColor.ToArgb());
      Assert.Equal(Color.Transparent.ToArgb(), brush.BackgroundColor.ToArgb());
    }

    style.FillStyle = FillStyle.Gradient;
    style.Color2 = Color.Blue;
    using (GraphicsPath path = new GraphicsPath())
    {
      path.AddRectangle(rect);
      using (LinearGradientBrush brush = (LinearGradientBrush)style.CreateBrush(path))
        Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, new[] { brush.LinearColors[0].ToArgb(), brush.LinearColors[1].ToArgb() });
    }
  }

  [Fact]
  public void WholeRingSectorLeavesTheHoleOut()
  {
    // Full turn from -90° around (50,50) with radii 20 and 40: both (50,20) and (80,50) lie at
    // radius 30, inside the band, and the centre lies in the hole.
    using (GraphicsPath ring = Drawer.CreateDoughnutSectorPath(-90, 360, new PointF(50, 50), 20, 40))
    {
      Assert.True(ring.IsVisible(50, 20));
      Assert.True(ring.IsVisible(80, 50));
      Assert.False(ring.IsVisible(50, 50));
    }
  }
}
