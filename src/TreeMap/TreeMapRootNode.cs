/*
 * Top-level tree map node: it creates one TreeMapNode per child record, draws only its children,
 * and is always visible. It supplies palette colors from the owning TreeMap, and its client
 * rectangle is its whole bounds.
 */
using FastReport.BG.Common;
using FastReport.BG.Data;
using System.Drawing;
using FastReport.BG.Styling;

namespace FastReport.BG.TreeMap
{
  class TreeMapRootNode : TreeMapNode
  {
    public TreeMapRootNode(HierarchicalRecord record, TreeMap treeMap)
      : base(null, record, treeMap)
    {
      children = new TreeMapNodes();
    }

    protected override void UpdateStyle()
    {
      // The root uses fixed system colors with a solid fill rather than a palette color.
      style.Update(SystemColors.ControlText, SystemColors.Control, Color.Empty, SystemColors.ControlDark, FillStyle.Solid);
    }

    internal void RebuildNodeHierarchy()
    {
      // Existing children are detached before the list is cleared, then new nodes are made from
      // the current record's children.
      foreach (TreeMapNode node in children)
        node.Detach();
      children.Clear();

      // A record without children leaves the root empty.
      if (this.Record.Children == null)
        return;

      foreach (HierarchicalRecord record in this.Record.Children)
      {
        TreeMapNode node = new TreeMapNode(this, record, treeMap);
        children.Add(node);
      }
    }

    public override Color GetPaletteColor(int index)
    {
      return treeMap.Palette[index];
    }

    public override void Draw(Graphics g)
    {
      foreach (HierarchicalNode node in children)
      {
        node.Draw(g);
      }
    }

    public override Rectangle ClientRectangle
    {
      get { return Bounds; }
    }

    /// <summary>
    /// The root always reports itself visible and ignores assignments, so MaxDepth visibility
    /// passes never hide it.
    /// </summary>
    public override bool Visible
    {
      get { return true; }
      set { }
    }
  }
}
