namespace MySql.Utility.Enums
{
  /// <summary>
  /// The authentication plug-in of a server account.
  /// </summary>
  public enum MySqlAuthenticationPluginType
  {
    None,
    Native,
    Sha256,
    CachingSha2
  }
}
