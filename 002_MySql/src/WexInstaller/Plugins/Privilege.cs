/*
 * XML-mapped privilege entry read from attributes: name, column, description, and minVersion and
 * maxVersion strings kept as text.
 */
using System.Xml.Serialization;

namespace WexInstaller.Plugins
{
  public class Privilege
  {
    [XmlAttribute("name")]
    public string Name;
    [XmlAttribute("column")]
    public string Column;
    [XmlAttribute("description")]
    public string Description;
    [XmlAttribute("minVersion")]
    public string MinVersion;
    [XmlAttribute("maxVersion")]
    public string MaxVersion;
  }
}
