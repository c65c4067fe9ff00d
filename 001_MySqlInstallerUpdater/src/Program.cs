/*
 * Reads the update tool's command line and opens its main form with the address, an optional hash
 * and a commercial flag; with no arguments it prints the usage and exits.
 */
using System;
using System.Windows.Forms;

namespace MySql.Installer.Updater
{
  internal static class Program
  {
    /// <summary>
    /// Starts the update tool: MySqlInstallerUpdater.exe &lt;url&gt; [&lt;hash&gt;] [commercial]
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.Error.WriteLine("Usage: MySqlInstallerUpdater.exe <url> [<hash>] [commercial]");
        return;
      }

      var isCommercial = Array.Exists(args, arg => arg.Equals("commercial", StringComparison.OrdinalIgnoreCase));
      // With "url commercial" the hash is null, and with "url abc commercial" it is abc.
      var hash = args.Length > 1 && !args[1].Equals("commercial", StringComparison.OrdinalIgnoreCase) ? args[1] : null;
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new MainForm(args[0], hash, isCommercial));
    }
  }
}
