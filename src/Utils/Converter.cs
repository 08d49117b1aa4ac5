using System.Text;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// Escapes text for JSON strings and XML attributes.
  /// </summary>
  public static class Converter
  {
    public static string ToJson(string value)
    {
      StringBuilder result = new StringBuilder();
      foreach (char c in value)
      {
        switch (c)
        {
          case '"': result.Append("\\\""); break;
          case '\\': result.Append("\\\\"); break;
          case '\n': result.Append("\\n"); break;
          case '\r': result.Append("\\r"); break;
          case '\t': result.Append("\\t"); break;
          default:
            if (c < ' ')
              result.Append("\\u").Append(((int)c).ToString("x4"));
            else
              result.Append(c);
            break;
        }
      }
      return result.ToString();
    }

    /// <summary>
    /// Line breaks and tabs are written as character references so they survive in attributes.
    /// </summary>
    public static string ToXml(string value)
    {
      StringBuilder result = new StringBuilder();
      foreach (char c in value ?? "")
      {
        switch (c)
        {
          case '&': result.Append("&amp;"); break;
          case '<': result.Append("&lt;"); break;
          case '>': result.Append("&gt;"); break;
          case '"': result.Append("&quot;"); break;
          case '\n': result.Append("&#10;"); break;
          case '\r': result.Append("&#13;"); break;
          case '\t': result.Append("&#9;"); break;
          default: result.Append(c); break;
        }
      }
      return result.ToString();
    }
  }
}
