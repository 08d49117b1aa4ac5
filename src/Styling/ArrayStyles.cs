using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FastReport.BG.Styling
{
  /// <summary>
  /// The styles of a chart, from FirstIndex to LastIndex, each made by NewStyle.
  /// </summary>
  public class ArrayStyles
  {
    private readonly List<Style> styles = new List<Style>();

    /// <summary>
    /// Raised when any of the styles changes.
    /// </summary>
    public event EventHandler Changed;

    public ArrayStyles()
    {
      for (int i = FirstIndex; i <= LastIndex; i++)
      {
        Style style = NewStyle(i);
        style.Changed += Style_Changed;
        styles.Add(style);
      }
    }

    private void Style_Changed(object sender, EventArgs e)
    {
      Changed?.Invoke(this, EventArgs.Empty);
    }

    [Browsable(false)]
    public virtual int FirstIndex => 0;

    [Browsable(false)]
    public virtual int LastIndex => -1;

    public Style this[int index] => styles[index - FirstIndex];

    protected virtual Style NewStyle(int index)
    {
      return new Style();
    }

    public virtual string GetStyleName(int index)
    {
      return index.ToString();
    }

    public void Assign(ArrayStyles source)
    {
      for (int i = FirstIndex; i <= LastIndex; i++)
        this[i].Assign(source[i]);
    }
  }
}
