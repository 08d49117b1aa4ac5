using System.IO;
using System.Text;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// Writes an XmlItem tree as XML: one element per item, its properties as attributes.
  /// </summary>
  public class XmlWriter
  {
    private readonly TextWriter writer;
    /// <summary>
    /// Spaces added per nesting level when AutoIndent is on.
    /// </summary>
    protected int indent = 2;
    protected bool autoIndent;

    public XmlWriter(TextWriter textWriter)
    {
      writer = textWriter;
    }

    public XmlWriter(Stream stream, Encoding encoding) : this(new StreamWriter(stream, encoding))
    {
    }

    public bool AutoIndent
    {
      get => autoIndent;
      set => autoIndent = value;
    }

    public bool IsWriteHeader { get; set; }

    /// <summary>
    /// Writes the tree and flushes; the stream or TextWriter stays open.
    /// </summary>
    public void Write(XmlItem root)
    {
      if (IsWriteHeader)
        WriteHeader();
      DoWrite(root, 0);
      writer.Flush();
    }

    protected string Dup(int count)
    {
      return new string(' ', count);
    }

    protected void Write(string text)
    {
      writer.Write(text);
    }

    /// <summary>
    /// The line break follows only when AutoIndent is on.
    /// </summary>
    protected void WriteLn(string text)
    {
      writer.Write(text);
      if (autoIndent)
        writer.Write("\r\n");
    }

    protected virtual void WriteHeader()
    {
      WriteLn("<?xml version=\"1.0\" encoding=\"" + writer.Encoding.WebName + "\"?>");
    }

    protected virtual void DoWrite(XmlItem root, int level)
    {
      WriteItem(root, level);
    }

    protected virtual void WriteItem(XmlItem item, int level)
    {
      if (autoIndent)
        Write(Dup(level));
      Write("<" + item.Name);
      foreach (XmlProperty property in item.Properties)
        Write(" " + property.Key + "=\"" + Converter.ToXml(property.Value) + "\"");

      if (item.Count == 0)
      {
        WriteLn("/>");
        return;
      }

      WriteLn(">");
      for (int i = 0; i < item.Count; i++)
        WriteItem(item[i], level + indent);
      if (autoIndent)
        Write(Dup(level));
      WriteLn("</" + item.Name + ">");
    }
  }
}
