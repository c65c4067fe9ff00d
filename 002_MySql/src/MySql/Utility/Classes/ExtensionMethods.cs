using System;
using System.ComponentModel;

namespace MySql.Utility.Classes
{
  public static class ExtensionMethods
  {
    /// <summary>
    /// Gets the text of an enum value's [Description], or its name when it has none.
    /// </summary>
    public static string GetDescription(this Enum value)
    {
      var field = value.GetType().GetField(value.ToString());
      var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
      return attribute?.Description ?? value.ToString();
    }
  }
}
