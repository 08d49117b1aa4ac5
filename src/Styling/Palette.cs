using System;
using System.Drawing;

namespace FastReport.BG.Styling
{
  /// <summary>
  /// The colours that top-level records take, by index, cycling through the list.
  /// </summary>
  public class Palette
  {
    private Color[] colors =
    {
      Color.FromArgb(31, 119, 180), Color.FromArgb(214, 39, 40), Color.FromArgb(44, 160, 44),
      Color.FromArgb(255, 127, 14), Color.FromArgb(148, 103, 189), Color.FromArgb(140, 86, 75),
      Color.FromArgb(227, 119, 194), Color.FromArgb(127, 127, 127), Color.FromArgb(188, 189, 34),
      Color.FromArgb(23, 190, 207)
    };

    public event EventHandler Changed;

    public Color[] Colors
    {
      get { return colors; }
      set
      {
        colors = value;
        Changed?.Invoke(this, EventArgs.Empty);
      }
    }

    public Color this[int index] => colors[index % colors.Length];
  }
}
