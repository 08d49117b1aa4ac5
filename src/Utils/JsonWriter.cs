/*
 * Serialises an XmlItem tree as JSON by overriding the XML writer's item output and suppressing
 * its header. Each item becomes an object whose "@name" member comes first, followed by its
 * non-blank properties and, when it has children, an "@items" array written recursively.
 * Indentation grows by four per level and is emitted only when autoIndent is set.
 */
using System;
using System.IO;
using System.Text;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// The JSON output writer
  /// </summary>
  public class JsonWriter : XmlWriter
  {
    public JsonWriter(TextWriter textWriter) : base(textWriter)
    {
      indent = 4;
    }

    public JsonWriter(Stream stream, Encoding encoding) : base(stream, encoding)
    {
      indent = 4;
    }

    protected void WriteProps(XmlItem item, Int32 level)
    {
      // Every property is written with a leading comma because "@name" always precedes it.
      if (item.IsNullOrEmptyProps())  return;

      var str = new StringBuilder();
      foreach (var p in item.Properties)
      {
        if (String.IsNullOrEmpty(p.Key) || p.Key.Trim().Length == 0) continue;

        str.Append(",");

        if (autoIndent) str.Append("\r\n").Append(Dup(level));
        str.Append("\"").Append(p.Key).Append("\": ");
                
        // Numbers are written as their stored text, unquoted; booleans become true only when the
        // text is exactly "True".
        if (p.DataType == typeof(Int32) || p.DataType == typeof(Double))
        {
          str.Append(p.Value);
        }
        else if (p.DataType == typeof(Boolean))
        {
          str.Append(p.Value == "True" ? "true" : "false");
        }
        else if (p.Value != null)
        {
          // Other non-null values are escaped by Converter.ToJson and quoted; a null value becomes
          // JSON null.
          str.Append("\"").Append(Converter.ToJson(p.Value)).Append("\"");
        }          
        else
        {
          str.Append("null");
        }
      }

      Write(str.ToString());
    }

    protected override void WriteItem(XmlItem item, Int32 level)
    {
      WriteLn("{");

      level += indent;
      if (autoIndent) Write(Dup(level));

      Write("\"@name\": \"" + item.Name + "\"");

      WriteProps(item, level);
   
      if (item.Count > 0)
      {
        WriteLn(",");
        if (autoIndent) Write(Dup(level));

        Write("\"@items\": [");
        for (int i = 0; i < item.Count; i++)
        {
          if (i > 0) Write(", ");
          // Children get the already increased level, so each nesting adds four spaces.
          WriteItem(item[i], level);
        }
        WriteLn("]");
      }
      else
      {
        WriteLn(String.Empty);
      }

      level -= indent;
      Write(autoIndent ? Dup(level) + "}" : "}");
    }

    protected override void DoWrite(XmlItem rootItem, Int32 level)
    {
      // Without indentation the level is irrelevant, so it starts from zero.
      if (!autoIndent) level = 0;
      WriteItem(rootItem, level);
    }

    protected override void WriteHeader()
    {
    }
  }
}
