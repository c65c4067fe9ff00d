/*
 * XML-mapped role with id, display text and description, plus two arrays: privileges referenced by
 * name and privileges given as sql text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WexInstaller.Plugins
{
  [Serializable]
  public class Role
  {
    [XmlAttribute("id")]
    public string ID;
    [XmlAttribute("display")]
    public string Display;
    [XmlAttribute("description")]
    public string Description;

    [XmlArray]
    public List<RolePrivilege> RolePrivileges;
    [XmlArray]
    public List<GrantedPrivilege> GrantedPrivileges;
  }
}
