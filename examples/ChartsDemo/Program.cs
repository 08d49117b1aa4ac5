using System;
using System.Windows.Forms;
using FastReport.BG.Data;
using FastReport.BG.Sunburst;
using FastReport.BG.TreeMap;

namespace ChartsDemo
{
  /// <summary>
  /// One window with a tree map and a sunburst side by side over the same data.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();

      HierarchicalRecord root = new HierarchicalRecord("World", 0);
      HierarchicalRecord europe = root.Add(new HierarchicalRecord("Europe", 0));
      HierarchicalRecord west = europe.Add(new HierarchicalRecord("West", 0));
      west.Add(new HierarchicalRecord("France", 68));
      west.Add(new HierarchicalRecord("Spain", 48));
      west.Add(new HierarchicalRecord("Italy", 59));
      HierarchicalRecord north = europe.Add(new HierarchicalRecord("North", 0));
      north.Add(new HierarchicalRecord("Sweden", 10));
      north.Add(new HierarchicalRecord("Norway", 5));
      HierarchicalRecord asia = root.Add(new HierarchicalRecord("Asia", 0));
      HierarchicalRecord east = asia.Add(new HierarchicalRecord("East", 0));
      east.Add(new HierarchicalRecord("Japan", 124));
      east.Add(new HierarchicalRecord("Korea", 52));
      HierarchicalRecord south = asia.Add(new HierarchicalRecord("South", 0));
      south.Add(new HierarchicalRecord("Nepal", 30));
      south.Add(new HierarchicalRecord("Bhutan", 1));
      HierarchicalRecord america = root.Add(new HierarchicalRecord("America", 0));
      HierarchicalRecord northAmerica = america.Add(new HierarchicalRecord("North", 0));
      northAmerica.Add(new HierarchicalRecord("Canada", 40));
      northAmerica.Add(new HierarchicalRecord("Mexico", 128));
      HierarchicalRecord southAmerica = america.Add(new HierarchicalRecord("South", 0));
      southAmerica.Add(new HierarchicalRecord("Chile", 19));
      southAmerica.Add(new HierarchicalRecord("Peru", 34));

      HierarchicalDataSource dataSource = new HierarchicalDataSource { Root = root };

      TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
      panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      panel.Controls.Add(new TreeMap { Name = "TreeMap", Dock = DockStyle.Fill, DataSource = dataSource }, 0, 0);
      panel.Controls.Add(new Sunburst { Name = "Sunburst", Dock = DockStyle.Fill, DataSource = dataSource }, 1, 0);

      Form form = new Form { Text = "Charts", Width = 1000, Height = 560 };
      form.Controls.Add(panel);
      Application.Run(form);
    }
  }
}
