/*
 * Implements a sunburst chart control on top of HierarchicalChartBase, holding a SunburstRootNode
 * that mirrors the data source's record tree. Layout flows from UpdateLayout: BuildNodes sizes the
 * current drill-down node into a SunburstGeometry, UpdateVisible applies MaxDepth, and Invalidate
 * repaints. FullUpdate also clears the selection and raises DoChange. Drawing, hit testing and
 * layout all start from DrillDownNode, falling back to rootNode when it is null. Left clicks
 * toggle selection, double clicks drill in or back out, and a context menu sets MaxDepth or opens
 * the editor form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FastReport.BG.Data;
using FastReport.BG.Common;
using System.Drawing.Design;
using FastReport.BG.Styling;
using FastReport.BG.Utils;

namespace FastReport.BG.Sunburst
{
  [ToolboxItem(true)]
  public class Sunburst : HierarchicalChartBase, ISupportInitialize
  {
    private readonly SunburstStyles styles;
    private TextArcDirection textDirection;
    /// <summary>
    /// Starting angle of the first ring segment, passed to SunburstGeometry on every rebuild; the
    /// initial -90 matches the DefaultValue attribute on StartAngle.
    /// </summary>
    private int startAngle = -90;

    #region Construction

    public Sunburst()
    {
      styles = new SunburstStyles();
      styles.Changed += this.Styles_Changed;

      Palette.Changed += this.Palette_Changed;

      // The root starts with an empty record, and drill-down points at it so every "?? rootNode"
      // path has a real node before any data source is set.
      rootNode = new SunburstRootNode(this, new HierarchicalRecord());
      drillDownNode = rootNode;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the sunburst styles.
    /// </summary>
    [Category("Appearance")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public SunburstStyles Styles
    {
      get { return styles; }
      // Copies into the existing instance instead of replacing it, so the Changed handler wired in
      // the constructor stays attached.
      set { styles.Assign(value); }
    }

    [Browsable(true)]
    [DefaultValue(TextArcDirection.Radial)]
    public TextArcDirection TextDirection
    {
      get { return textDirection; }
      set
      {
        // A full relayout runs only on a real change; assigning the same value does nothing.
        if (textDirection != value)
        {
          textDirection = value;
          UpdateLayout();
        }
      }
    }

    [DefaultValue(-90)]
    [Category("Behavior")]
    public int StartAngle
    {
      get { return startAngle; }
      set
      {
        if (startAngle != value)
        {
          startAngle = value;
          UpdateLayout();
        }
      }
    }

    public event SunburstGetLayoutBuilderEventHandler GetLayoutBuilder;
    public event SunburstRecordDrawEventHandler DrawRecord;

    #endregion

    #region Some private functions work with nodes

    private void Styles_Changed(object sender, EventArgs e)
    {
      Invalidate();
    }

    private void Palette_Changed(object sender, EventArgs e)
    {
      Invalidate();
    }

    private void BuildNodes()
    {
      SunburstNode root = (DrillDownNode ?? rootNode) as SunburstNode;

      Rectangle rc = DisplayRectangle;

      int nodeLocalDepth = root.GetDepth();

      // Ring count: with MaxDepth 0 (unlimited) it is the node's whole local depth, otherwise the
      // smaller of that depth and MaxDepth + 1. For example, depth 5 with MaxDepth 2 gives min(5,
      // 3) = 3. The sweep is always 360 degrees from startAngle.
      root.Build(new SunburstGeometry(rc, MaxDepth == 0 ? nodeLocalDepth : Math.Min(nodeLocalDepth, MaxDepth + 1), 0, startAngle, 360, TextDirection));
    }

    private void UpdateLayout()
    {
      // Geometry is built first so that visibility and the repaint both use the new layout.
      BuildNodes();
      (DrillDownNode ?? rootNode).UpdateVisible(0, MaxDepth);
      Invalidate();
    }

    protected override void FullUpdate()
    {
      // Does nothing while UpdateCount is nonzero, so batched changes skip the relayout and the
      // change notification.
      if (UpdateCount != 0)
        return;

      ClearSelection();

      UpdateLayout();

      DoChange();
    }

    #endregion

    internal void DoDrawRecord(SunburstRecordDrawEventArgs e)
    {
      // A DrawRecord handler replaces the default drawing completely; it must paint background,
      // border and text itself.
      if (DrawRecord != null)
        DrawRecord(this, e);
      else
      {
        e.DrawBackground();
        e.DrawBorder();
        e.DrawText();
      }
    }

    internal SunburstLayoutBuilderBase NewLayoutBuilder(SunburstGeometry geometry, SunburstNode node)
    {
      SunburstGetLayoutBuilderEventArgs e = new SunburstGetLayoutBuilderEventArgs(geometry, node);

      if (GetLayoutBuilder != null)
        GetLayoutBuilder(this, e);

      // If no GetLayoutBuilder handler supplies a builder, the default SunburstLayoutBuilder is
      // used for this geometry and node.
      if (e.LayoutBuilder == null)
      {
        return new SunburstLayoutBuilder(geometry, node);
      }

      return e.LayoutBuilder;
    }

    private void ContextItemClick(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      if (item != null)
      {
        int index = (item.Owner as ContextMenuStrip).Items.IndexOf(item);
        // Index 1 matches the Properties entry only when the base menu adds no items before the
        // two added in CreateContextMenu. Index 0 is the MaxDepth submenu parent, so it has no
        // action here.
        switch (index)
        {
          case 1:
            Forms.SunburstEditorForm.Edit(this);
            return;
        }
      }
    }

    private void MaxDepthItemClick(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      if (item != null)
      {
        int index = (item.OwnerItem as ToolStripMenuItem).DropDownItems.IndexOf(item);
        // The submenu holds Unlimited at 0, a separator at 1, then level i at index i + 1.
        // Clicking index 3, for example, sets MaxDepth to 2.
        switch (index)
        {
          case 0:
            MaxDepth = 0;
            break;

          case 1:
            break;

          default:
            MaxDepth = index - 1;
            break;
        }
      }
    }

    protected override NodeBase GetNodeAt(Point pt)
    {
      return (DrillDownNode ?? rootNode).GetNodeAt(pt);
    }

    protected override void DataSourceChanged(object sender, EventArgs e)
    {
      // While DrillDownNode is null, the "?? rootNode" fallbacks make FullUpdate lay out the
      // freshly rebuilt root. A null data source sets a null record on the root.
      DrillDownNode = null;
      rootNode.SetRecord(DataSource != null ? DataSource.Root : null);
      (rootNode as SunburstRootNode).RebuildNodeHierarchy();
      FullUpdate();
      DrillDownNode = rootNode;
    }

    protected override ContextMenuStrip CreateContextMenu()
    {
      string[] menu = new string[]{
        "Strings,MaxDepth",
        "Strings,Properties"
        };

      ContextMenuStrip result = base.CreateContextMenu();

      foreach (string item in menu)
      {
        if (item == "-")
          result.Items.Add(item);
        else
          result.Items.Add(Res.Get(item), null, ContextItemClick);
      }

      ToolStripMenuItem parent = (ToolStripMenuItem)result.Items[0];

      ((ToolStripMenuItem)parent.DropDownItems.Add(Res.Get("Strings,Unlimited"), null, MaxDepthItemClick)).Checked = (MaxDepth == 0);

      // The level list is built from the whole tree's depth, not from the drill-down node's depth.
      int localDepth = rootNode.GetDepth();

      if (localDepth > 1)
      {
        string str = Res.Get("Strings,Levels");

        parent.DropDownItems.Add("-");

        // Offers levels 1 through localDepth - 2. For example, a depth of 5 lists levels 1, 2 and
        // 3.
        for (int i = 1; i < localDepth - 1; i++)
          ((ToolStripMenuItem)parent.DropDownItems.Add(string.Format(str, i), null, MaxDepthItemClick)).Checked = (MaxDepth == i);
      }

      return result;
    }

    protected override bool HandleContextPopup(Point pt)
    {
      ContextMenuStrip menu = ContextMenuNeeded();

      // A point of (-1, -1) is replaced with the bottom-right corner of the display rectangle, so
      // the menu still has a location.
      if (pt.X == -1 && pt.Y == -1)
      {
        Rectangle rc = DisplayRectangle;
        pt = new Point(rc.Right, rc.Bottom);
      }
      menu.Show(this, pt);

      return true;
    }

    protected override void MaxDepthChanged()
    {
      UpdateLayout();
      base.MaxDepthChanged();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      LastHitTestInfo = HitTest(e.Location);

      if (e.Button == MouseButtons.Left)
      {
        SunburstNode node = LastHitTestInfo.Node as SunburstNode;
        // A click on the root is handled the same as a click on no node.
        if (node == rootNode)
          node = null;
        SetNodeSelected(node, node == null || !node.Selected);
      }

      base.OnMouseClick(e);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      LastHitTestInfo = HitTest(e.Location);

      if (LastHitTestInfo.Node != null)
      {
        SunburstNode node = LastHitTestInfo.Node as SunburstNode;
        // Double-clicking the node already drilled into, unless it is the root, moves up to its
        // parent. Any other hit node becomes the new drill-down node.
        if (node == DrillDownNode && DrillDownNode != rootNode)
          DrillDownNode = node.Parent;
        else
          DrillDownNode = node;
      }

      base.OnMouseDoubleClick(e);
    }

    public override void Draw(Graphics g)
    {
      // Anti-aliasing and high-quality compositing are set before each draw of the curved
      // segments.
      g.SmoothingMode = SmoothingMode.AntiAlias;
      g.CompositingMode = CompositingMode.SourceOver;
      g.CompositingQuality = CompositingQuality.HighQuality;

      (DrillDownNode ?? rootNode).Draw(g);
    }

    protected override void OnClientSizeChanged(EventArgs e)
    {
      base.OnClientSizeChanged(e);

      UpdateLayout();
    }

    protected override void OnPaddingChanged(EventArgs e)
    {
      base.OnPaddingChanged(e);

      UpdateLayout();
    }

    protected override void DrillDownChanged()
    {
      FullUpdate();
      base.DrillDownChanged();
    }

    protected override Padding DefaultPadding
    {
      // The chart keeps a 5-pixel margin on every side by default, which shrinks DisplayRectangle
      // and so the geometry.
      get { return new Padding(5); }
    }
  }
}
