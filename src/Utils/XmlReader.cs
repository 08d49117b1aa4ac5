using System.IO;
using System.Text;
using System.Xml;

namespace FastReport.BG.Utils
{
  /// <summary>
  /// Reads an XML document from a stream into an XmlItem tree.
  /// </summary>
  public class XmlReader
  {
    private readonly Stream stream;

    public XmlReader(Stream stream)
    {
      this.stream = stream;
    }

    /// <summary>
    /// True: the text is decoded with the encoding named in the XML header; false: as UTF-8.
    /// </summary>
    public bool DetectEncoding { get; set; }

    /// <summary>
    /// Reads the root element into item: its name, its attributes as properties and, when
    /// readChildren is true, its child elements as child items, recursively.
    /// </summary>
    public void Read(XmlItem item, bool readChildren)
    {
      System.Xml.XmlDocument document = new System.Xml.XmlDocument();
      if (DetectEncoding)
        document.Load(stream);
      else
        document.Load(new StreamReader(stream, Encoding.UTF8));
      ReadElement(document.DocumentElement, item, readChildren);
    }

    private static void ReadElement(XmlElement element, XmlItem item, bool readChildren)
    {
      item.Name = element.Name;
      foreach (XmlAttribute attribute in element.Attributes)
        item.SetProp(attribute.Name, attribute.Value);

      if (readChildren)
        foreach (XmlNode node in element.ChildNodes)
          if (node is XmlElement child)
            ReadElement(child, item.Add(), true);
    }
  }
}
