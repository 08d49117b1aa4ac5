using System;
using System.IO;
using System.Text;

namespace FastReport.BG.Utils
{
  public class XmlDocument : IDisposable
  {
    /// <summary>
    /// Passing false means no byte order mark is written in front of the saved data.
    /// </summary>
    private Encoding encoding = new UTF8Encoding(false);
    private bool autoIndent;
    private bool writeHeader;
    private XmlItem root;

    /// <summary>
    /// Gets or sets the flag indicating that output XML with indentation.
    /// </summary>
    public bool AutoIndent
    {
      get => autoIndent;
      set => autoIndent = value;
    }

    /// <summary>
    /// Encoding XML document. UTF-8 encoding by default.
    /// </summary>
    public Encoding Encoding
    {
      get => encoding;
      set => encoding = value;
    }

    /// <summary>
    /// Gets or sets var indicating that output XML with the text header: '<?xml version="1.0" encoding="utf-8"?>'.
    /// </summary>
    public bool WriteHeader
    {
      get => writeHeader;
      set => writeHeader = value;
    }

    public XmlItem Root => root;

    public XmlDocument()
    {
      root = new XmlItem();
      // Output gets the XML header by default. AutoIndent stays off unless it is set.
      writeHeader = true;
    }

    /// <summary>
    /// Clears the document
    /// </summary>
    public void Clear()
    {
      root.Clear();
    }

    /// <summary>
    /// Saves the XML document in stream.
    /// </summary>
    /// <param name="stream">Output stream.</param>
    public void Save(Stream stream)
    {
      new XmlWriter(stream, encoding) { AutoIndent = autoIndent, IsWriteHeader = WriteHeader }.Write(root);
    }

    /// <summary>
    /// Saves the XML document in TextWriter.
    /// </summary>
    /// <param name="textWriter">Output TextWriter.</param>
    public void Save(TextWriter textWriter)
    {
      // The Encoding property is not used on this path. The TextWriter's own encoding applies.
      new XmlWriter(textWriter) { AutoIndent = autoIndent, IsWriteHeader = WriteHeader }.Write(root);
    }

    /// <summary>
    /// Loads the XML document from the stream.
    /// </summary>
    /// <param name="stream">Input stream.</param>
    /// <param name="detectEncoding">Indicate that detect encoding from XML.</param>
    public void Load(Stream stream, bool detectEncoding = false)
    {
      var reader = new XmlReader(stream);
      reader.DetectEncoding = detectEncoding;
      // The old content is cleared first so that loaded items do not mix with items already in the
      // tree.
      root.Clear();
      reader.Read(root, true);
    }

    /// <summary>
    /// Saves the XML document to file.
    /// </summary>
    /// <param name="fileName">Output file name.</param>
    public void Save(String fileName)
    {
      // FileMode.Create overwrites an existing file, so its previous content is lost.
      using (FileStream stream = new FileStream(fileName, FileMode.Create))
        Save(stream);
    }

    /// <summary>
    /// Loads the XML document from file.
    /// </summary>
    /// <param name="fileName">Input file name.</param>
    /// <param name="detectEncoding">Indicate that detect encoding from XML.</param>
    public void Load(String fileName, bool detectEncoding = false)
    {
      // FileShare.Read lets other readers open the file while it is loading.
      using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
        Load(stream, detectEncoding);
    }

    public void Dispose()
    {
      root.Dispose();
    }

    /// <summary>
    /// Returns the string that represents XML document.
    /// </summary>
    /// <returns></returns>
    public override String ToString()
    {
      // This goes through the TextWriter overload, so the Encoding property has no effect on the
      // returned string.
      using (TextWriter textWriter = new StringWriter())
      {
        Save(textWriter);
        textWriter.Flush();
        return textWriter.ToString();
      }
    }
  }
}
