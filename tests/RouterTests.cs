/*
 * Tests the router configuration through its controller and the RouterConfigurationPage. The
 * constructor gives each test a fresh install folder with an executable mysqlrouter.exe in bin,
 * registers it as MySQL Router 8.0, and removes any configuration folder left under
 * CommonApplicationData. The tests then cover the page's defaults and validation, the reading of
 * mysqlrouter.conf and its dynamic state file, and the configuration, upgrade and remove steps.
 * Service state is checked and cleaned up with sc.exe, and Dispose deletes the MySQLRouter service
 * after every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Product;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Router;
using MySql.Utility.Classes;
using MySql.Utility.Enums;
using Xunit;

namespace MySql.Installer.Tests
{
  /// <summary>
  /// The router configuration, started as MySqlInstaller.exe mysql-router &lt;type&gt; starts it.
  /// </summary>
  public class RouterTests : IDisposable
  {
    private const string Password = "s3cret";
    /// <summary>
    /// This field initializer runs for every test instance, so no test shares an install folder
    /// with another.
    /// </summary>
    private readonly string _installFolder = Repo.NewTempFolder();

    public RouterTests()
    {
      Repo.ClearRegistry();
      Directory.CreateDirectory(Path.Combine(_installFolder, "bin"));
      File.Copy(Path.Combine(Repo.Root, "stubs", "router", "mysqlrouter.exe"), Path.Combine(_installFolder, "bin", "mysqlrouter.exe"));
      // A copied file does not keep its execute permission, and the steps need to run
      // mysqlrouter.exe as a program.
      Repo.Run("chmod", $"+x \"{Path.Combine(_installFolder, "bin", "mysqlrouter.exe")}\"");
      Repo.Register("MySQL Router 8.0", ("Version", "8.0.36"), ("Location", _installFolder));
      // The controller reads and writes its configuration in this fixed folder. Deleting it first
      // keeps a mysqlrouter.conf from an earlier test from feeding Reconfigure or Upgrade.
      ConfigDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MySQL", "MySQL Router 8.0");
      if (Directory.Exists(ConfigDirectory))
      {
        Directory.Delete(ConfigDirectory, true);
      }
    }

    private string ConfigDirectory { get; }

    private static RouterController StartController(ConfigurationType type) => Repo.StartController<RouterController>("mysql-router", type);

    /// <summary>
    /// Returns the raw sc.exe output, which the tests search for RUNNING.
    /// </summary>
    private static string ServiceState() => Repo.Run("sc.exe", "query MySQLRouter").Output;

    /// <summary>
    /// Assigning Text does not raise Validated. With validated set, the protected
    /// Control.OnValidated is invoked through reflection, as if focus had left the box. The classic
    /// read-write port box needs this to fill in the following ports.
    /// </summary>
    private static void SetText(Form wizard, string name, string text, bool validated = false) => UiRun.On(wizard, () =>
    {
      var textBox = UiRun.Find<TextBox>(wizard, name);
      textBox.Text = text;
      if (validated)
      {
        typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(textBox, new object[] { EventArgs.Empty });
      }
    });

    /// <summary>
    /// Returns null while the label is hidden, so null means the page shows no error for that
    /// field.
    /// </summary>
    private static string ErrorOf(Form wizard, string name) => UiRun.Get(wizard, () => UiRun.Find<Label>(wizard, name).Visible ? UiRun.Find<Label>(wizard, name).Text : null);

    /// <summary>
    /// Sets the password, presses the test button, then reads the private
    /// SeedInstanceConnectionErrorProvider of the page found by name. The result is the error text
    /// attached to the button, which is empty when ErrorProvider holds none for it.
    /// </summary>
    private static string TestConnection(Form wizard, string password)
    {
      SetText(wizard, "ClusterPasswordTextBox", password);
      return UiRun.Get(wizard, () =>
      {
        var button = UiRun.Find<Button>(wizard, "TestSeedInstanceConnectionButton");
        button.PerformClick();
        var provider = (ErrorProvider)typeof(RouterConfigurationPage).GetField("SeedInstanceConnectionErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard.Controls.Find("RouterConfigurationPage", true)[0]);
        return provider.GetError(button);
      });
    }

    [Fact]
    public void NewConfigurationPageShowsDefaultsValidatesAndTestsTheSeedConnection()
    {
      using (var server = new TestServer(Password, true))
      {
        var controller = StartController(ConfigurationType.New);
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        try
        {
          var fields = new[] { "ClusterPortTextBox", "ClusterUsernameTextBox", "ClassicReadWritePortTextBox", "ClassicReadOnlyPortTextBox", "XProtocolReadWritePortTextBox", "XProtocolReadOnlyPortTextBox" };
          // The defaults are cluster port 3306, user root and router ports 6446 to 6449. The host
          // name box stays disabled until the InnoDB Cluster option is checked.
          Assert.Equal("3306 root 6446 6447 6448 6449 False", UiRun.Get(wizard, () => string.Join(" ", fields.Select(name => UiRun.Find<TextBox>(wizard, name).Text)) + " " + UiRun.Find<TextBox>(wizard, "ClusterHostnameTextBox").Enabled));

          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "ConfigureForInnoDbClusterCheckBox").Checked = true);
          Assert.True(UiRun.Get(wizard, () => UiRun.Find<TextBox>(wizard, "ClusterHostnameTextBox").Enabled));
          SetText(wizard, "ClusterHostnameTextBox", "bad host!");
          // 70000 is above 65535, the largest port number, so the port label shows the range
          // error.
          SetText(wizard, "ClusterPortTextBox", "70000");
          SetText(wizard, "ClusterUsernameTextBox", "");
          Assert.Equal("The host name or IP address is not valid.", ErrorOf(wizard, "ClusterHostnameErrorLabel"));
          Assert.Equal("The port number must be a number between 1 and 65535.", ErrorOf(wizard, "ClusterPortErrorLabel"));
          Assert.Equal("A user name is required.", ErrorOf(wizard, "ClusterUsernameErrorLabel"));

          SetText(wizard, "ClassicReadWritePortTextBox", "7001", validated: true);
          // Validating 7001 in the classic read-write box fills the other three ports with the
          // next numbers, 7002, 7003 and 7004.
          Assert.Equal("7001 7002 7003 7004", UiRun.Get(wizard, () => string.Join(" ", fields.Skip(2).Select(name => UiRun.Find<TextBox>(wizard, name).Text))));

          SetText(wizard, "ClusterHostnameTextBox", "localhost");
          SetText(wizard, "ClusterPortTextBox", server.Port.ToString());
          SetText(wizard, "ClusterUsernameTextBox", "root");
          Assert.Null(ErrorOf(wizard, "ClusterHostnameErrorLabel"));
          Assert.Equal(ConnectionResultType.WrongPassword.GetDescription(), TestConnection(wizard, "wrong"));
          // With the right password the connection succeeds. The test server is not the primary
          // member of a cluster, so it is still refused as the seed instance and Next stays
          // disabled.
          Assert.Equal("The server is not the primary member of an InnoDB Cluster, so it cannot be used as the seed instance.", TestConnection(wizard, Password));
          Assert.False(UiRun.Get(wizard, () => UiRun.Find<Button>(wizard, "NextButton").Enabled));

          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "ConfigureForInnoDbClusterCheckBox").Checked = false);
          // With the cluster option unchecked, Finish skips configuration. Finish can dispose the
          // wizard, which is why the finally block checks IsDisposed.
          UiRun.On(wizard, () => UiRun.Find<Button>(wizard, "FinishButton").PerformClick());
          Assert.Equal(ConfigState.ConfigurationSkipped, controller.CurrentState);
        }
        finally
        {
          if (!wizard.IsDisposed)
          {
            UiRun.On(wizard, wizard.Close);
          }
        }
      }
    }

    [Fact]
    public void SettingsAreReadFromTheConfigurationFileAndItsDynamicState()
    {
      Directory.CreateDirectory(ConfigDirectory);
      var configuration = Path.Combine(ConfigDirectory, "mysqlrouter.conf");
      File.WriteAllText(configuration, "[DEFAULT]\nname=system\n\n[metadata_cache:prod]\nbootstrap_server_addresses=mysql://seed.example.com:3310,mysql://other.example.com:3320\n\n[routing:prod_bootstrap_rw]\nbind_port=7001\n[routing:prod_bootstrap_ro]\nbind_port=7002\n[routing:prod_bootstrap_x_rw]\nbind_port=7003\n[routing:prod_bootstrap_x_ro]\nbind_port=7004\n");
      var settings = StartController(ConfigurationType.Reconfigure).Settings;
      // The first file has no dynamic state. The host and port come from the first
      // bootstrap_server_addresses entry, the user falls back to root, and the four ports come
      // from the bind_port of each routing section.
      Assert.Equal("True seed.example.com 3310 root 7001 7002 7003 7004", $"{settings.ConfigureRouter} {settings.Uri} {settings.Port} {settings.Username} {settings.ClassicRwPort} {settings.ClassicRoPort} {settings.XProtocolRwPort} {settings.XProtocolRoPort}");

      var dynamicState = Path.Combine(ConfigDirectory, "state.json");
      File.WriteAllText(dynamicState, "{\"cluster-metadata-servers\": [\"mysql://state.example.com:3330\"]}");
      // dynamic_state names a JSON file whose cluster-metadata-servers entry takes precedence over
      // bootstrap_server_addresses. With no routing sections, the classic read-write port falls
      // back to 6446.
      File.WriteAllText(configuration, $"[DEFAULT]\ndynamic_state={dynamicState}\n\n[metadata_cache:prod]\nbootstrap_server_addresses=mysql://seed.example.com:3310\n");
      settings = StartController(ConfigurationType.Reconfigure).Settings;
      Assert.Equal("state.example.com 3330 6446", $"{settings.Uri} {settings.Port} {settings.ClassicRwPort}");
    }

    [Fact]
    public void StepsReplaceTheServiceBootstrapAndStartTheRouter()
    {
      using (var server = new TestServer(Password, true))
      {
        // An existing MySQLRouter service is created first, so the steps have to replace a service
        // that is already there.
        var oldService = Repo.Run("sc.exe", $"create MySQLRouter binPath= \"\\\"{_installFolder}/bin/mysqlrouter.exe\\\" -c /dev/null\"");
        Assert.True(oldService.ExitCode == 0, oldService.Output);
        var controller = StartController(ConfigurationType.New);
        var page = (RouterConfigurationPage)controller.Pages.Single();
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        try
        {
          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "ConfigureForInnoDbClusterCheckBox").Checked = true);
          SetText(wizard, "ClusterHostnameTextBox", "localhost");
          SetText(wizard, "ClusterPortTextBox", server.Port.ToString());
          SetText(wizard, "ClusterPasswordTextBox", "wrong");
          // page.Next accepts a wrong password, since it does not test the connection. The failure
          // only shows up when the steps run.
          Assert.True(UiRun.Get(wizard, page.Next));
          controller.UpdateConfigurationSteps();
          Assert.Equal(new[] { true, true, true }, controller.ConfigurationSteps.Select(step => step.Execute));
          Assert.False(controller.Configure());
          // With the wrong password, the first step completes, the second fails and the third
          // never starts. Configure returns false.
          Assert.Equal(new[] { ConfigurationStepStatus.Complete, ConfigurationStepStatus.Failed, ConfigurationStepStatus.NotStarted }, controller.ConfigurationSteps.Select(step => step.Status).ToArray());
          Assert.Contains("Unable to connect to the metadata server", string.Join("\n", new[] { Repo.Run("cat", MySql.Utility.Classes.Logging.Logger.LogFile).Output }));

          SetText(wizard, "ClusterPasswordTextBox", Password);
          Assert.True(UiRun.Get(wizard, page.Next));
          controller.UpdateConfigurationSteps();
          // Running the steps again with the right password succeeds. The file and service
          // assertions below check their result.
          Assert.True(controller.Configure());
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }

        Assert.Contains($"bootstrap_server_addresses=mysql://localhost:{server.Port}", File.ReadAllText(Path.Combine(ConfigDirectory, "mysqlrouter.conf")));
        Assert.Contains("RUNNING", ServiceState());
        Repo.Run("sc.exe", "delete MySQLRouter");
      }
    }

    [Fact]
    public void UpgradeRunsTheStepsFromTheExistingConfiguration()
    {
      // The server has an empty root password. The upgrade steps take the connection from the
      // existing file without asking for one.
      using (var server = new TestServer(string.Empty, true))
      {
        Directory.CreateDirectory(ConfigDirectory);
        File.WriteAllText(Path.Combine(ConfigDirectory, "mysqlrouter.conf"), $"[metadata_cache:bootstrap]\nbootstrap_server_addresses=mysql://localhost:{server.Port}\n[routing:bootstrap_rw]\nbind_port=7101\n");
        var controller = StartController(ConfigurationType.Upgrade);
        // Upgrade shows no pages, so opening the wizard is enough to start the steps.
        Assert.Empty(controller.Pages);
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        UiRun.WaitFor(() => controller.CurrentState == ConfigState.ConfigurationComplete || controller.CurrentState == ConfigState.ConfigurationError, 60);
        UiRun.On(wizard, wizard.Close);
        Assert.Equal(ConfigState.ConfigurationComplete, controller.CurrentState);
        // The bind_port of the existing file survives the upgrade.
        Assert.Contains("bind_port=7101", File.ReadAllText(Path.Combine(ConfigDirectory, "mysqlrouter.conf")));
        Assert.Contains("RUNNING", ServiceState());
        Repo.Run("sc.exe", "delete MySQLRouter");
      }
    }

    [Fact]
    public void BootstrapErrorOutputLongerThanThePipeFailsTheStep()
    {
      // The router is replaced by a script that writes 3000 error lines to standard error before
      // printing to standard output and exiting with 1. Each line is about 30 bytes, so about 90
      // KB in all.
      File.WriteAllText(Path.Combine(_installFolder, "bin", "mysqlrouter.exe"), "#!/bin/bash\nfor i in $(seq 3000); do echo \"Error: bootstrap log line $i\" >&2; done\necho started\nexit 1\n");
      var controller = StartController(ConfigurationType.New);
      controller.Settings.ConfigureRouter = true;
      controller.UpdateConfigurationSteps();
      var errors = new System.Collections.Generic.List<string>();
      controller.StatusReported += (text, isError) => { if (isError) errors.Add(text); };
      var run = System.Threading.Tasks.Task.Run(() => controller.Configure());
      // Configure runs on a task with a 30000 ms limit, so a step that blocks on its output makes
      // the test fail instead of hanging.
      Assert.True(run.Wait(30000), "The bootstrap step did not end.");
      Assert.False(run.Result);
      // Exactly one error status must be reported, and it must hold the last line written, so the
      // whole error output has to be read.
      Assert.Contains("bootstrap log line 3000", Assert.Single(errors));
    }

    [Fact]
    public void RemoveDeletesTheProductFolderAndKey()
    {
      var controller = StartController(ConfigurationType.Remove);
      var wizard = UiRun.Open(() => new ConfigWizard(controller));
      // Remove shows no page to wait on, so the test waits until the install folder is gone before
      // closing the wizard.
      UiRun.WaitFor(() => !Directory.Exists(_installFolder), 60);
      UiRun.On(wizard, wizard.Close);
      // Of the three remove steps, only the second runs for this product.
      Assert.Equal(new[] { false, true, false }, controller.RemoveSteps.Select(step => step.Execute));
      // The product list is loaded again from the registry to show the product's key was removed
      // too.
      ProductManager.Load();
      Assert.DoesNotContain(ProductManager.InstalledPackages, p => p.Product.Name == "mysql-router");
    }

    /// <summary>
    /// Deletes the service after every test, including one that failed before its own cleanup, so
    /// no MySQLRouter service carries over into the next test.
    /// </summary>
    public void Dispose() => Repo.Run("sc.exe", "delete MySQLRouter");
  }
}
