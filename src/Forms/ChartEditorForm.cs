using System.Drawing;
using System.Windows.Forms;

namespace FastReport.BG.Forms
{
  /// <summary>
  /// Modal dialog editing a chart's properties in a PropertyGrid; edits show on the chart at once.
  /// </summary>
  public class ChartEditorForm : Form
  {
    public ChartEditorForm(Control chart)
    {
      Text = chart.GetType().Name;
      Size = new Size(400, 500);
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;

      Button closeButton = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
      Controls.Add(new PropertyGrid { SelectedObject = chart, Dock = DockStyle.Fill });
      Controls.Add(closeButton);
      AcceptButton = closeButton;
    }
  }
}
