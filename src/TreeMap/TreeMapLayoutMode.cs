namespace FastReport.BG.TreeMap
{
  /// <summary>
  /// Built-in tree map layouts: slices (MinAspect) or squarified strips (BestAspectRatio).
  /// </summary>
  public enum TreeMapLayoutMode
  {
    MinAspect,
    BestAspectRatio
  }
}
