using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.BG.Styling
{
  /// <summary>
  /// Text and shape drawing shared by the charts.
  /// </summary>
  public static class Drawer
  {
    public static void DrawText(Graphics g, Rectangle rect, Style style, string text, StringFormat format)
    {
      DrawString(g, rect, style, text, format);
    }

    /// <summary>
    /// The text is laid out in the path's bounds and clipped to the path.
    /// </summary>
    public static void DrawText(Graphics g, GraphicsPath path, Style style, string text, StringFormat format)
    {
      GraphicsState state = g.Save();
      g.SetClip(path, CombineMode.Intersect);
      DrawString(g, path.GetBounds(), style, text, format);
      g.Restore(state);
    }

    /// <summary>
    /// Draws the glow, when TextGlowColor is set, as the text shifted one pixel each way, then the
    /// text over it.
    /// </summary>
    private static void DrawString(Graphics g, RectangleF rect, Style style, string text, StringFormat format)
    {
      if (!style.TextGlowColor.IsEmpty)
        using (Brush glow = new SolidBrush(style.TextGlowColor))
          for (int dx = -1; dx <= 1; dx++)
            for (int dy = -1; dy <= 1; dy++)
              if (dx != 0 || dy != 0)
                g.DrawString(text, style.Font, glow, new RectangleF(rect.X + dx, rect.Y + dy, rect.Width, rect.Height), format);

      using (Brush brush = new SolidBrush(style.TextColor))
        g.DrawString(text, style.Font, brush, rect, format);
    }

    /// <summary>
    /// The closed ring sector between the two radii. Angles are in degrees, 0 at three o'clock and
    /// clockwise; a sweep of 360 gives the whole ring. A ring without width, as in a control too
    /// small to draw in, gives an empty path.
    /// </summary>
    public static GraphicsPath CreateDoughnutSectorPath(float startAngle, float sweepAngle, PointF center, float minRadius, float maxRadius)
    {
      GraphicsPath path = new GraphicsPath();
      if (maxRadius <= minRadius)
        return path;

      RectangleF outer = new RectangleF(center.X - maxRadius, center.Y - maxRadius, 2 * maxRadius, 2 * maxRadius);
      RectangleF inner = new RectangleF(center.X - minRadius, center.Y - minRadius, 2 * minRadius, 2 * minRadius);

      if (sweepAngle >= 360)
      {
        path.AddEllipse(outer);
        path.AddEllipse(inner);
      }
      else
      {
        path.AddArc(outer, startAngle, sweepAngle);
        path.AddArc(inner, startAngle + sweepAngle, -sweepAngle);
        path.CloseFigure();
      }
      return path;
    }

    /// <summary>
    /// Draws the text centred in the sector and clipped to it: Radial along the radius through the
    /// middle angle, Tangential along the arc at the middle radius. Text on the left half (radial)
    /// or the lower half (tangential) is turned so it never reads upside down.
    /// </summary>
    public static void DrawDoughnutSectorText(Graphics g, GraphicsPath path, Style style, StringFormat format,
      TextArcDirection direction, string text, float startAngle, float sweepAngle, PointF center, float minRadius, float maxRadius)
    {
      float middleAngle = startAngle + sweepAngle / 2;
      float angle = (middleAngle % 360 + 360) % 360;
      float thickness = maxRadius - minRadius;
      float radius = minRadius + thickness / 2;
      float arcLength = (float)(Math.PI * sweepAngle / 180 * radius);

      GraphicsState state = g.Save();
      g.SetClip(path, CombineMode.Intersect);
      g.TranslateTransform(center.X, center.Y);

      if (direction == TextArcDirection.Radial)
      {
        bool flip = angle > 90 && angle < 270;
        g.RotateTransform(flip ? middleAngle + 180 : middleAngle);
        float left = flip ? -maxRadius : minRadius;
        DrawString(g, new RectangleF(left, -arcLength / 2, thickness, arcLength), style, text, format);
      }
      else
        DrawArcText(g, style, format, text, middleAngle, angle > 0 && angle < 180, radius, arcLength);

      g.Restore(state);
    }

    /// <summary>
    /// Places the characters one by one along the arc, centred on the middle angle. The graphics
    /// origin is the ring's centre.
    /// </summary>
    private static void DrawArcText(Graphics g, Style style, StringFormat format, string text, float middleAngle,
      bool lowerHalf, float radius, float arcLength)
    {
      using (StringFormat measure = (StringFormat)StringFormat.GenericTypographic.Clone())
      using (StringFormat centered = new StringFormat(format))
      {
        measure.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        centered.Alignment = StringAlignment.Center;
        centered.LineAlignment = StringAlignment.Center;
        centered.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

        float width = g.MeasureString(text, style.Font, PointF.Empty, measure).Width;
        if (format.Trimming != StringTrimming.None)
          while (width > arcLength && text.Length > 0)
          {
            text = text.TrimEnd('\u2026');
            text = text.Substring(0, text.Length - 1) + (text.Length > 1 ? "\u2026" : "");
            width = g.MeasureString(text, style.Font, PointF.Empty, measure).Width;
          }

        float height = style.Font.GetHeight(g);
        float position = -width / 2;
        foreach (char c in text)
        {
          float charWidth = g.MeasureString(c.ToString(), style.Font, PointF.Empty, measure).Width;
          float offset = position + charWidth / 2;
          GraphicsState state = g.Save();
          g.RotateTransform(middleAngle + (lowerHalf ? -1 : 1) * (float)(offset / radius * 180 / Math.PI));
          g.TranslateTransform(radius, 0);
          g.RotateTransform(lowerHalf ? -90 : 90);
          DrawString(g, new RectangleF(-charWidth, -height / 2, 2 * charWidth, height), style, c.ToString(), centered);
          g.Restore(state);
          position += charWidth;
        }
      }
    }
  }
}
