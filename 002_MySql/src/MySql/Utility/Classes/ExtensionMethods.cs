using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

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

    /// <summary>
    /// Removes control characters, such as line breaks pasted with a password.
    /// </summary>
    public static string Sanitize(this string text) => text == null ? null : new string(text.Where(character => !char.IsControl(character)).ToArray());

    /// <summary>
    /// Shows a message and icon beside a control.
    /// </summary>
    public static void SetProperties(this ErrorProvider provider, Control control, ErrorProviderProperties properties)
    {
      if (properties.Clear)
      {
        provider.Clear();
      }

      if (properties.ErrorIcon != null)
      {
        provider.Icon = properties.ErrorIcon;
      }

      provider.SetError(control, properties.ErrorMessage);
    }
  }
}
