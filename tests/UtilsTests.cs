/*
 * Checks the XML document round trip for every header and indent combination across file, stream
 * and TextWriter targets. It also checks encoding detection from the header, and that the JSON
 * writer's output parses back as valid JSON with typed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using FastReport.BG.Utils;
using Xunit;

public class UtilsTests
{
  /// <summary>
  /// Builds a tree that exercises escaping (quotes, angle brackets, ampersand, line break,
  /// backslash, tab), int, double, bool and null values, nesting, and a child with no properties.
  /// </summary>
  private static void Fill(XmlItem root)
  {
    root.Name = "Report";
    root.SetProp("Title", "Q\"1\" <a & b>\r\nend");
    root.SetProp("Count", 42);
    root.SetProp("Ratio", 1.5);
    root.SetProp("Visible", true);
    root.SetProp("Note", null);
    XmlItem page = root.Add();
    page.Name = "Page";
    page.SetProp("Path", "C:\\data\t1");
    XmlItem band = page.Add();
    band.Name = "Band";
    root.Add().Name = "Empty";
  }

  /// <summary>
  /// Flattens a tree into one string of names, key=value pairs and nested children, so that two
  /// trees compare with a single equality check.
  /// </summary>
  private static string Describe(XmlItem item)
  {
    StringBuilder text = new StringBuilder(item.Name + "(");
    foreach (XmlProperty property in item.Properties)
      text.Append(property.Key).Append('=').Append(property.Value).Append(';');
    for (int i = 0; i < item.Count; i++)
      text.Append(Describe(item[i]));
    return text.Append(')').ToString();
  }

  [Fact]
  public void DocumentSavedEveryWayLoadsBackTheSameTree()
  {
    string file = Path.GetTempFileName();
    try
    {
      foreach (bool header in new[] { true, false })
        foreach (bool indent in new[] { true, false })
        {
          XmlDocument document = new XmlDocument { WriteHeader = header, AutoIndent = indent };
          Fill(document.Root);
          string expected = Describe(document.Root);
          string text = document.ToString();
          // The header names utf-16, the encoding a StringWriter reports, and saving to a
          // StringWriter yields the same text.
          Assert.Equal(header, text.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?>"));
          Assert.Equal(indent, text.Contains("\r\n  <Page"));

          document.Save(file);
          MemoryStream stream = new MemoryStream();
          document.Save(stream);
          StringWriter writer = new StringWriter();
          document.Save(writer);
          Assert.Equal(text, writer.ToString());

          XmlDocument loaded = new XmlDocument();
          loaded.Load(file);
          Assert.Equal(expected, Describe(loaded.Root));
          loaded.Load(new MemoryStream(stream.ToArray()));
          Assert.Equal(expected, Describe(loaded.Root));
          // The header says utf-16 while these bytes are UTF-8, so it is rewritten before loading
          // with detection on.
          loaded.Load(new MemoryStream(Encoding.UTF8.GetBytes(text.Replace("utf-16", "utf-8"))), true);
          Assert.Equal(expected, Describe(loaded.Root));
        }
    }
    finally
    {
      File.Delete(file);
    }
  }

  [Fact]
  public void DetectEncodingHonoursTheHeader()
  {
    Encoding cyrillic = Encoding.GetEncoding(1251);
    // Code page 1251 stores each Cyrillic letter as one byte from 0xC0 up, so the six letters give
    // six such bytes.
    XmlDocument document = new XmlDocument { Encoding = cyrillic };
    document.Root.Name = "Doc";
    document.Root.SetProp("Text", "Привет");
    MemoryStream stream = new MemoryStream();
    document.Save(stream);
    byte[] bytes = stream.ToArray();
    Assert.Equal(6, Array.FindAll(bytes, b => b >= 0xC0).Length);

    XmlDocument loaded = new XmlDocument();
    // Only the header-named encoding reads the word back; plain UTF-8 decoding of the same bytes
    // gives different text.
    loaded.Load(new MemoryStream(bytes), true);
    Assert.Equal("Привет", loaded.Root.GetProp("Text"));
    loaded.Load(new MemoryStream(bytes));
    Assert.NotEqual("Привет", loaded.Root.GetProp("Text"));
  }

  [Theory]
  [InlineData(true)]
  [InlineData(false)]
  public void JsonWriterWritesValidJsonWithTypedValues(bool indent)
  {
    XmlItem root = new XmlItem();
    Fill(root);
    StringWriter text = new StringWriter();
    new JsonWriter(text) { AutoIndent = indent }.Write(root);
    Assert.Equal(indent, text.ToString().Contains("\r\n"));

    Dictionary<string, object> json = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(text.ToString());
    Assert.Equal("Report", json["@name"]);
    Assert.Equal("Q\"1\" <a & b>\r\nend", json["Title"]);
    // Values keep the types they were set from: the int parses as 42, the double as the
    // serializer's decimal 1.5, the bool as true and the null as null.
    Assert.Equal(42, json["Count"]);
    Assert.Equal(1.5m, json["Ratio"]);
    Assert.Equal(true, json["Visible"]);
    Assert.Null(json["Note"]);
    object[] items = (object[])json["@items"];
    // The root's two children are Page and Empty, and Band sits inside Page.
    Assert.Equal(2, items.Length);
    Dictionary<string, object> page = (Dictionary<string, object>)items[0];
    Assert.Equal("C:\\data\t1", page["Path"]);
    Assert.Equal("Band", ((Dictionary<string, object>)((object[])page["@items"])[0])["@name"]);
  }
}
