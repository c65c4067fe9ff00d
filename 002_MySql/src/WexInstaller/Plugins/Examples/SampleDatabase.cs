/*
 * Holds four settable values with no logic: path, schema file and data file strings, and an
 * installed flag.
 */
namespace WexInstaller.Plugins.Examples
{
  public class SampleDatabase
  {
    public string Path { get; set; }
    public string SchemaFile { get; set; }
    public string DataFile { get; set; }
    public bool Installed { get; set; }
  }
}
