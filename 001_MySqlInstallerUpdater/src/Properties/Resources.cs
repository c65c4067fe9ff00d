/*
 * Gives typed access to the update tool's strings and logo, read by name through one
 * ResourceManager over this assembly's embedded resources. Each property looks its entry up again
 * on every call, in Culture, so setting Culture changes every later lookup.
 */
namespace MySql.Installer.Updater.Properties
{
  /// <summary>
  /// A strongly-typed resource class for the strings and images of the update tool.
  /// </summary>
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        // The manager is created on first use and then reused by every property.
        if (object.ReferenceEquals(resourceMan, null))
        {
          // The base name must match the embedded resource's name, or each lookup throws
          // MissingManifestResourceException.
          resourceMan = new global::System.Resources.ResourceManager("MySql.Installer.Updater.Properties.Resources", typeof(Resources).Assembly);
        }

        return resourceMan;
      }
    }

    /// <summary>
    /// While this is null, lookups use the current UI culture.
    /// </summary>
    internal static global::System.Globalization.CultureInfo Culture { get; set; }

    internal static string DownloadErrorContactSupportOrRaiseBugText => ResourceManager.GetString("DownloadErrorContactSupportOrRaiseBugText", Culture);

    internal static string ErrorApplyingUpdateText => ResourceManager.GetString("ErrorApplyingUpdateText", Culture);

    internal static string InstallerTitle => ResourceManager.GetString("InstallerTitle", Culture);

    internal static string MissingCredentials => ResourceManager.GetString("MissingCredentials", Culture);

    /// <summary>
    /// GetObject returns the stored object, which is cast to a Bitmap here; a missing entry gives
    /// null.
    /// </summary>
    internal static System.Drawing.Bitmap MySQLInstallerLogo => (System.Drawing.Bitmap)ResourceManager.GetObject("MySQLInstallerLogo", Culture);

    internal static string SecurityCheckFailText => ResourceManager.GetString("SecurityCheckFailText", Culture);

    internal static string UpdateCancelledText => ResourceManager.GetString("UpdateCancelledText", Culture);

    internal static string WaitForExitQuestionText => ResourceManager.GetString("WaitForExitQuestionText", Culture);

    internal static string WaitForExitTitleText => ResourceManager.GetString("WaitForExitTitleText", Culture);

    internal static string WaitingToExitStatusText => ResourceManager.GetString("WaitingToExitStatusText", Culture);
  }
}
