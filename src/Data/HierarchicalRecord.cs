using System.Collections.Generic;
using System.Linq;

namespace FastReport.BG.Data
{
  /// <summary>
  /// One record of the hierarchy: a caption, a value and child records.
  /// </summary>
  public class HierarchicalRecord
  {
    private readonly List<HierarchicalRecord> children = new List<HierarchicalRecord>();
    private double value;

    public string Text { get; set; }

    /// <summary>
    /// A record with children is worth the sum of its children's values, so the layout builders
    /// can split the parent's area or sweep among them without gaps; a leaf is worth its own value.
    /// </summary>
    public double Value
    {
      get { return children.Count > 0 ? children.Sum(child => child.Value) : value; }
      set { this.value = value; }
    }

    /// <summary>
    /// Position among the parent's children, set by Add; colours are looked up by it.
    /// </summary>
    public int Index { get; private set; }

    public IEnumerable<HierarchicalRecord> Children => children;

    public HierarchicalRecord()
    {
    }

    public HierarchicalRecord(string text, double value)
    {
      Text = text;
      this.value = value;
    }

    public HierarchicalRecord Add(HierarchicalRecord child)
    {
      child.Index = children.Count;
      children.Add(child);
      return child;
    }
  }
}
