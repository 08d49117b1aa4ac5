/*
 * Carries the rectangle and tree-map node that need a layout builder to a handler, which may
 * supply one through LayoutBuilder, the only writable property; Bounds and Node are fixed at
 * construction.
 */
using System;
using System.Drawing;

namespace FastReport.BG.TreeMap
{
  public class TreeMapGetLayoutBuilderEventArgs : EventArgs
  {
    private TreeMapNode node;
    private Rectangle bounds;
    private TreeMapLayoutBuilderBase layoutBuilder;

    public Rectangle Bounds => bounds;

    public TreeMapNode Node => node;

    public TreeMapLayoutBuilderBase LayoutBuilder
    {
      get => layoutBuilder;
      set => layoutBuilder = value;
    }

    public TreeMapGetLayoutBuilderEventArgs(Rectangle bounds, TreeMapNode node)
    {
      this.bounds = bounds;
      this.node = node;
    }
  }

  public delegate void TreeMapGetLayoutBuilderEventHandler(object sender, TreeMapGetLayoutBuilderEventArgs e);
}
