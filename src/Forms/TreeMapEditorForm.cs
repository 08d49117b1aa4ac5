namespace FastReport.BG.Forms
{
  /// <summary>
  /// The tree map's editor dialog.
  /// </summary>
  public class TreeMapEditorForm : ChartEditorForm
  {
    public TreeMapEditorForm(TreeMap.TreeMap treeMap) : base(treeMap)
    {
    }

    public static void Edit(TreeMap.TreeMap treeMap)
    {
      using (TreeMapEditorForm form = new TreeMapEditorForm(treeMap))
        form.ShowDialog(treeMap);
    }
  }
}
