/*
 * Reads two command-line arguments, finds the installed package whose product name or title equals
 * the first, and opens its configuration wizard in the configuration type named by the second. It
 * returns 1 on a wrong argument count, an unparsed type or no matching package with a controller,
 * and returns 0 once the wizard closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Product;
using MySql.Installer.Core.Wizard;
using MySql.Utility.Forms;

namespace MySql.Installer
{
  internal static class Program
  {
    /// <summary>
    /// Starts the configuration of an installed product: MySqlInstaller.exe &lt;product name&gt; &lt;configuration type&gt;
    /// </summary>
    [STAThread]
    private static int Main(string[] args)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      if (args.Length != 2 || !Enum.TryParse(args[1], true, out ConfigurationType configurationType))
      {
        Console.Error.WriteLine("Usage: MySqlInstaller.exe <product name> <configuration type>");
        return 1;
      }

      ProductManager.Load();
      var package = ProductManager.InstalledPackages.FirstOrDefault(p => p.Product.Name == args[0] || p.Product.Title == args[0]);
      var controller = package?.Controller;
      if (controller == null)
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties("MySQL Installer", $"No installed product can be configured as {args[0]}."));
        return 1;
      }

      // The type must be set before SetPages, because pages are kept only when their valid
      // configure types overlap it.
      controller.ConfigurationType = configurationType;
      controller.Init();
      controller.SetPages();
      Application.Run(new ConfigWizard(controller));
      return 0;
    }
  }
}
