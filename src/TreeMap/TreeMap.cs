/*
 * Implements a tree map chart control on HierarchicalChartBase, holding a TreeMapRootNode built
 * from the data source's record tree. UpdateLayout builds rectangles for the current drill-down
 * node inside DisplayRectangle, then UpdateMaxDepth applies visibility and repaints. A MaxDepth
 * change only reruns UpdateMaxDepth and does not rebuild the rectangles. Each node's layout
 * builder comes from the GetLayoutBuilder event or from LayoutMode. Clicks toggle selection,
 * double clicks drill in or out, and the context menu sets MaxDepth or opens the editor form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using FastReport.BG.Data;
using FastReport.BG.Common;
using FastReport.BG.Utils;

namespace FastReport.BG.TreeMap
{
  [ToolboxItem(true)]
  public class TreeMap: HierarchicalChartBase, ISupportInitialize
  {
    private readonly TreeMapStyles styles;
    /// <summary>
    /// Selects the default builder in NewLayoutBuilder: MinAspect or BestAspectRatio.
    /// </summary>
    private TreeMapLayoutMode layoutMode = TreeMapLayoutMode.BestAspectRatio;

    #region Construction

    public TreeMap()
    {
      styles = new TreeMapStyles();
      styles.Changed += this.Styles_Changed;

      Palette.Changed += this.Palette_Changed;

      // The root starts with an empty record and is also the drill-down node, so layout, drawing
      // and hit testing always have a node.
      rootNode = new TreeMapRootNode(new HierarchicalRecord(), this);
      drillDownNode = rootNode;
    }

    #endregion

    #region Properties

    public event TreeMapGetLayoutBuilderEventHandler GetLayoutBuilder;
    public event TreeMapRecordDrawEventHandler DrawRecord;

    /// <summary>
    /// Gets or sets the tree map styles.
    /// </summary>
    [Category("Appearance")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TreeMapStyles Styles
    {
      get { return styles; }
      // Copies into the readonly instance, so the Changed subscription made in the constructor
      // keeps working.
      set { styles.Assign(value); }
    }

    /// <summary>
    /// Gets or sets the layout mode.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(TreeMapLayoutMode.BestAspectRatio)]
    public TreeMapLayoutMode LayoutMode
    {
      get { return layoutMode; }
      set
      {
        // Rebuilds only when the mode really changes, because the builder is chosen during
        // BuildNodes.
        if (layoutMode != value)
        {
          layoutMode = value;
          UpdateLayout();
        }
      }
    }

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
      ((DrillDownNode ?? rootNode) as TreeMapNode).Build(DisplayRectangle);
    }

    private void UpdateLayout()
    {
      BuildNodes();
      UpdateMaxDepth();
    }

    protected override void FullUpdate()
    {
      // Returns early while UpdateCount is nonzero; the selection, layout and change notice are
      // then all skipped.
      if (UpdateCount != 0)
        return;

      ClearSelection();

      UpdateLayout();

      DoChange();
    }

    #endregion

    internal void DoDrawRecord(TreeMapRecordDrawEventArgs e)
    {
      // Any DrawRecord handler takes over the whole record painting; the default background,
      // border and text run only without one.
      if (DrawRecord != null)
        DrawRecord(this, e);
      else
      {
        e.DrawBackground();
        e.DrawBorder();
        e.DrawText();
      }
    }

    internal TreeMapLayoutBuilderBase NewLayoutBuilder(Rectangle bounds, TreeMapNode node)
    {
      TreeMapGetLayoutBuilderEventArgs e = new TreeMapGetLayoutBuilderEventArgs(bounds, node);

      if (GetLayoutBuilder != null)
        GetLayoutBuilder(this, e);

      // A builder supplied by a handler takes priority; otherwise LayoutMode picks one of the two
      // built-in builders.
      if (e.LayoutBuilder == null)
      {
        switch (LayoutMode)
        {
          case TreeMapLayoutMode.MinAspect:
            return new TreeMapMinAspectLayoutBuilder(bounds, node);

          case TreeMapLayoutMode.BestAspectRatio:
            return new TreeMapBestRatioLayoutBuilder(bounds, node);
        }
      }

      return e.LayoutBuilder;
    }

    private void ContextItemClick(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      if (item != null)
      {
        // Index 1 is Properties only if the base menu contributes no items ahead of the two added
        // here.
        int index = (item.Owner as ContextMenuStrip).Items.IndexOf(item);
        switch (index)
        {
          case 1:
            Forms.TreeMapEditorForm.Edit(this);
            return;
        }
      }
    }

    private void MaxDepthItemClick(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      if (item != null)
      {
        // Submenu indexes: 0 is Unlimited, 1 is the separator, and level i sits at i + 1, so
        // MaxDepth = index - 1. For example, index 4 gives MaxDepth 3.
        int index = (item.OwnerItem as ToolStripMenuItem).DropDownItems.IndexOf(item);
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
      DrillDownNode = null;
      // With DrillDownNode null during the rebuild, FullUpdate lays out from rootNode before
      // drill-down is pointed back at it.
      rootNode.SetRecord(DataSource != null ? DataSource.Root : null);
      (rootNode as TreeMapRootNode).RebuildNodeHierarchy();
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

      int localDepth = rootNode.GetDepth();

      if (localDepth > 1)
      {
        string str = Res.Get("Strings,Levels");

        parent.DropDownItems.Add("-");

        // Lists levels 1 to localDepth - 2 of the whole tree; with depth 4 that is levels 1 and 2.
        for (int i = 1; i < localDepth - 1; i++)
          ((ToolStripMenuItem)parent.DropDownItems.Add(string.Format(str, i), null, MaxDepthItemClick)).Checked = (MaxDepth == i);
      }

      return result;
    }

    protected override bool HandleContextPopup(Point pt)
    {
      ContextMenuStrip menu = ContextMenuNeeded();

      // (-1, -1) is swapped for the display rectangle's bottom-right corner before showing the
      // menu.
      if (pt.X == -1 && pt.Y == -1)
      {
        Rectangle rc = DisplayRectangle;
        pt = new Point(rc.Right, rc.Bottom);
      }
      menu.Show(this, pt);

      return true;
    }

    /// <summary>
    /// Applies MaxDepth visibility from the current drill-down node at depth 0, then repaints
    /// without recomputing rectangles.
    /// </summary>
    protected void UpdateMaxDepth()
    {
      (DrillDownNode ?? rootNode).UpdateVisible(0, MaxDepth);
      Invalidate();
    }

    protected override void MaxDepthChanged()
    {
      UpdateMaxDepth();
      base.MaxDepthChanged();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
      LastHitTestInfo = HitTest(e.Location);

      if (e.Button == MouseButtons.Left)
      {
        TreeMapNode node = LastHitTestInfo.Node as TreeMapNode;
        // The root is not excluded here, unlike in Sunburst.
        SetNodeSelected(node, node == null || !node.Selected);
      }

      base.OnMouseClick(e);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      LastHitTestInfo = HitTest(e.Location);

      if (LastHitTestInfo.Node != null)
      {
        TreeMapNode node = LastHitTestInfo.Node as TreeMapNode;
        // A double click on the current drill-down node, when it is not the root, goes back to its
        // parent; otherwise the hit node is drilled into.
        if (node == DrillDownNode && DrillDownNode != rootNode)
          DrillDownNode = node.Parent;
        else
          DrillDownNode = node;
      }

      base.OnMouseDoubleClick(e);
    }

    public override void Draw(Graphics g)
    {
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
  }
}
