namespace MySql.Utility.Enums
{
  /// <summary>
  /// The kinds of host names a validation takes.
  /// </summary>
  public enum ValidHostNameType
  {
    DomainName,
    IpAddress
  }
}
