namespace MySql.Installer.Core.Classes
{
  /// <summary>
  /// Holds the My Oracle Support session of this run.
  /// </summary>
  public static class MosSession
  {
    /// <summary>
    /// Gets or sets the token sent on commercial downloads; set when the user gives credentials.
    /// </summary>
    public static string AuthToken { get; set; }
  }
}
