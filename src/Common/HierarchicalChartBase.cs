using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.BG.Data;
using FastReport.BG.Styling;

namespace FastReport.BG.Common
{
  /// <summary>
  /// Base control of the hierarchical charts: data source, drill-down, selection, hover, hit
  /// testing, batched updates and the context menu. The charts lay out and draw the nodes.
  /// </summary>
  [ToolboxItem(false)]
  public abstract class HierarchicalChartBase : ScrollableControl, ISupportInitialize
  {
    private readonly Palette palette;
    private HierarchicalDataSource dataSource;
    private int maxDepth;
    private int updateCount;
    private NodeBase selectedNode;
    private NodeBase hoverNode;
    protected HierarchicalNode rootNode;
    protected HierarchicalNode drillDownNode;

    /// <summary>
    /// Raised after each rebuild.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// A handler may change the fill colour a node takes.
    /// </summary>
    public event EventHandler<GetNodeColorEventArgs> GetNodeColor;

    /// <summary>
    /// Sets no property whose change the charts handle: their nodes don't exist yet.
    /// </summary>
    protected HierarchicalChartBase()
    {
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
        ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
      palette = new Palette();
    }

    #region Properties

    [Category("Data")]
    [DefaultValue(null)]
    public HierarchicalDataSource DataSource
    {
      get { return dataSource; }
      set
      {
        if (dataSource != null)
          dataSource.Changed -= DataSourceChanged;
        dataSource = value;
        if (dataSource != null)
          dataSource.Changed += DataSourceChanged;
        DataSourceChanged(this, EventArgs.Empty);
      }
    }

    [Category("Appearance")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public Palette Palette => palette;

    /// <summary>
    /// Levels shown below the drill-down node; 0 shows all.
    /// </summary>
    [DefaultValue(0)]
    [Category("Behavior")]
    public int MaxDepth
    {
      get { return maxDepth; }
      set
      {
        if (maxDepth != value)
        {
          maxDepth = value;
          MaxDepthChanged();
        }
      }
    }

    [Browsable(false)]
    public HierarchicalNode DrillDownNode
    {
      get { return drillDownNode; }
      set
      {
        if (drillDownNode != value)
        {
          drillDownNode = value;
          DrillDownChanged();
        }
      }
    }

    [Browsable(false)]
    public HitTestInfo LastHitTestInfo { get; set; }

    [Browsable(false)]
    public int UpdateCount => updateCount;

    #endregion

    #region Updates

    public void BeginInit()
    {
      BeginUpdate();
    }

    public void EndInit()
    {
      EndUpdate();
    }

    public void BeginUpdate()
    {
      updateCount++;
    }

    /// <summary>
    /// Closing the last open batch rebuilds once.
    /// </summary>
    public void EndUpdate()
    {
      updateCount--;
      if (updateCount == 0)
        FullUpdate();
    }

    protected virtual void FullUpdate()
    {
      Invalidate();
    }

    protected void DoChange()
    {
      Changed?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void DataSourceChanged(object sender, EventArgs e)
    {
      FullUpdate();
    }

    protected virtual void MaxDepthChanged()
    {
      Invalidate();
    }

    protected virtual void DrillDownChanged()
    {
      Invalidate();
    }

    internal void DoGetNodeColor(GetNodeColorEventArgs e)
    {
      GetNodeColor?.Invoke(this, e);
    }

    #endregion

    #region Selection, hover and hit testing

    /// <summary>
    /// One node is selected at a time; a null node, or selected false, clears the selection.
    /// </summary>
    public void SetNodeSelected(NodeBase node, bool selected)
    {
      if (selectedNode != null)
        selectedNode.Selected = false;
      selectedNode = selected ? node : null;
      if (selectedNode != null)
        selectedNode.Selected = true;
      Invalidate();
    }

    public void ClearSelection()
    {
      SetNodeSelected(null, false);
    }

    protected abstract NodeBase GetNodeAt(Point pt);

    public HitTestInfo HitTest(Point pt)
    {
      return new HitTestInfo(GetNodeAt(pt));
    }

    private void SetHoverNode(NodeBase node)
    {
      if (node == hoverNode)
        return;
      if (hoverNode != null)
        hoverNode.Hover = false;
      hoverNode = node;
      if (hoverNode != null)
        hoverNode.Hover = true;
      Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      SetHoverNode(GetNodeAt(e.Location));
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      SetHoverNode(null);
    }

    #endregion

    #region Context menu

    protected virtual ContextMenuStrip CreateContextMenu()
    {
      return new ContextMenuStrip();
    }

    /// <summary>
    /// Made afresh each time, so its checks show the current settings.
    /// </summary>
    public ContextMenuStrip ContextMenuNeeded()
    {
      return CreateContextMenu();
    }

    /// <summary>
    /// Shows the context menu at pt; (-1, -1) means it was opened from the keyboard.
    /// </summary>
    protected virtual bool HandleContextPopup(Point pt)
    {
      return false;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      Focus();
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Right)
        HandleContextPopup(e.Location);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.KeyCode == Keys.Apps || (e.KeyCode == Keys.F10 && e.Shift))
        e.Handled = HandleContextPopup(new Point(-1, -1));
    }

    #endregion

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Draw(e.Graphics);
    }

    public abstract void Draw(Graphics g);
  }
}
