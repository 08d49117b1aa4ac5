using System;
using System.Collections.Generic;
using System.Globalization;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// An element of an XmlDocument: a name, properties and child items.
  /// </summary>
  public class XmlItem : IDisposable
  {
    private readonly List<XmlItem> items = new List<XmlItem>();
    private readonly List<XmlProperty> properties = new List<XmlProperty>();

    public string Name { get; set; }

    public IEnumerable<XmlProperty> Properties => properties;

    public int Count => items.Count;

    public XmlItem this[int index] => items[index];

    public XmlItem Add()
    {
      XmlItem item = new XmlItem();
      items.Add(item);
      return item;
    }

    /// <summary>
    /// Stores the value as invariant text, so a bool becomes "True" or "False", together with its
    /// type; a key already there is replaced.
    /// </summary>
    public void SetProp(string key, object value)
    {
      XmlProperty property = properties.Find(p => p.Key == key);
      if (property == null)
      {
        property = new XmlProperty { Key = key };
        properties.Add(property);
      }
      property.Value = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
      property.DataType = value?.GetType();
    }

    /// <summary>
    /// Returns the value, or an empty string when the key is not there.
    /// </summary>
    public string GetProp(string key)
    {
      return properties.Find(p => p.Key == key)?.Value ?? "";
    }

    public bool IsNullOrEmptyProps()
    {
      return properties.Count == 0;
    }

    public void Clear()
    {
      foreach (XmlItem item in items)
        item.Dispose();
      items.Clear();
      properties.Clear();
    }

    public void Dispose()
    {
      Clear();
    }
  }
}
