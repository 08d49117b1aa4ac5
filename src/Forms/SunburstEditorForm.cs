namespace FastReport.BG.Forms
{
  /// <summary>
  /// The sunburst's editor dialog.
  /// </summary>
  public class SunburstEditorForm : ChartEditorForm
  {
    public SunburstEditorForm(Sunburst.Sunburst sunburst) : base(sunburst)
    {
    }

    public static void Edit(Sunburst.Sunburst sunburst)
    {
      using (SunburstEditorForm form = new SunburstEditorForm(sunburst))
        form.ShowDialog(sunburst);
    }
  }
}
