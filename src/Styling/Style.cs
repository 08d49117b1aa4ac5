using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace FastReport.BG.Styling
{
  /// <summary>
  /// Font, colours and fill of a record. A property returns the value set on it or, while none is
  /// set, the default of the style's class.
  /// </summary>
  public class Style
  {
    private Font font;
    private Color? textColor;
    private Color? textGlowColor;
    private Color? fillColor;
    private Color? color2;
    private Color? borderColor;
    private FillStyle? fillStyle;
    private HatchStyle? hatchStyle;

    public event EventHandler Changed;

    #region Defaults

    protected virtual Font DefaultFont => SystemFonts.DefaultFont;

    protected virtual Color DefaultTextColor => Color.Black;

    protected virtual Color DefaultTextGlowColor => Color.Empty;

    protected virtual Color DefaultFillColor => Color.Empty;

    protected virtual Color DefaultColor2 => Color.Empty;

    protected virtual Color DefaultBorderColor => Color.Empty;

    protected virtual FillStyle DefaultFillStyle => FillStyle.Solid;

    protected virtual HatchStyle DefaultHatchStyle => HatchStyle.BackwardDiagonal;

    #endregion

    #region Properties

    public Font Font
    {
      get { return font ?? DefaultFont; }
      set { font = value; DoChange(); }
    }

    public Color TextColor
    {
      get { return textColor ?? DefaultTextColor; }
      set { textColor = value; DoChange(); }
    }

    public Color TextGlowColor
    {
      get { return textGlowColor ?? DefaultTextGlowColor; }
      set { textGlowColor = value; DoChange(); }
    }

    public Color FillColor
    {
      get { return fillColor ?? DefaultFillColor; }
      set { fillColor = value; DoChange(); }
    }

    public Color Color2
    {
      get { return color2 ?? DefaultColor2; }
      set { color2 = value; DoChange(); }
    }

    public Color BorderColor
    {
      get { return borderColor ?? DefaultBorderColor; }
      set { borderColor = value; DoChange(); }
    }

    public FillStyle FillStyle
    {
      get { return fillStyle ?? DefaultFillStyle; }
      set { fillStyle = value; DoChange(); }
    }

    public HatchStyle HatchStyle
    {
      get { return hatchStyle ?? DefaultHatchStyle; }
      set { hatchStyle = value; DoChange(); }
    }

    #endregion

    private void DoChange()
    {
      Changed?.Invoke(this, EventArgs.Empty);
    }

    public void Assign(Style source)
    {
      font = source.Font;
      textColor = source.TextColor;
      textGlowColor = source.TextGlowColor;
      fillColor = source.FillColor;
      color2 = source.Color2;
      borderColor = source.BorderColor;
      fillStyle = source.FillStyle;
      hatchStyle = source.HatchStyle;
      DoChange();
    }

    public void Update(Color textColor, Color fillColor, Color color2, Color borderColor, FillStyle fillStyle)
    {
      this.textColor = textColor;
      this.fillColor = fillColor;
      this.color2 = color2;
      this.borderColor = borderColor;
      this.fillStyle = fillStyle;
      DoChange();
    }

    /// <summary>
    /// Lays an overlay (hover or selected) over this style: only the values the overlay sets, or
    /// whose defaults its class overrides, are taken; the rest, such as the palette FillColor,
    /// stay.
    /// </summary>
    public void MergeWith(Style overlay)
    {
      if (overlay.font != null || overlay.Overrides(nameof(DefaultFont)))
        font = overlay.Font;
      if (overlay.textColor.HasValue || overlay.Overrides(nameof(DefaultTextColor)))
        textColor = overlay.TextColor;
      if (overlay.textGlowColor.HasValue || overlay.Overrides(nameof(DefaultTextGlowColor)))
        textGlowColor = overlay.TextGlowColor;
      if (overlay.fillColor.HasValue || overlay.Overrides(nameof(DefaultFillColor)))
        fillColor = overlay.FillColor;
      if (overlay.color2.HasValue || overlay.Overrides(nameof(DefaultColor2)))
        color2 = overlay.Color2;
      if (overlay.borderColor.HasValue || overlay.Overrides(nameof(DefaultBorderColor)))
        borderColor = overlay.BorderColor;
      if (overlay.fillStyle.HasValue || overlay.Overrides(nameof(DefaultFillStyle)))
        fillStyle = overlay.FillStyle;
      if (overlay.hatchStyle.HasValue || overlay.Overrides(nameof(DefaultHatchStyle)))
        hatchStyle = overlay.HatchStyle;
      DoChange();
    }

    private bool Overrides(string defaultName)
    {
      return GetType().GetProperty(defaultName, BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Style);
    }

    public Brush CreateBrush(Rectangle rect)
    {
      switch (FillStyle)
      {
        case FillStyle.Gradient:
          return new LinearGradientBrush(rect, FillColor, Color2, LinearGradientMode.Vertical);

        case FillStyle.Hatch:
          // The fill colour draws the hatch lines over Color2.
          return new HatchBrush(HatchStyle, FillColor, Color2);

        default:
          return new SolidBrush(FillColor);
      }
    }

    public Brush CreateBrush(GraphicsPath path)
    {
      return CreateBrush(Rectangle.Ceiling(path.GetBounds()));
    }

    public Pen CreatePen()
    {
      return new Pen(BorderColor);
    }
  }
}
