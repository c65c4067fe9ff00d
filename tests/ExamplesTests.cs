/*
 * Drives the samples configuration end to end through its wizard. Each test registers fake
 * installed products with Repo and starts an ExamplesConfigurationController as the command line
 * would. It then opens a ConfigWizard and works its controls by name through UiRun. The assertions
 * read the compatible-servers list, the Next and Check buttons, the controller's state and steps,
 * and the databases left in the test servers. Server rows are matched by product title and
 * version, so the 8.4 server registered in some tests serves as the incompatible case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Product;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Examples;
using MySql.Installer.Plugins.Server;
using Xunit;

namespace MySql.Installer.Tests
{
  /// <summary>
  /// The samples configuration, started as MySqlInstaller.exe examples Install starts it.
  /// </summary>
  public class ExamplesTests
  {
    /// <summary>
    /// The running test servers are created with this root password, and it is typed into the
    /// wizard. The last test adds a trailing space to it to show the password is used exactly as
    /// typed.
    /// </summary>
    private const string Password = "s3cret";

    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from a cleared registry
    /// holding only the samples product. That product's Sample Databases entry points at the
    /// samples data folder.
    /// </summary>
    public ExamplesTests()
    {
      Repo.ClearRegistry();
      Repo.Register("Samples and Examples 8.0", ("Version", "8.0.36"), ("Location", Repo.NewTempFolder()), ("Sample Databases", Repo.Data("samples")));
    }

    /// <summary>
    /// Location and DataLocation come from the TestServer, so the controller looks for the binaries
    /// and my.ini of that exact server.
    /// </summary>
    private static void RegisterServer(string title, string version, TestServer server) =>
      Repo.Register(title, ("Version", version), ("Location", server.InstallFolder), ("DataLocation", server.DataFolder));

    private static ExamplesConfigurationController StartController() => Repo.StartController<ExamplesConfigurationController>("examples", ConfigurationType.Install);

    /// <summary>
    /// Simulates the user typing an account and password and pressing Check. Every status assertion
    /// after this reads the outcome of that connection attempt.
    /// </summary>
    private static void Check(Form wizard, string password)
    {
      UiRun.On(wizard, () =>
      {
        UiRun.Find<TextBox>(wizard, "ExistingUserTextBox").Text = "root";
        UiRun.Find<TextBox>(wizard, "ExistingRootPasswordTextBox").Text = password;
        UiRun.Find<Button>(wizard, "CheckButton").PerformClick();
      });
    }

    /// <summary>
    /// Column 5 of each row is the connection status cell. Its text changes from the running state,
    /// such as Running or Stopped, to the outcome of Check.
    /// </summary>
    private static List<string> Statuses(Form wizard) =>
      UiRun.Get(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items.Cast<ListViewItem>().Select(item => item.SubItems[5].Text).ToList());

    [Fact]
    public void SampleDatabasesAreCreatedInTheCheckedCompatibleServers()
    {
      // Three servers are used: a running one and a stopped one, both 8.0, and a stopped 8.4 one.
      // Only the two 8.0 servers are expected to be listed.
      using (var running = new TestServer(Password, true))
      using (var stopped = new TestServer(Password, false))
      using (var otherVersion = new TestServer(Password, false))
      {
        RegisterServer("MySQL Server 8.0", "8.0.36", running);
        RegisterServer("MySQL Server 8.0 (x86)", "8.0.35", stopped);
        RegisterServer("MySQL Server 8.4", "8.4.0", otherVersion);
        var controller = StartController();
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        try
        {
          var rows = UiRun.Get(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items.Cast<ListViewItem>()
            .Select(item => $"{item.Checked}|{item.SubItems[1].Text}|{item.SubItems[2].Text}|{item.SubItems[4].Text}|{item.SubItems[5].Text}").ToList());
          // The 8.4 server does not appear at all. The running server starts checked and the
          // stopped one unchecked.
          Assert.Equal(new[] { $"True|MySQL Server 8.0.36|{running.Port}|Standalone Server|Running", $"False|MySQL Server 8.0.35|{stopped.Port}|Standalone Server|Stopped" }, rows);

          // Checking the second row makes Check test both servers, including the stopped one.
          UiRun.On(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items[1].Checked = true);
          Check(wizard, "wrong");
          Assert.Equal(new[] { "Connection failed.", "Connection failed." }, Statuses(wizard));
          // A failed check on any checked server keeps Next disabled.
          Assert.False(UiRun.Get(wizard, () => UiRun.Find<Button>(wizard, "NextButton").Enabled));

          Check(wizard, Password);
          Assert.Equal(new[] { "Connection succeeded.", "Connection succeeded." }, Statuses(wizard));
          // The stopped server is still down after a successful check, so checking must not leave
          // it running.
          Assert.False(stopped.IsRunning);
          UiRun.On(wizard, () => UiRun.Find<Button>(wizard, "NextButton").PerformClick());
          // The wait ends on either final state, so an error fails the next assertion instead of
          // waiting out the full limit of 180.
          UiRun.WaitFor(() => controller.CurrentState == ConfigState.ConfigurationComplete || controller.CurrentState == ConfigState.ConfigurationError, 180);
          Assert.Equal(ConfigState.ConfigurationComplete, controller.CurrentState);
          Assert.True(controller.ConfigurationSteps.All(step => step.Status == ConfigurationStepStatus.Complete));
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }

        // GROUP_CONCAT ordered by id joins the three sample rows with spaces. This proves the
        // samples were loaded into the server that was running.
        Assert.Equal("Lisbon Oslo Quito", running.Sql(Password, "SELECT GROUP_CONCAT(name ORDER BY id SEPARATOR ' ') FROM tiny.city"));
        Assert.False(stopped.IsRunning);
        // The stopped server is started by hand from its own my.ini, in the background and with
        // its output discarded, only to inspect its data. Before that, the test checks that
        // configuring left it stopped.
        Repo.Run("bash", $"-c \"'{stopped.InstallFolder}/bin/mysqld.exe' --defaults-file='{stopped.DataFolder}/my.ini' >/dev/null 2>&1 &\"");
        // The first check alone is not enough. The loop also waits until a TCP login with the root
        // password succeeds before querying.
        UiRun.WaitFor(() => stopped.IsRunning && Repo.Run("mariadb", $"--protocol=TCP -h127.0.0.1 -P{stopped.Port} -uroot -p{Password} -e \"select 1\"").ExitCode == 0);
        // Three rows show the samples were also created in the server that was stopped when the
        // wizard ran.
        Assert.Equal("3", stopped.Sql(Password, "SELECT COUNT(*) FROM tiny.city"));
      }
    }

    [Fact]
    public void ReadOnlyServerIsShownYellowAndNotKept()
    {
      using (var server = new TestServer(Password, true))
      {
        RegisterServer("MySQL Server 8.0", "8.0.36", server);
        // The server is made read-only before the wizard opens, so the check can connect but has
        // to reject the instance.
        server.Sql(Password, "SET GLOBAL read_only = 1");
        var controller = StartController();
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        try
        {
          Check(wizard, Password);
          Assert.Equal(new[] { "The instance is read-only." }, Statuses(wizard));
          Assert.Equal(Color.Yellow, UiRun.Get(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items[0].SubItems[5].BackColor));
          // The rejected instance must not be kept among the controller's local server instances.
          // With none left, Next stays disabled.
          Assert.Empty(controller.LocalServerInstances);
          Assert.False(UiRun.Get(wizard, () => UiRun.Find<Button>(wizard, "NextButton").Enabled));
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }
      }
    }

    [Fact]
    public void NoCompatibleServerShowsTheErrorAndLeavesCheckDisabled()
    {
      using (var otherVersion = new TestServer(Password, false))
      {
        RegisterServer("MySQL Server 8.4", "8.4.0", otherVersion);
        var controller = StartController();
        var checkEnabled = true;
        var run = new UiRun();
        // The callback passed as whileRunning reads CheckButton.Enabled from inside the wizard's
        // message loop and then closes the form, which ends Application.Run.
        run.Run(() => Application.Run(new ConfigWizard(controller)), whileRunning: form => form.Invoke((Action)(() =>
        {
          checkEnabled = UiRun.Find<Button>(form, "CheckButton").Enabled;
          form.Close();
        })));
        // Assert.Single requires exactly one dialog text to have been captured while the wizard
        // ran, and it must name the missing compatible server.
        Assert.Contains("No installed server is compatible", Assert.Single(run.DialogTexts));
        Assert.False(checkEnabled);
      }
    }

    [Fact]
    public void ConfiguredRootPasswordIsPrefilledOnlyWhenTheCheckedServersShareIt()
    {
      using (var first = new TestServer(Password, true))
      using (var second = new TestServer(Password, false))
      {
        RegisterServer("MySQL Server 8.0", "8.0.36", first);
        RegisterServer("MySQL Server 8.0 (x86)", "8.0.35", second);
        var controller = StartController();
        // Each server's configuration controller gets its own root password, "first" for the 8.0
        // server and "second" for the x86 one. Only a password shared by every checked server
        // should be prefilled.
        foreach (var package in ProductManager.InstalledPackages.Where(p => p.Product.IsServer))
        {
          ((ServerConfigurationController)package.Controller).Settings.RootPassword = package.Product.Title == "MySQL Server 8.0" ? "first" : "second";
        }

        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        Func<string> credentials = () => UiRun.Get(wizard, () => UiRun.Find<TextBox>(wizard, "ExistingUserTextBox").Text + "|" + UiRun.Find<TextBox>(wizard, "ExistingRootPasswordTextBox").Text);
        try
        {
          UiRun.On(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items[1].Checked = true);
          // With both servers checked, their passwords differ, so the user name and password boxes
          // stay empty.
          Assert.Equal("|", credentials());
          UiRun.On(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items[1].Checked = false);
          // With only the first server checked, its user root and password "first" are filled in.
          Assert.Equal("root|first", credentials());
          UiRun.On(wizard, () => UiRun.Find<TextBox>(wizard, "ExistingUserTextBox").Text = "admin");
          UiRun.On(wizard, () => UiRun.Find<ListView>(wizard, "CompatibleServersListView").Items[1].Checked = true);
          // A user name typed by hand survives checking the second server again, and the password
          // box still holds "first".
          Assert.Equal("admin|first", credentials());
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }
      }
    }

    [Fact]
    public void PasswordIsCheckedAsTypedAndNoSamplesFoundLeavesNothingToRun()
    {
      // The server's real password ends with a space, so a trimmed password would fail the check.
      using (var server = new TestServer(Password + " ", true))
      {
        RegisterServer("MySQL Server 8.0", "8.0.36", server);
        // The samples product is registered again, now with an empty folder as its Sample
        // Databases. The configuration must then finish with nothing to load.
        Repo.Register("Samples and Examples 8.0", ("Sample Databases", Repo.NewTempFolder()));
        var controller = StartController();
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        try
        {
          Check(wizard, Password + " ");
          Assert.Equal(new[] { "Connection succeeded." }, Statuses(wizard));
          UiRun.On(wizard, () => UiRun.Find<Button>(wizard, "NextButton").PerformClick());
          // Next copies the password into the controller's settings with the trailing space
          // intact.
          Assert.Equal(Password + " ", controller.Settings.Password);
          UiRun.WaitFor(() => controller.CurrentState == ConfigState.ConfigurationComplete || controller.CurrentState == ConfigState.ConfigurationError);
          Assert.Equal(ConfigState.ConfigurationComplete, controller.CurrentState);
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }
      }
    }

    [Fact]
    public void StepTimeoutsGrowWithTheInstanceCount()
    {
      using (var server = new TestServer(Password, false))
      {
        RegisterServer("MySQL Server 8.0", "8.0.36", server);
        var controller = StartController();
        var serverController = (ServerConfigurationController)ProductManager.InstalledPackages.First(p => p.Product.IsServer).Controller;
        controller.UpdateConfigStepsTimeouts();
        // These are the normal times of the four steps before any instance is added to
        // LocalServerInstances.
        Assert.Equal(new[] { 10, 5, 90, 5 }, controller.ConfigurationSteps.Select(step => step.NormalTime));
        controller.LocalServerInstances.AddRange(Enumerable.Range(0, 3).Select(i => serverController.GetInstalledLocalServerInstance()));
        controller.UpdateConfigStepsTimeouts();
        // After three instances are added, the first step stays at 10 while the other three are
        // three times their earlier values: 5 becomes 15 and 90 becomes 270.
        Assert.Equal(new[] { 10, 15, 270, 15 }, controller.ConfigurationSteps.Select(step => step.NormalTime));
      }
    }
  }
}
