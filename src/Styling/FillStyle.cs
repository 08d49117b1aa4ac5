namespace FastReport.BG.Styling
{
  /// <summary>
  /// How a style fills: one colour, a linear gradient from FillColor to Color2, or a hatch.
  /// </summary>
  public enum FillStyle
  {
    Solid,
    Gradient,
    Hatch
  }
}
