/*
 * Builds a tree of tree-map nodes mirroring a hierarchy of records, gives each a fill colour
 * derived from its parent's palette, lays it out and draws it. The constructor recurses over the
 * record's children and subscribes every node to the chart's style and palette change events, so
 * discarded nodes need Detach to unsubscribe. Build stores a node's rectangle and hands the area
 * under its caption to a layout builder from the chart. Draw and GetNodeAt then walk the same
 * tree, skipping children that Build hid for lack of room.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.BG.Common;
using FastReport.BG.Data;
using FastReport.BG.Styling;

namespace FastReport.BG.TreeMap
{
  public class TreeMapNode : HierarchicalNode
  {
    /// <summary>
    /// Padding, spacing and the threshold are in pixels; paddingX and paddingY separate
    /// neighbouring nodes, bodySpacing and textSpacing are shared with the draw arguments.
    /// </summary>
    private static readonly Int32 paddingX = 2;
    private static readonly Int32 paddingY = 1;
    internal static readonly Int32 bodySpacing = 2;
    internal static readonly Int32 textSpacing = 2;
    private static readonly Int32 minThreshold = 8;
    private Rectangle rect;
    private Boolean hideChildren;
    protected TreeMap treeMap;

    public TreeMapNode Parent => (TreeMapNode)parent;

    public TreeMapNodes Children => (TreeMapNodes)children;

    public override Rectangle Bounds => rect;

    /// <summary>
    /// Area left for children: rect shrunk by spacing plus padding on each side, minus the caption
    /// height and textSpacing. For rect (0,0,100,50) and 15-pixel text: inflate gives (4,3,92,44),
    /// then Y = 3+15+2 = 20 and Height = 44-15-2 = 27.
    /// </summary>
    public virtual Rectangle ClientRectangle
    {
      get
      {
        Rectangle result = rect;
        result.Inflate(-bodySpacing - paddingX, -bodySpacing - paddingY);

        Size textSize = TextSize;
        result.Y = result.Y + textSize.Height + textSpacing;
        result.Height = result.Height - textSize.Height - textSpacing;

        return result;
      }
    }

    public TreeMapNode(TreeMapNode parent, HierarchicalRecord record, TreeMap treeMap) : base(parent, record)
    {
      this.treeMap = treeMap;
      this.treeMap.Styles.Changed += Styles_Changed;
      this.treeMap.Palette.Changed += Palette_Changed;
      // Runs before the children are built, so each child reads its colour from an already styled
      // parent.
      UpdateStyle();

      // A record with no children leaves children null, which Draw, Build, GetNodeAt and Detach
      // all check for.
      if (record.Children != null && record.Children.Count() > 0)
      {
        children = new TreeMapNodes();
        foreach (var childRecord in record.Children)
          children.Add(new TreeMapNode(this, childRecord, treeMap));
      }
    }

    private void Palette_Changed(Object sender, EventArgs e)
    {
      UpdateStyle();
    }

    private void Styles_Changed(Object sender, EventArgs e)
    {
      UpdateStyle();
    }

    /// <summary>
    /// Unsubscribes this node and its descendants from the chart's events once a rebuild discards
    /// them.
    /// </summary>
    internal void Detach()
    {
      treeMap.Styles.Changed -= Styles_Changed;
      treeMap.Palette.Changed -= Palette_Changed;
      if (children != null)
        foreach (TreeMapNode child in children)
          child.Detach();
    }

    #region Public Methods

    public override void Draw(Graphics g)
    {
      if (!Visible) return;

      Rectangle rect = this.rect;

      if (rect.IsEmpty) return;

      // Only padding is removed here, so sibling rectangles drawn side by side keep a visible gap.
      rect.Inflate(-paddingX, -paddingY);

      // Works on a copy so that merging the selection or hover style never changes the node's own
      // style; selection wins over hover.
      Style style = new Style();
      style.Assign(this.style);

      if (Selected)
        style.MergeWith(treeMap.Styles.RecordSelected);
      else if (Hover)
        style.MergeWith(treeMap.Styles.RecordHover);

      TreeMapRecordDrawEventArgs e = new TreeMapRecordDrawEventArgs(g, rect, style, Record);
      treeMap.DoDrawRecord(e);

      // Children are drawn after their parent and so appear on top of it.
      if (!hideChildren && children != null)
        foreach (TreeMapNode node in children)
          node.Draw(g);
    }

    protected virtual void UpdateStyle()
    {
      style.Assign(treeMap.Styles.Record);
      
      // The colour from the parent's palette is passed through the chart's colour event, and
      // whatever the event arguments hold afterwards becomes the fill.
      GetNodeColorEventArgs e = new GetNodeColorEventArgs(this, Parent.GetPaletteColor(Record.Index));
      treeMap.DoGetNodeColor(e);
      
      style.FillColor = e.Color;
      // The border is derived from the fill, so it follows any change the colour event made.
      style.BorderColor = HLSColor.GetHighlightColor(style.FillColor, 0.2);
    }

    private Size TextSize
    {
      get { return TextRenderer.MeasureText(record.Text, Style.Font); }
    }

    public virtual Color GetPaletteColor(Int32 index)
    {
      return GetFillColor(Parent.GetPaletteColor(Record.Index));
    }

    /// <summary>
    /// Darkens by steps that shrink with luminosity: 0.6 becomes 0.4, 0.3 becomes 0.25 and 0.05
    /// becomes 0.04, so deeper levels darken more slowly.
    /// </summary>
    private Color GetFillColor(Color color)
    {
      HLSColor value = new HLSColor(color);
      if (value.luminosity >= 0.4)
        value.luminosity -= 0.2;
      else if (value.luminosity > 0.1)
        value.luminosity -= 0.05;
      else
        value.luminosity -= 0.01;
      return value.ToColor();
    }

    /// <summary>
    /// Does not test its own bounds; the caller has already done so. Returns the deepest visible
    /// descendant under the point, or this node when none or when its children are hidden.
    /// </summary>
    public override HierarchicalNode GetNodeAt(Point pt)
    {
      if (!Visible) return null;

      if (!hideChildren && children != null && Children.GetNodeAt(pt) is HierarchicalNode node)
        return node;

      return this;
    }

    public void Build(Rectangle r)
    {
      rect = r;

      Rectangle clientRect = ClientRectangle;
      // If the area under the caption is narrower or shorter than 8 pixels, children are neither
      // laid out nor drawn nor hit-tested.
      hideChildren = clientRect.Height < minThreshold || clientRect.Width < minThreshold;

      if (hideChildren || children == null)
        return;

      TreeMapLayoutBuilderBase layout = treeMap.NewLayoutBuilder(clientRect, this);
      layout.BuildLayout();
    }

    #endregion Public Methods
  }
}
