/*
 * Covers the tree map. Both layout modes tile each level in proportion to record values and differ
 * from each other, and palette colours darken at each level in steps that shrink on darker
 * colours. A builder from GetLayoutBuilder replaces the layout for one node, double clicks drill
 * down and back up, clicks toggle selection, hover follows the mouse, and the context menu sets
 * MaxDepth and opens the editor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.BG.Common;
using FastReport.BG.Forms;
using FastReport.BG.Styling;
using FastReport.BG.TreeMap;
using Xunit;

public class TreeMapTests
{
  /// <summary>
  /// Bounds are whole pixels, so areas only approximate the value shares, which is why they are
  /// compared to 2 or 1 decimals.
  /// </summary>
  private static double Area(HierarchicalNode node) => node.Bounds.Width * node.Bounds.Height;

  [Theory]
  [InlineData(TreeMapLayoutMode.MinAspect)]
  [InlineData(TreeMapLayoutMode.BestAspectRatio)]
  public void LayoutTilesEachLevelInProportionToValuesWithPaletteColoursDarkerByLevel(TreeMapLayoutMode mode)
  {
    TreeMap treeMap = TestData.Chart<TreeMap>();
    treeMap.Size = new Size(400, 400);
    // Laying out in the other mode first makes switching to this mode rebuild the rectangles,
    // which the NotEqual check then shows.
    TreeMapLayoutMode other = mode == TreeMapLayoutMode.MinAspect ? TreeMapLayoutMode.BestAspectRatio : TreeMapLayoutMode.MinAspect;
    treeMap.LayoutMode = other;
    Rectangle[] before = TestData.Top(treeMap).Select(n => n.Bounds).ToArray();
    treeMap.LayoutMode = mode;
    HierarchicalNodes top = TestData.Top(treeMap);
    Assert.NotEqual(before, top.Select(n => n.Bounds).ToArray());

    // On a 400×400 chart the top level fills the whole area, so C, with 3 of 15, gets about 0.2 of
    // it, 32000 pixels.
    Assert.Equal(400 * 400, top.Sum(n => Area(n)));
    foreach (HierarchicalNode node in top)
      Assert.Equal(node.Record.Value / 15, Area(node) / (400 * 400), 2);

    TreeMapNode a = (TreeMapNode)TestData.Find(top, "A");
    Rectangle client = a.ClientRectangle;
    // A's children share A's client rectangle, not its bounds: A1 gets about 6/8 of it and A2
    // about 2/8.
    foreach (HierarchicalNode node in a.Children)
      Assert.Equal(node.Record.Value / 8, Area(node) / (client.Width * client.Height), 1);

    // Colours follow the record's index, which sorting doesn't change.
    Assert.Equal(treeMap.Palette[2], a.Style.FillColor);
    Assert.Equal(treeMap.Palette[0], TestData.Find(top, "C").Style.FillColor);
    TreeMapNode a1 = (TreeMapNode)TestData.Find(a.Children, "A1");
    // Each level down is darker than its parent: A1 is darker than A, and A1's first child is
    // darker than A1.
    Assert.True(new HLSColor(a1.Style.FillColor).luminosity < new HLSColor(a.Style.FillColor).luminosity);
    Assert.True(new HLSColor(a1.Children[0].Style.FillColor).luminosity < new HLSColor(a1.Style.FillColor).luminosity);

    using (Bitmap bitmap = new Bitmap(400, 400))
    {
      using (Graphics g = Graphics.FromImage(bitmap))
        treeMap.Draw(g);
      Point center = TestData.Center(TestData.Find(top, "C"));
      // C has no children, so its centre pixel shows its own palette colour undarkened.
      Assert.Equal(treeMap.Palette[0].ToArgb(), bitmap.GetPixel(center.X, center.Y).ToArgb());
    }
  }

  [Fact]
  public void DarkeningStepShrinksAsColoursGetDarker()
  {
    TreeMap treeMap = TestData.Chart<TreeMap>();
    // A, with index 2, starts from grey 128 at a luminosity near 0.5, and B, with index 1, starts
    // from grey 33 at about 0.13.
    treeMap.Palette.Colors = new[] { Color.Red, Color.FromArgb(33, 33, 33), Color.FromArgb(128, 128, 128) };
    HierarchicalNodes top = TestData.Top(treeMap);
    TreeMapNode a1 = (TreeMapNode)TestData.Find(((TreeMapNode)TestData.Find(top, "A")).Children, "A1");
    TreeMapNode b1 = (TreeMapNode)TestData.Find(((TreeMapNode)TestData.Find(top, "B")).Children, "B1");

    // 0.5 loses 0.2, 0.3 loses 0.05, 0.13 loses 0.05 and 0.08 loses 0.01.
    Assert.Equal(0.30, new HLSColor(a1.Style.FillColor).luminosity, 0.004);
    Assert.Equal(0.25, new HLSColor(a1.Children[0].Style.FillColor).luminosity, 0.004);
    Assert.Equal(0.08, new HLSColor(b1.Style.FillColor).luminosity, 0.004);
    Assert.Equal(0.07, new HLSColor(b1.Children[0].Style.FillColor).luminosity, 0.004);
    // With three colours the palette wraps, so index 3 repeats the first colour.
    Assert.Equal(treeMap.Palette[3], treeMap.Palette[0]);
  }

  private class StackLayout : TreeMapLayoutBuilderBase
  {
    public StackLayout(Rectangle bounds, TreeMapNode root) : base(bounds, root)
    {
    }

    public override void BuildLayout()
    {
      // Places each child in a full-width strip 20 pixels high, moving bounds down after each one.
      foreach (TreeMapNode node in root.Children)
      {
        node.Build(new Rectangle(bounds.X, bounds.Y, bounds.Width, 20));
        bounds.Y += 20;
      }
    }
  }

  [Fact]
  public void LayoutBuilderFromTheEventLaysOutThatNodesChildren()
  {
    TreeMap treeMap = new TreeMap { Size = new Size(600, 400) };
    treeMap.GetLayoutBuilder += (sender, e) =>
    {
      // Only the drill-down node gets this builder, so A, B and C land at Y 0, 20 and 40, each
      // 600×20.
      if (e.Node == treeMap.DrillDownNode)
        e.LayoutBuilder = new StackLayout(e.Bounds, e.Node);
    };
    treeMap.DataSource = TestData.Source();

    Assert.Equal(new[] { 0, 20, 40 }, TestData.Top(treeMap).Select(n => n.Bounds.Y));
    Assert.All(TestData.Top(treeMap), n => Assert.Equal(new Size(600, 20), n.Bounds.Size));
  }

  [Fact]
  public void DoubleClickDrillsDownAndBackUp()
  {
    TreeMap treeMap = TestData.Chart<TreeMap>();
    HierarchicalNode a = TestData.Find(TestData.Top(treeMap), "A");
    TestData.Mouse(treeMap, "OnMouseDoubleClick", new Point(a.Bounds.X + 4, a.Bounds.Y + 4), 2);
    Assert.Same(a, treeMap.DrillDownNode);
    Assert.Equal(treeMap.DisplayRectangle, a.Bounds);

    // A now fills the display, so (4,4) lies inside it, and the double click climbs back to All.
    TestData.Mouse(treeMap, "OnMouseDoubleClick", new Point(4, 4), 2);
    Assert.Equal("All", treeMap.DrillDownNode.Record.Text);
  }

  [Fact]
  public void ClickTogglesSelectionAndHoverFollowsTheMouse()
  {
    TreeMap treeMap = TestData.Chart<TreeMap>();
    HierarchicalNode c = TestData.Find(TestData.Top(treeMap), "C");
    Point center = TestData.Center(c);
    TestData.Mouse(treeMap, "OnMouseClick", center);
    Assert.True(c.Selected);
    TestData.Mouse(treeMap, "OnMouseClick", center);
    Assert.False(c.Selected);

    TestData.Mouse(treeMap, "OnMouseClick", center);
    // With a padding of 10, (2,2) lies in the padding and hits no node, so the click clears the
    // selection.
    treeMap.Padding = new Padding(10);
    TestData.Mouse(treeMap, "OnMouseClick", new Point(2, 2));
    Assert.False(c.Selected);

    TestData.Mouse(treeMap, "OnMouseMove", center);
    Assert.True(c.Hover);
    // (1,1) is also in the padding, so nothing stays hovered.
    TestData.Mouse(treeMap, "OnMouseMove", new Point(1, 1));
    Assert.False(c.Hover);
  }

  [Fact]
  public void ContextMenuLimitsDepthAndOpensTheEditor()
  {
    TreeMap treeMap = TestData.Chart<TreeMap>();
    ContextMenuStrip menu = treeMap.ContextMenuNeeded();
    ToolStripMenuItem maxDepth = (ToolStripMenuItem)menu.Items[0];
    Assert.Equal(new[] { "Unlimited", "", "1 level(s)", "2 level(s)" }, maxDepth.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
    Assert.True(((ToolStripMenuItem)maxDepth.DropDownItems[0]).Checked);

    maxDepth.DropDownItems[2].PerformClick();
    Assert.Equal(1, treeMap.MaxDepth);
    TreeMapNode a = (TreeMapNode)TestData.Find(TestData.Top(treeMap), "A");
    Assert.True(a.Visible);
    Assert.All(a.Children, n => Assert.False(n.Visible));
    // A freshly requested menu checks the entry for the current MaxDepth.
    Assert.True(((ToolStripMenuItem)((ToolStripMenuItem)treeMap.ContextMenuNeeded().Items[0]).DropDownItems[2]).Checked);

    using (Form form = new Form())
    {
      form.Controls.Add(treeMap);
      form.Show();
      object edited = null;
      // Item 1 opens the editor, and PerformClick returns only after the editor closes. This
      // timer, ticking on the same thread, finds the editor, takes the object its PropertyGrid
      // edits and closes it.
      Timer timer = new Timer { Interval = 100, Enabled = true };
      timer.Tick += (sender, e) =>
      {
        foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
          if (open is TreeMapEditorForm editor)
          {
            timer.Stop();
            edited = editor.Controls.OfType<PropertyGrid>().Single().SelectedObject;
            editor.Close();
          }
      };
      menu.Items[1].PerformClick();
      Assert.Same(treeMap, edited);
    }
  }
}
