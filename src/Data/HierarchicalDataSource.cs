using System;

namespace FastReport.BG.Data
{
  /// <summary>
  /// Hands a record hierarchy to a chart and tells it when the data changes.
  /// </summary>
  public class HierarchicalDataSource
  {
    private HierarchicalRecord root;

    public event EventHandler Changed;

    public HierarchicalRecord Root
    {
      get { return root; }
      set
      {
        root = value;
        Refresh();
      }
    }

    /// <summary>
    /// Call after changing records in place so the charts showing them rebuild.
    /// </summary>
    public void Refresh()
    {
      Changed?.Invoke(this, EventArgs.Empty);
    }
  }
}
