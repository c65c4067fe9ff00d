/*
 * Drives the server product's configuration wizard end to end. Each test builds a TestServer under
 * a temporary folder and registers it as an installed product through StartController. It then
 * opens a ConfigWizard on the shared UI thread and reads or clicks its controls only through UiRun
 * calls, which marshal onto that thread. The constructor clears the registry, so no product
 * registered by one test reaches the next, and VisiblePanels reports which of the known panels the
 * wizard is showing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Product;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes;
using MySql.Utility.Enums;
using Xunit;

namespace MySql.Installer.Tests
{
  /// <summary>
  /// The server's removal page, started as MySqlInstaller.exe mysql-server &lt;type&gt; starts it.
  /// </summary>
  public class ServerTests
  {
    private const string Password = "s3cret";
    /// <summary>
    /// The order of this array sets the order of names in VisiblePanels' result, which is why the
    /// replica case expects its disclaimer panel before its password panel.
    /// </summary>
    private static readonly string[] Panels = { "RemoveDataDirectoryPanel", "SandboxDisclaimerPanel", "SourceInstanceDisclaimerPanel", "ReplicaInstanceDisclaimerPanel", "ReplicaInstanceCheckPasswordPanel" };

    public ServerTests()
    {
      // xUnit creates a new instance for every test, so this runs before each one.
      Repo.ClearRegistry();
    }

    private static ServerConfigurationController StartController(TestServer server, ConfigurationType type, string topology = null)
    {
      // A null topology registers as Standalone. The folder values point the product at this
      // TestServer's install and data folders.
      Repo.Register("MySQL Server 8.0", ("Version", "8.0.36"), ("Location", server.InstallFolder), ("DataLocation", server.DataFolder), ("Topology", topology ?? "Standalone"));
      return Repo.StartController<ServerConfigurationController>("mysql-server", type);
    }

    /// <summary>
    /// Returns the space-separated names of the visible panels, in Panels order, read on the UI
    /// thread. When only the removal panel shows, the result is "RemoveDataDirectoryPanel"; when
    /// none shows, it is an empty string.
    /// </summary>
    private static string VisiblePanels(Form wizard) => UiRun.Get(wizard, () => string.Join(" ", Panels.Where(name => UiRun.Find<Panel>(wizard, name).Visible)));

    [Fact]
    public void RemoveDeletesTheDataFolderOnlyWhenChecked()
    {
      // Both passes build a fresh server, so a pass that deletes the data folder cannot affect the
      // other pass.
      foreach (var removeData in new[] { true, false })
      {
        using (var server = new TestServer(Password, false))
        {
          var controller = StartController(server, ConfigurationType.Remove);
          var wizard = UiRun.Open(() => new ConfigWizard(controller));
          Assert.Equal("RemoveDataDirectoryPanel", VisiblePanels(wizard));
          UiRun.On(wizard, () =>
          {
            // The box is set and Next is clicked in one Invoke, so the box state is in place
            // before Next acts on it.
            UiRun.Find<CheckBox>(wizard, "RemoveDataDirectoryCheckBox").Checked = removeData;
            UiRun.Find<Button>(wizard, "NextButton").PerformClick();
          });
          // Waits until the controller has built its removal steps and every step marked to
          // execute is complete. Steps with Execute false are skipped by the check.
          UiRun.WaitFor(() => controller.RemoveSteps.Count > 0 && controller.RemoveSteps.All(step => !step.Execute || step.Status == ConfigurationStepStatus.Complete));
          UiRun.On(wizard, wizard.Close);
          Assert.False(Directory.Exists(server.InstallFolder));
          // The data folder must survive exactly when the box was unchecked: with removeData true,
          // Exists must be false.
          Assert.Equal(!removeData, Directory.Exists(server.DataFolder));
          Assert.False(controller.Package.IsInstalled);
        }
      }
    }

    [Fact]
    public void EachTopologyShowsItsDisclaimerAndLinksOpenTheBrowser()
    {
      // One server serves all three passes; only the registered Topology value changes, since
      // Register overwrites it.
      using (var server = new TestServer(Password, false))
      {
        foreach (var (topology, panels, links) in new[]
        {
          ("InnoDbSandbox", "SandboxDisclaimerPanel", new[] { "SandboxDeploymentLinkLabel" }),
          ("InnoDbSource", "SourceInstanceDisclaimerPanel", new[] { "DissolveInnoDbClusterLinkLabel", "ReconfigureInnoDbClusterLinkLabel" }),
          ("InnoDbReplica", "ReplicaInstanceDisclaimerPanel ReplicaInstanceCheckPasswordPanel", new[] { "RemoveInstanceLinkLabel" })
        })
        {
          var log = Environment.GetEnvironmentVariable("XDG_OPEN_LOG");
          // Starts each pass without a log, so the line count below covers only this pass's
          // clicks.
          File.Delete(log);
          var wizard = UiRun.Open(() => new ConfigWizard(StartController(server, ConfigurationType.Upgrade, topology)));
          try
          {
            Assert.Equal(panels, VisiblePanels(wizard));
            foreach (var name in links)
            {
              UiRun.On(wizard, () =>
              {
                var link = UiRun.Find<LinkLabel>(wizard, name);
                // Calls the non-public OnLinkClicked through reflection with the first link. This
                // raises the click handling without needing mouse coordinates.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
              });
            }

            // Waits up to 20 seconds for one logged line per clicked link, for example two lines
            // in the source-instance pass.
            UiRun.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == links.Length, 20);
            Assert.All(File.ReadAllLines(log), address => Assert.StartsWith("https://dev.mysql.com/doc/refman/8.0/en/", address));
          }
          finally
          {
            // Closing in finally runs even when an assertion fails, so a later pass does not find
            // an earlier wizard still open on the shared thread.
            UiRun.On(wizard, wizard.Close);
          }
        }

        var install = StartController(server, ConfigurationType.Install);
        // Single also asserts that the install configuration has exactly one page.
        Assert.False(install.Pages.Single().PageVisible);
      }
    }

    [Fact]
    public void ReplicaUpgradeNeedsACheckedPasswordAndTheWritableBox()
    {
      using (var server = new TestServer(Password, false))
      {
        var controller = StartController(server, ConfigurationType.Upgrade, "InnoDbReplica");
        var wizard = UiRun.Open(() => new ConfigWizard(controller));
        Func<bool> nextEnabled = () => UiRun.Get(wizard, () => UiRun.Find<Button>(wizard, "NextButton").Enabled);
        // Types the password, clicks Check and returns the result label's text, all in one Invoke
        // on the UI thread.
        Func<string, string> check = password => UiRun.Get(wizard, () =>
        {
          UiRun.Find<TextBox>(wizard, "ExistingRootPasswordTextBox").Text = password;
          UiRun.Find<Button>(wizard, "CheckButton").PerformClick();
          return UiRun.Find<Label>(wizard, "ResultLabel").Text;
        });
        try
        {
          // The writable box is checked first, so that only the password check decides Next's
          // state.
          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "SetInstanceAsWritableCheckBox").Checked = true);
          Assert.Equal(ConnectionResultType.WrongPassword.GetDescription(), check("wrong"));
          Assert.False(nextEnabled());
          Assert.Equal(ConnectionResultType.Success.GetDescription(), check(Password));
          // The server was created with running false and must still not be listening after a
          // successful check.
          Assert.False(server.IsRunning);
          Assert.True(nextEnabled());

          // Unchecking the box disables Next even with a checked password.
          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "SetInstanceAsWritableCheckBox").Checked = false);
          Assert.False(nextEnabled());
          UiRun.On(wizard, () => UiRun.Find<CheckBox>(wizard, "SetInstanceAsWritableCheckBox").Checked = true);
          // Editing the password after a check must disable Next again and clear the result label.
          UiRun.On(wizard, () => UiRun.Find<TextBox>(wizard, "ExistingRootPasswordTextBox").Text = Password + "x");
          Assert.False(nextEnabled());
          Assert.Equal(string.Empty, UiRun.Get(wizard, () => UiRun.Find<Label>(wizard, "ResultLabel").Text));

          check(Password);
          UiRun.On(wizard, () => UiRun.Find<Button>(wizard, "NextButton").PerformClick());
          // Both settings must equal the checked password; joining them gives one assertion, with
          // "s3cret s3cret" expected.
          Assert.Equal($"{Password} {Password}", $"{controller.Settings.ExistingRootPassword} {controller.Settings.RootPassword}");
        }
        finally
        {
          UiRun.On(wizard, wizard.Close);
        }
      }
    }
  }
}
