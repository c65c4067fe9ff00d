/*
 * XML-mapped holder for one granted privilege, given as a single sql attribute.
 */
using System.Xml.Serialization;

namespace WexInstaller.Plugins
{
  public class GrantedPrivilege
  {
    [XmlAttribute("sql")]
    public string Sql;
  }
}
