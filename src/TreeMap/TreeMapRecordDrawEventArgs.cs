/*
 * Gives a record-drawing handler the graphics, the node's bounds less padding, the merged style
 * and the record, plus helpers that paint background, border and caption with that style.
 */
using System;
using System.Drawing;
using FastReport.BG.Data;
using FastReport.BG.Styling;

namespace FastReport.BG.TreeMap
{
  public class TreeMapRecordDrawEventArgs : EventArgs
  {
    private readonly Graphics g;
    private Rectangle bounds;
    private readonly Style style;
    private readonly HierarchicalRecord record;

    public Graphics Graphics => g;

    public Rectangle Bounds => bounds;

    /// <summary>
    /// Bounds inset by bodySpacing on every side: (10,10,50,20) becomes (12,12,46,16).
    /// </summary>
    public Rectangle ClientRectangle
    {
      get
      {
        var result = new Rectangle(bounds.Location, bounds.Size);
        result.Inflate(-TreeMapNode.bodySpacing, -TreeMapNode.bodySpacing);
        return result;
      }
    }

    public Style Style => style;

    public HierarchicalRecord Record => record;

    public TreeMapRecordDrawEventArgs(Graphics g, Rectangle bounds, Style style, HierarchicalRecord record)
    {
      this.g = g;
      this.bounds = bounds;
      this.style = style;
      this.record = record;
    }

    #region Public Methods

    public void DrawBackground()
    {
      using (var brush = style.CreateBrush(bounds))
        g.FillRectangle(brush, bounds);
    }

    public void DrawBorder()
    {
      using (var pen = style.CreatePen())
        g.DrawRectangle(pen, bounds);
    }

    /// <summary>
    /// Default caption format: one line, anchored top-left, without trimming.
    /// </summary>
    public void DrawText()
    {
      using (var sf = new StringFormat())
      {
        sf.Trimming = StringTrimming.None;
        sf.Alignment = StringAlignment.Near;
        sf.LineAlignment = StringAlignment.Near;
        sf.FormatFlags = StringFormatFlags.NoWrap;
        DrawText(sf);
      }
    }

    public void DrawText(StringFormat sf)
    {
      // Text goes into ClientRectangle rather than Bounds, keeping it off the border.
      Drawer.DrawText(g, ClientRectangle, style, record.Text, sf);
    }

    #endregion Public Methods
  }

  public delegate void TreeMapRecordDrawEventHandler(object sender, TreeMapRecordDrawEventArgs e);
}
