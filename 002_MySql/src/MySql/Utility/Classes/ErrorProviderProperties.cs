using System.Drawing;
using System.Windows.Forms;

namespace MySql.Utility.Classes
{
  /// <summary>
  /// What an <see cref="ErrorProvider"/> shows beside a control.
  /// </summary>
  public class ErrorProviderProperties
  {
    public ErrorProviderProperties(string errorMessage, Icon errorIcon, bool clear = false)
    {
      ErrorMessage = errorMessage;
      ErrorIcon = errorIcon;
      Clear = clear;
    }

    public string ErrorMessage { get; set; }

    public Icon ErrorIcon { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the provider's earlier errors are cleared first.
    /// </summary>
    public bool Clear { get; set; }
  }
}
