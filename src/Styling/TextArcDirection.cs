namespace FastReport.BG.Styling
{
  /// <summary>
  /// Direction of a sector's caption: along the radius or along the ring's arc.
  /// </summary>
  public enum TextArcDirection
  {
    Radial,
    Tangential
  }
}
