using System;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// One property of an XmlItem: its value as text and the type it was set from.
  /// </summary>
  public class XmlProperty
  {
    public string Key { get; set; }

    public string Value { get; set; }

    public Type DataType { get; set; }
  }
}
