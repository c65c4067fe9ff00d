/*
 * XML-mapped reference to a privilege through its name attribute only.
 */
using System.Xml.Serialization;

namespace WexInstaller.Plugins
{
  public class RolePrivilege
  {
    [XmlAttribute("name")]
    public string Name;
  }
}
