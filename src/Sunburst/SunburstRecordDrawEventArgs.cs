/*
 * Carries everything a custom draw handler needs for one segment: the graphics, the geometry, the
 * built path, the merged style and the record. A handler can draw the segment its own way or call
 * DrawBackground, DrawBorder and DrawText to get the standard parts. Each of these creates and
 * disposes its own brush, pen or string format on every call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.BG.Data;
using FastReport.BG.Styling;

namespace FastReport.BG.Sunburst
{
    public class SunburstRecordDrawEventArgs : EventArgs
    {
        private readonly Graphics g;
        private SunburstGeometry geometry;
        private GraphicsPath path;
        private readonly Style style;
        private readonly HierarchicalRecord record;

        public SunburstRecordDrawEventArgs(Graphics g, SunburstGeometry geometry, GraphicsPath path, Style style,
                                          HierarchicalRecord record)
        {
            this.g = g;
            this.geometry = geometry;
            this.path = path;
            this.style = style;
            this.record = record;
        }

        public Graphics Graphics
        {
            get { return g; }
        }

        public SunburstGeometry Geometry
        {
            get { return geometry; }
        }

        public GraphicsPath Path
        {
            get { return path; }
        }

        public Style Style
        {
            get { return style; }
        }

        public HierarchicalRecord Record
        {
            get { return record; }
        }

        public void DrawBackground()
        {
            using (Brush brush = style.CreateBrush(path))
            {
                g.FillPath(brush, path);
            }
        }

        public void DrawBorder()
        {
            using (Pen pen = style.CreatePen())
            {
                g.DrawPath(pen, path);
            }
        }

        public void DrawText()
        {
            using (StringFormat format = new StringFormat())
            {
                // Text is centred both ways, and text too long for the segment is cut off with an
                // ellipsis.
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                // The level-0 disc gets plain text inside its path. Ring sectors get text laid
                // along the arc between their radii, in the geometry's text direction.
                if (geometry.Level == 0)
                {
                    Drawer.DrawText(g, path, style, record.Text, format);
                }
                else
                {
                    Drawer.DrawDoughnutSectorText(g, path, style, format, 
                                                        geometry.TextDirection, record.Text,
                                                        geometry.StartAngle, geometry.SweepAngle,
                                                        geometry.Center, geometry.MinRadius, geometry.MaxRadius);
                }
            }
        }
    }

    /// <summary>
    /// Signature for handlers that draw one segment through SunburstRecordDrawEventArgs.
    /// </summary>
    public delegate void SunburstRecordDrawEventHandler(object sender, SunburstRecordDrawEventArgs e);
}
