/*
 * Carries the geometry and node a layout builder is being created for, and lets a GetLayoutBuilder
 * handler return its own builder for them.
 */
using System;

namespace FastReport.BG.Sunburst
{
  public class SunburstGetLayoutBuilderEventArgs : EventArgs
  {
    private SunburstLayoutBuilderBase layoutBuilder;
    private SunburstGeometry geometry;
    private SunburstNode node;

    public SunburstGetLayoutBuilderEventArgs(SunburstGeometry geometry, SunburstNode node)
    {
      this.geometry = geometry;
      this.node = node;
    }

    public SunburstGeometry Geometry
    {
      get { return geometry; }
    }

    public SunburstNode Node
    {
      get { return node; }
    }

    /// <summary>
    /// Left null by the handler, this makes Sunburst.NewLayoutBuilder fall back to the default
    /// SunburstLayoutBuilder.
    /// </summary>
    public SunburstLayoutBuilderBase LayoutBuilder
    {
      get { return layoutBuilder; }
      set { layoutBuilder = value; }
    }
  }

  public delegate void SunburstGetLayoutBuilderEventHandler(object sender, SunburstGetLayoutBuilderEventArgs e);
}
