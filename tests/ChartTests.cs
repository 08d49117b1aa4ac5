/*
 * Runs each shared chart behaviour as a theory over both a tree map and a sunburst: hit testing,
 * replacing record drawing through DrawRecord, batching rebuilds between BeginInit and EndInit,
 * following a new, refreshed or null data source, and recolouring through the palette, the styles
 * and GetNodeColor. Each row gets a fresh chart from a factory, so no state carries over between
 * runs.
 */
using System;
using System.Drawing;
using FastReport.BG.Common;
using FastReport.BG.Data;
using FastReport.BG.Styling;
using FastReport.BG.Sunburst;
using FastReport.BG.TreeMap;
using Xunit;

/// <summary>
/// What both charts do alike, run through each of them.
/// </summary>
public class ChartTests
{
  /// <summary>
  /// Each factory builds a 600×400 chart over the three-level TestData records.
  /// </summary>
  public static TheoryData<Func<HierarchicalChartBase>> Charts => new TheoryData<Func<HierarchicalChartBase>>
  {
    () => TestData.Chart<TreeMap>(),
    () => TestData.Chart<Sunburst>()
  };

  [Theory]
  [MemberData(nameof(Charts))]
  public void HitTestNamesTheNodeUnderThePoint(Func<HierarchicalChartBase> create)
  {
    HierarchicalChartBase chart = create();
    HierarchicalNode c = TestData.Find(TestData.Top(chart), "C");
    // C has no children, so the point at its centre can only fall on C itself.
    Assert.Same(c, chart.HitTest(TestData.Center(c)).Node);
  }

  [Theory]
  [MemberData(nameof(Charts))]
  public void DrawRecordHandlerDrawsEveryRecordInsteadOfTheDefault(Func<HierarchicalChartBase> create)
  {
    HierarchicalChartBase chart = create();
    int count = 0;
    if (chart is TreeMap treeMap)
      treeMap.DrawRecord += (sender, e) => count++;
    else
      ((Sunburst)chart).DrawRecord += (sender, e) => count++;
    using (Bitmap bitmap = new Bitmap(600, 400))
    {
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        g.Clear(Color.White);
        chart.Draw(g);
      }
      // The tree map's root draws only its children; the sunburst's is the centre disc.
      Assert.Equal(chart is TreeMap ? 10 : 11, count);
      // The handler draws nothing and the default drawing is skipped, so the centre keeps the
      // white the bitmap was cleared to.
      Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(300, 200).ToArgb());
    }
  }

  [Theory]
  [MemberData(nameof(Charts))]
  public void InitBatchRebuildsOnce(Func<HierarchicalChartBase> create)
  {
    HierarchicalChartBase chart = create();
    int changes = 0;
    chart.Changed += (sender, e) => changes++;
    // During the batch, neither setting the source, adding D nor calling Refresh raises Changed;
    // EndInit rebuilds once, and the chart then shows D as a fourth top-level node.
    chart.BeginInit();
    chart.DataSource = TestData.Source();
    chart.DataSource.Root.Add(new HierarchicalRecord("D", 1));
    chart.DataSource.Refresh();
    Assert.Equal(0, changes);
    chart.EndInit();
    Assert.Equal(1, changes);
    Assert.Equal(4, TestData.Top(chart).Count);
  }

  [Theory]
  [MemberData(nameof(Charts))]
  public void NewChangedOrNullDataSourceIsShown(Func<HierarchicalChartBase> create)
  {
    HierarchicalChartBase chart = create();
    // The new root has no children when it is assigned, so X shows up only after Refresh.
    chart.DataSource = new HierarchicalDataSource { Root = new HierarchicalRecord("New", 0) };
    chart.DataSource.Root.Add(new HierarchicalRecord("X", 1));
    Assert.Empty(TestData.Top(chart));
    chart.DataSource.Refresh();
    Assert.Equal("X", TestData.Top(chart)[0].Record.Text);

    // With no data source there are no nodes, but Draw still completes and a hit anywhere returns
    // the drill-down node.
    chart.DataSource = null;
    Assert.Empty(TestData.Top(chart));
    using (Bitmap bitmap = new Bitmap(600, 400))
    using (Graphics g = Graphics.FromImage(bitmap))
      chart.Draw(g);
    Assert.Same(chart.DrillDownNode, chart.HitTest(new Point(300, 200)).Node);
  }

  [Theory]
  [MemberData(nameof(Charts))]
  public void PaletteStylesAndGetNodeColorRecolourTheNodes(Func<HierarchicalChartBase> create)
  {
    HierarchicalChartBase chart = create();
    HierarchicalNode a = TestData.Find(TestData.Top(chart), "A");
    // A was added third and so has record index 2, which picks Blue from the three colours even
    // though sorting moves A to the front.
    chart.Palette.Colors = new[] { Color.Red, Color.Green, Color.Blue };
    Assert.Equal(Color.Blue, a.Style.FillColor);

    // The handler and the style edit take effect on existing nodes without reassigning the
    // palette.
    chart.GetNodeColor += (sender, e) => e.Color = e.Node.Record.Text == "A" ? Color.Gold : e.Color;
    ArrayStyles styles = chart is TreeMap treeMap ? (ArrayStyles)treeMap.Styles : ((Sunburst)chart).Styles;
    styles[0].TextColor = Color.Yellow;
    Assert.Equal(Color.Gold, a.Style.FillColor);
    Assert.Equal(Color.Yellow, a.Style.TextColor);

    // Nodes dropped by a reload no longer follow the palette: only the 10 below the root do.
    chart.DataSource.Refresh();
    // The ten records under All are C, B, B1, B1a, B2, A, A1, A1a, A1b and A2.
    int colours = 0;
    chart.GetNodeColor += (sender, e) => colours++;
    chart.Palette.Colors = new[] { Color.Red };
    Assert.Equal(10, colours);
  }

  [Fact]
  public void StyleNamesComeFromTheResources()
  {
    // An index with no named style, such as 7, falls back to the number as text.
    Assert.Equal("Record hover", new TreeMapStyles().GetStyleName(1));
    Assert.Equal("Root", new SunburstStyles().GetStyleName(3));
    Assert.Equal("7", new SunburstStyles().GetStyleName(7));
    Assert.Equal("Strings,Nothing", FastReport.BG.Utils.Res.Get("Strings,Nothing"));
  }
}
