using System.IO;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// The library's display texts, read from the embedded Resources.xml.
  /// </summary>
  public static class Res
  {
    private static XmlDocument resources;

    /// <summary>
    /// Looks up a "Section,Name" key; an unknown key returns the key itself.
    /// </summary>
    public static string Get(string key)
    {
      if (resources == null)
      {
        resources = new XmlDocument();
        using (Stream stream = typeof(Res).Assembly.GetManifestResourceStream("Resources.xml"))
          resources.Load(stream);
      }

      string[] parts = key.Split(',');
      XmlItem root = resources.Root;
      for (int i = 0; i < root.Count && parts.Length == 2; i++)
      {
        string value = root[i].Name == parts[0] ? root[i].GetProp(parts[1]) : "";
        if (value != "")
          return value;
      }
      return key;
    }
  }
}
