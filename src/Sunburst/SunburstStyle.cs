/*
 * Defines the default looks of sunburst segments and the container that holds them. The three
 * record styles share white text and borders, and hover and selection show as hatch fills over the
 * segment's colour. The root style follows system colours instead. SunburstStyles keeps one slot
 * per style at fixed indices 0 to 3, creates the matching subclass for each slot, and gives each
 * slot a localized name looked up by resource key.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using FastReport.BG.Styling;
using FastReport.BG.Utils;

namespace FastReport.BG.Sunburst
{
    #region Record Styles
    public class RecordStyle : Style
    {
        protected override Color DefaultTextColor
        {
            get { return Color.White; }
        }

        protected override Color DefaultTextGlowColor
        {
            // An alpha of 128 out of 255 makes the black glow about half transparent.
            get { return Color.FromArgb(128, Color.Black); }
        }

        protected override Color DefaultBorderColor
        {
            get { return Color.White; }
        }
    }

    public class RecordHoverStyle : RecordStyle
    {
        protected override FillStyle DefaultFillStyle
        {
            get
            {
                // Only the fill style and background colour change here; the hatch style stays at
                // the inherited default.
                return FillStyle.Hatch;
            }
        }

        /// <summary>
        /// Color2 is the hatch background here: the fill colour's hatch lines over half-transparent
        /// black mark hover.
        /// </summary>
        protected override Color DefaultColor2
        {
            get
            {
                return Color.FromArgb(128, Color.Black);
            }
        }
    }

    public class RecordSelectedStyle : RecordStyle
    {
        protected override FillStyle DefaultFillStyle
        {
            get
            {
                return FillStyle.Hatch;
            }
        }

        /// <summary>
        /// Cross hatching sets selection apart from hover, which keeps the inherited hatch style.
        /// </summary>
        protected override HatchStyle DefaultHatchStyle
        {
            get { return HatchStyle.Cross; }
        }

        /// <summary>
        /// Selection draws the fill colour as a cross hatch over a transparent background.
        /// </summary>
        protected override Color DefaultColor2
        {
            get { return Color.Transparent; }
        }
    }
    #endregion

    public class RootStyle : Style
    {
        /// <summary>
        /// System colours tie the centre disc to the desktop theme, and the palette never applies
        /// to the root.
        /// </summary>
        protected override Color DefaultTextColor
        {
            get { return SystemColors.ControlText; }
        }

        protected override Color DefaultFillColor
        {
            get { return SystemColors.Control; }
        }

        protected override Color DefaultBorderColor
        {
            get { return SystemColors.ControlDark; }
        }
    }

    public class SunburstStyles : ArrayStyles
    {
        #region Private fields
        /// <summary>
        /// These slot indices also index styleNames, so the array must stay in the same order.
        /// </summary>
        const int idxRecord = 0;
        const int idxRecordHover = 1;
        const int idxRecordSelected = 2;
        const int idxRoot = 3;

        private static readonly string[] styleNames = { "Styles,Record", "Styles,RecordHover", "Styles,RecordSelected", 
                                                      "Styles,Root"};
        #endregion

        protected override Style NewStyle(int index)
        {
            switch (index)
            {
                case idxRecord: 
                    return new RecordStyle();
                case idxRecordHover:
                    return new RecordHoverStyle();
                case idxRecordSelected:
                    return new RecordSelectedStyle();
                case idxRoot:
                    return new RootStyle();
                default:
                    // Indices outside 0 to 3 fall through to the base class.
                    return base.NewStyle(index);
            }
        }

        public override string GetStyleName(int Index)
        {
            // Only indices from FirstIndex to LastIndex are looked up here, which keeps styleNames
            // from being indexed out of range. Because FirstIndex is 0, the slot index serves
            // directly as the array index.
            if (Index >= this.FirstIndex && Index <= this.LastIndex)
            {
                return Res.Get(styleNames[Index]);
            }
            else return base.GetStyleName(Index);
        }

        #region Items
        /// <summary>
        /// Hidden from the property grid; together the two bounds mark which slots this class
        /// defines.
        /// </summary>
        [Browsable(false)]
        public override int FirstIndex
        {
            get { return idxRecord; }
        }

        [Browsable(false)]
        public override int LastIndex
        {
            get { return idxRoot; }
        }

        /// <summary>
        /// Expandable in the property grid and serialized by content, so a designer edits and saves
        /// the style's properties rather than replacing the object.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style Record
        {
            // Each of these properties returns the style held in its fixed slot.
            get { return this[idxRecord]; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style RecordHover
        {
            get { return this[idxRecordHover]; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style RecordSelected
        {
            get { return this[idxRecordSelected]; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style Root
        {
            get { return this[idxRoot]; }
        }
        #endregion
    }
}
