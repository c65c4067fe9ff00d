using System.Collections.Generic;
using System.IO;

namespace MySql.Installer.Core.IniFile
{
  /// <summary>
  /// A section of an ini file with its keys in file order.
  /// </summary>
  public class IniSection
  {
    public string Section { get; set; }

    public List<KeyValuePair<string, string>> Keys { get; } = new List<KeyValuePair<string, string>>();
  }

  /// <summary>
  /// Reads an ini file: [section] lines, key = value lines, and # or ; comments.
  /// </summary>
  public class IniFileEngine
  {
    private readonly string _path;

    public IniFileEngine(string path)
    {
      _path = path;
    }

    public List<IniSection> Sections { get; } = new List<IniSection>();

    public IniFileEngine Load()
    {
      Sections.Clear();
      IniSection current = null;
      foreach (var rawLine in File.ReadAllLines(_path))
      {
        var line = rawLine.Trim();
        if (line.Length == 0 || line[0] == '#' || line[0] == ';')
        {
          continue;
        }

        if (line[0] == '[' && line.EndsWith("]"))
        {
          current = new IniSection { Section = line.Substring(1, line.Length - 2).Trim() };
          Sections.Add(current);
          continue;
        }

        var separator = line.IndexOf('=');
        current?.Keys.Add(separator < 0
          ? new KeyValuePair<string, string>(line, null)
          : new KeyValuePair<string, string>(line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim()));
      }

      return this;
    }
  }
}
