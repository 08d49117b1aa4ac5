/*
 * Defines three record styles that change only their default colors or fill: white text for normal
 * records, a hot-track border on hover, and a cross-hatch fill over transparent for selected
 * records. TreeMapStyles fixes indexes 0 to 2 to these styles. It gives them localized names,
 * exposes each as a property, and hands any other index to ArrayStyles.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.BG.Styling;

namespace FastReport.BG.TreeMap
{
  public class RecordStyle : Style
  {
    protected override Color DefaultTextColor
    {
      get { return Color.White; }
    }
  }
  public class RecordHoverStyle : RecordStyle
  {
    protected override Color DefaultBorderColor
    {
      get { return SystemColors.HotTrack; }
    }
  }
  public class RecordSelectedStyle : RecordStyle
  {
    protected override FillStyle DefaultFillStyle
    {
      get { return FillStyle.Hatch; }
    }

    protected override HatchStyle DefaultHatchStyle
    {
      get { return HatchStyle.Cross; }
    }

    protected override Color DefaultColor2
    {
      get { return Color.Transparent; }
    }
  }

  public class TreeMapStyles : ArrayStyles
  {
    const int idxRecord = 0;
    const int idxRecordHover = 1;
    const int idxRecordSelected = 2;

    /// <summary>
    /// Resource keys for the style names, ordered to match the index constants above.
    /// </summary>
    private static readonly string[] styleNames = new string[] { 
      "Styles,Record",
      "Styles,RecordHover",
      "Styles,RecordSelected"
    };

    /// <summary>
    /// Creates the style class for each fixed index, so each slot starts with that class's
    /// defaults.
    /// </summary>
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

        default:
          return base.NewStyle(index);
      }
    }

    public override string GetStyleName(int Index)
    {
      // Indexes within FirstIndex to LastIndex (0 to 2) are looked up in styleNames via resources;
      // any other index uses the base naming.
      if (Index >= FirstIndex && Index <= LastIndex)
        return Utils.Res.Get(styleNames[Index]);
      else
        return base.GetStyleName(Index);
    }

    [Browsable(false)]
    public override int FirstIndex
    {
      get { return idxRecord; }
    }

    [Browsable(false)]
    public override int LastIndex
    {
      get { return idxRecordSelected; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Style Record
    {
      // Each property reads a fixed slot from the style array, so it returns whatever style is
      // held at that index.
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
  }
}
