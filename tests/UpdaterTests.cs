/*
 * Runs the update tool against a local TestWebServer and checks what it installs, which dialogs it
 * shows and what it sends. The constructor builds sample.msi with wixl in a fresh folder and
 * points MSIEXEC_INSTALL_ROOT at an installed subfolder, which Installed then searches. Five tests
 * call Start inside UiRun.Run, which answers each modal dialog and records its text. Two tests
 * launch the tool as its own mono process and drive its windows with xdotool. KillAndFail ends any
 * process that outlives its wait.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Installer.Updater;
using Xunit;

namespace MySql.Installer.Tests
{
  /// <summary>
  /// The update tool, started as its users start it: MySqlInstallerUpdater.exe url [hash] [commercial].
  /// </summary>
  public class UpdaterTests
  {
    /// <summary>
    /// A new folder for each test instance, so every test has its own package and install root.
    /// </summary>
    private readonly string _folder = Repo.NewTempFolder();
    private readonly string _package;
    private readonly string _installRoot;

    public UpdaterTests()
    {
      // Installed later looks for a file with this name under the install root.
      File.Copy(Repo.Data("readme.txt"), Path.Combine(_folder, "readme.txt"));
      // The working directory is _folder, so the relative output sample.msi lands there.
      var result = Repo.Run("wixl", $"-o sample.msi \"{Repo.Data("sample.wxs")}\"", _folder);
      Assert.True(result.ExitCode == 0, result.Output);
      _package = Path.Combine(_folder, "sample.msi");
      _installRoot = Path.Combine(_folder, "installed");
      // The variable is process-wide; each test's constructor resets it to that test's own folder.
      Environment.SetEnvironmentVariable("MSIEXEC_INSTALL_ROOT", _installRoot);
    }

    /// <summary>
    /// Invokes the tool's entry point on the calling thread; inside UiRun.Run, that is the shared
    /// UI thread.
    /// </summary>
    private static void Start(params string[] args) => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args });

    private static string Sha256(string file) => MySql.Utility.Classes.Utilities.GetSha256HashUsingHashingKey(file);

    /// <summary>
    /// False while the root does not exist; true once a readme.txt exists anywhere below it.
    /// </summary>
    private bool Installed => Directory.Exists(_installRoot) && Directory.GetFiles(_installRoot, "readme.txt", SearchOption.AllDirectories).Any();

    [Fact]
    public void VerifiedPackageIsInstalledAfterTheRunningInstallerIsEnded()
    {
      var fakeInstaller = Path.Combine(_folder, "MySQLInstaller");
      // A copy of sleep named MySQLInstaller, so a process of that name is running while the tool
      // works.
      File.Copy("/bin/sleep", fakeInstaller);
      Repo.Run("chmod", $"+x \"{fakeInstaller}\"");
      var running = Process.Start(fakeInstaller, "120");
      var progress = 0;
      // Pausing 5 ms after each 4096-byte chunk spreads the download over several progress
      // updates.
      using (var server = new TestWebServer(TestWebServer.ServeFile(_package, 5)))
      {
        var run = new UiRun();
        // On the non-modal main form, keeps the highest progress bar value seen, counting 0 when
        // the form has no bar.
        run.Run(() => Start(server.Url + "sample.msi", Sha256(_package)), whileRunning: form => form.Invoke((Action)(() =>
          progress = Math.Max(progress, form.Controls.OfType<ProgressBar>().FirstOrDefault()?.Value ?? 0))));
        Assert.Empty(run.DialogTexts);
      }

      Assert.Equal(100, progress);
      // The sleep process must end within 5 seconds of the run, long before its own 120 seconds.
      // Otherwise KillAndFail kills it and returns false, which fails the assertion.
      Assert.True(running.WaitForExit(5000) || KillAndFail(running));
      // Installation may complete after the run returns, so this polls for up to 20 seconds.
      UiRun.WaitFor(() => Installed, 20);
      Assert.Contains("installed", File.ReadAllText(Path.Combine(_installRoot, "msiexec.log")));
    }

    [Fact]
    public void WrongHashFailsTheSecurityCheck()
    {
      using (var server = new TestWebServer(TestWebServer.ServeFile(_package)))
      {
        var run = new UiRun();
        // 64 characters, the length of a SHA-256 hex string, that do not match the package's hash.
        run.Run(() => Start(server.Url + "sample.msi", new string('0', 64)));
        // Single also requires that exactly one dialog was answered.
        Assert.Contains("security check", Assert.Single(run.DialogTexts));
      }

      Assert.False(Installed);
    }

    [Fact]
    public void ErrorPageFromTheServerShowsItsMessage()
    {
      var page = Path.Combine(_folder, "error.xml");
      // The server answers with this XML error body instead of a package.
      File.WriteAllText(page, "<?xml version=\"1.0\"?>\n<error>\n<message>The token has expired.</message>\n</error>\n");
      using (var server = new TestWebServer(TestWebServer.ServeFile(page)))
      {
        var run = new UiRun();
        run.Run(() => Start(server.Url + "sample.msi"));
        Assert.Contains("The token has expired.", Assert.Single(run.DialogTexts));
      }

      Assert.False(Installed);
    }

    [Fact]
    public void MissingFileShowsTheDownloadError()
    {
      // The handler only sets status 404; the server thread then closes the response with an empty
      // body.
      using (var server = new TestWebServer(context => context.Response.StatusCode = 404))
      {
        var run = new UiRun();
        run.Run(() => Start(server.Url + "missing.msi"));
        Assert.Contains("could not be downloaded", Assert.Single(run.DialogTexts));
      }
    }

    [Fact]
    public void CancelDuringASlowDownloadClosesTheTool()
    {
      using (var server = new TestWebServer(TestWebServer.ServeFile(_package, 1500)))
      {
        // A separate process gives the tool a real top-level window that xdotool can find by its
        // title.
        var process = Process.Start(new ProcessStartInfo("mono", $"\"{typeof(MainForm).Assembly.Location}\" {server.Url}sample.msi") { UseShellExecute = false });
        // At 1500 ms per chunk, the download is still far from finished once the first request
        // arrives.
        UiRun.WaitFor(() => server.Requests.Count > 0, 20);
        // The Cancel button's middle, in the window's own coordinates.
        var clicked = Repo.Run("xdotool", "search --sync --onlyvisible --maxdepth 1 --name \"^MySQL Installer Update Tool$\" mousemove --window %1 481 121 click 1");
        Assert.True(clicked.ExitCode == 0, clicked.Output);
        // The tool must exit within 10 seconds of the click, or it is killed and the test fails.
        Assert.True(process.WaitForExit(10000) || KillAndFail(process));
      }

      Assert.False(Installed);
    }

    [Fact]
    public void CommercialDownloadSendsTheTokenAndInstallsThePackageFromTheZip()
    {
      var zip = Path.Combine(_folder, "commercial.zip");
      using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
      {
        // The zip holds the msi, while the hash passed below is the msi's own.
        archive.CreateEntryFromFile(_package, "commercial.msi");
      }

      using (var server = new TestWebServer(TestWebServer.ServeFile(zip)))
      {
        // Answer fills the credentials dialog and presses OK instead of closing it.
        var run = new UiRun
        {
          Answer = form =>
          {
            UiRun.Find<TextBox>(form, "UserNameTextBox").Text = "support-user";
            UiRun.Find<TextBox>(form, "PasswordTextBox").Text = "support-password";
            UiRun.Find<Button>(form, "OkButton").PerformClick();
          }
        };
        run.Run(() => Start(server.Url + "commercial.zip", Sha256(_package), "commercial"));
        Assert.Contains("My Oracle Support", Assert.Single(run.DialogTexts));
        // Exactly one request must arrive, carrying Basic with the base64 of
        // "support-user:support-password".
        Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("support-user:support-password")), Assert.Single(server.Requests));
      }

      UiRun.WaitFor(() => Installed, 20);
    }

    [Fact]
    public void CommercialDownloadWithoutCredentialsExitsWithMinusOne()
    {
      using (var server = new TestWebServer(TestWebServer.ServeFile(_package)))
      {
        var exe = typeof(MainForm).Assembly.Location;
        var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {server.Url}sample.msi commercial") { UseShellExecute = false });
        // Escape is sent first to the credentials window, then to the tool's main window.
        foreach (var window in new[] { "My Oracle Support Credentials", "MySQL Installer Update Tool" })
        {
          // A window that Mono destroys while xdotool looks at it fails the search, which is then repeated.
          var found = Repo.Run("xdotool", $"search --sync --onlyvisible --maxdepth 1 --name \"^{window}$\" windowfocus --sync key Escape");
          // Retries the search up to five more times.
          for (var attempt = 0; attempt < 5 && found.ExitCode != 0; attempt++)
          {
            found = Repo.Run("xdotool", $"search --sync --onlyvisible --maxdepth 1 --name \"^{window}$\" windowfocus --sync key Escape");
          }

          Assert.True(found.ExitCode == 0, found.Output);
        }

        Assert.True(process.WaitForExit(20000) || KillAndFail(process));
        // On Linux, an exit code of -1 is reported as 255.
        Assert.Equal(255, process.ExitCode);
        // Cancelling the credentials must stop the tool before it sends any request.
        Assert.Empty(server.Requests);
      }
    }

    /// <summary>
    /// Returns false so that the "WaitForExit(...) || KillAndFail(...)" pattern both ends the stray
    /// process and fails the assertion.
    /// </summary>
    private static bool KillAndFail(Process process)
    {
      process.Kill();
      return false;
    }
  }
}
