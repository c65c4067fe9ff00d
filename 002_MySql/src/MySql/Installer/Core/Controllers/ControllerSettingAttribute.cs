using System;

namespace MySql.Installer.Core.Controllers
{
  /// <summary>
  /// Describes a setting that can be given by name, with the names it takes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class ControllerSettingAttribute : Attribute
  {
    public ControllerSettingAttribute(string description, string names, string allowedValues = null, bool isRequired = true, string validationMethod = null)
    {
      Description = description;
      Names = names;
      AllowedValues = allowedValues;
      IsRequired = isRequired;
      ValidationMethod = validationMethod;
    }

    public string Description { get; }

    public string Names { get; }

    public string AllowedValues { get; }

    public bool IsRequired { get; }

    public string ValidationMethod { get; }
  }
}
