using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;



[assembly: TestCollectionOrderer("MySql.Installer.Tests.UpdaterFirstOrderer", "MySqlInstaller.Tests")]

namespace MySql.Installer.Tests
{
  /// <summary>
  /// Runs the update tool's tests first: under Mono, a web client's events stop reaching the UI thread once a configuration wizard has run on it.
  /// </summary>
  public class UpdaterFirstOrderer : ITestCollectionOrderer
  {
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
      testCollections.OrderBy(collection => collection.DisplayName.Contains("Updater") ? 0 : 1).ThenBy(collection => collection.DisplayName, StringComparer.Ordinal);
  }

  /// <summary>
  /// Paths of the checkout, with the stand-ins of stubs/bin put first on PATH.
  /// </summary>
  public static class Repo
  {
    public static readonly string Root = FindRoot();

    static Repo()
    {
      Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewTempFolder());
      Environment.SetEnvironmentVariable("SC_SERVICES_DIR", NewTempFolder());
      Environment.SetEnvironmentVariable("XDG_OPEN_LOG", Path.Combine(NewTempFolder(), "xdg-open.log"));
    }

    /// <summary>
    /// Registers an installed product as the installer would: HKLM\SOFTWARE\MySQL AB\title with its values.
    /// </summary>
    public static void Register(string title, params (string Name, string Value)[] values)
    {
      using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MySQL AB\" + title))
      {
        foreach (var value in values)
        {
          key.SetValue(value.Name, value.Value);
        }
      }
    }

    /// <summary>
    /// Forgets every registered product.
    /// </summary>
    public static void ClearRegistry() => Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\MySQL AB", false);

    /// <summary>
    /// What the installer's start does: load the installed products, then the product's controller, its type, Init and SetPages.
    /// </summary>
    public static T StartController<T>(string productName, MySql.Installer.Core.Enums.ConfigurationType type) where T : MySql.Installer.Core.Controllers.ProductConfigurationController
    {
      MySql.Installer.Core.Product.ProductManager.Load();
      var controller = (T)MySql.Installer.Core.Product.ProductManager.InstalledPackages.First(p => p.Product.Name == productName).Controller;
      controller.ConfigurationType = type;
      controller.Init();
      controller.SetPages();
      return controller;
    }

    public static int FreePort()
    {
      var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
    }

    public static string Data(string name) => Path.Combine(Root, "tests", "data", name);

    public static string NewTempFolder()
    {
      var folder = Path.Combine(Path.GetTempPath(), "mysqlinstaller-tests", Path.GetRandomFileName());
      Directory.CreateDirectory(folder);
      return folder;
    }

    /// <summary>
    /// Runs a program to its end and returns its exit code, standard output and error.
    /// </summary>
    public static (int ExitCode, string Output) Run(string fileName, string arguments, string workingDirectory = null)
    {
      var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = workingDirectory ?? Root };
      using (var process = Process.Start(startInfo))
      {
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output + error.Result);
      }
    }

    private static string FindRoot()
    {
      var folder = Path.GetDirectoryName(new Uri(typeof(Repo).Assembly.CodeBase).LocalPath);
      while (!File.Exists(Path.Combine(folder, "MySqlInstaller.slnx")))
      {
        folder = Path.GetDirectoryName(folder.TrimEnd('/'));
      }

      return folder;
    }
  }

  /// <summary>
  /// A MariaDB server laid out as an installed server: Folder/install/bin/mysqld.exe and Folder/data/my.ini.
  /// </summary>
  public sealed class TestServer : IDisposable
  {
    public TestServer(string password, bool running)
    {
      Folder = Repo.NewTempFolder();
      Port = Repo.FreePort();
      var result = Repo.Run("bash", $"\"{Repo.Data("mkserver.sh")}\" \"{Folder}\" {Port} \"{password}\" {(running ? 1 : 0)}");
      Assert.True(result.ExitCode == 0, result.Output);
    }

    public string Folder { get; }

    public int Port { get; }

    public string InstallFolder => Path.Combine(Folder, "install");

    public string DataFolder => Path.Combine(Folder, "data");

    public bool IsRunning
    {
      get
      {
        try
        {
          using (new System.Net.Sockets.TcpClient("127.0.0.1", Port))
          {
            return true;
          }
        }
        catch (System.Net.Sockets.SocketException)
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Runs SQL as root with the command-line client and returns what it prints.
    /// </summary>
    public string Sql(string password, string sql)
    {
      var result = Repo.Run("mariadb", $"--protocol=TCP -h127.0.0.1 -P{Port} -uroot -p{password} -N -e \"{sql}\"");
      Assert.True(result.ExitCode == 0, result.Output);
      return result.Output.Trim();
    }

    public void Dispose()
    {
      var pidFile = Path.Combine(DataFolder, "mysql.pid");
      if (File.Exists(pidFile))
      {
        Repo.Run("kill", File.ReadAllText(pidFile).Trim());
      }
    }
  }

  /// <summary>
  /// A web server on the loopback address that serves what each test hands it.
  /// </summary>
  public sealed class TestWebServer : IDisposable
  {
    private readonly HttpListener _listener = new HttpListener();

    public TestWebServer(Action<HttpListenerContext> handler)
    {
      var port = 20000 + new Random().Next(20000);
      Url = $"http://127.0.0.1:{port}/";
      _listener.Prefixes.Add(Url);
      _listener.Start();
      new Thread(() =>
      {
        while (_listener.IsListening)
        {
          try
          {
            var context = _listener.GetContext();
            Requests.Add(context.Request.Headers["Authorization"] ?? string.Empty);
            ThreadPool.QueueUserWorkItem(_ => { try { handler(context); context.Response.Close(); } catch (Exception) { } });
          }
          catch (Exception)
          {
          }
        }
      }) { IsBackground = true }.Start();
    }

    public string Url { get; }

    /// <summary>
    /// The Authorization header of each request, empty when none was sent.
    /// </summary>
    public ConcurrentBag<string> Requests { get; } = new ConcurrentBag<string>();

    public static Action<HttpListenerContext> ServeFile(string path, int delayMilliseconds = 0) => context =>
    {
      var bytes = File.ReadAllBytes(path);
      context.Response.ContentLength64 = bytes.Length;
      for (var offset = 0; offset < bytes.Length; offset += 4096)
      {
        context.Response.OutputStream.Write(bytes, offset, Math.Min(4096, bytes.Length - offset));
        Thread.Sleep(delayMilliseconds);
      }
    };

    public void Dispose() => _listener.Close();
  }

  /// <summary>
  /// Runs a program's start on its own UI thread, and answers the dialogs it opens as a user would.
  /// </summary>
  public sealed class UiRun
  {
    /// <summary>
    /// One UI thread for every run: Mono's WinForms posts asynchronous events to the thread that made its first control.
    /// </summary>
    private static readonly BlockingCollection<Action> UiThread = StartUiThread();

    private static BlockingCollection<Action> StartUiThread()
    {
      var queue = new BlockingCollection<Action>();
      var thread = new Thread(() =>
      {
        foreach (var action in queue.GetConsumingEnumerable())
        {
          action();
        }
      }) { IsBackground = true };
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      return queue;
    }

    private readonly HashSet<Form> _seen = new HashSet<Form>();

    /// <summary>
    /// The texts of the dialogs answered, in order.
    /// </summary>
    public List<string> DialogTexts { get; } = new List<string>();

    /// <summary>
    /// Gets or sets what is done with each newly opened form other than the main one; closing it by default.
    /// </summary>
    public Action<Form> Answer { get; set; } = form => form.Close();

    public static string TextOf(Control control) => control.Text + "\n" + string.Join("\n", control.Controls.Cast<Control>().Select(TextOf));

    /// <summary>
    /// Shows a form on the UI thread and returns it once it is shown; the test then works it through Invoke.
    /// </summary>
    public static Form Open(Func<Form> create)
    {
      Form form = null;
      var shown = new ManualResetEvent(false);
      UiThread.Add(() =>
      {
        form = create();
        form.Shown += (sender, e) => shown.Set();
        Application.Run(form);
      });
      Assert.True(shown.WaitOne(60000), "The form was not shown.");
      return form;
    }

    public static void On(Control control, Action action) => control.Invoke(action);

    public static T Get<T>(Control control, Func<T> read) => (T)control.Invoke(read);

    public static void WaitFor(Func<bool> condition, int seconds = 60)
    {
      var deadline = DateTime.Now.AddSeconds(seconds);
      while (!condition())
      {
        Assert.True(DateTime.Now < deadline, "The expected state was not reached in time.");
        Thread.Sleep(100);
      }
    }

    public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).FirstOrDefault() ?? throw new InvalidOperationException(parent.GetType() + " has no " + name + ": " + TextOf(parent));

    /// <summary>
    /// Runs the start on an STA thread, answering dialogs until the start returns.
    /// </summary>
    /// <param name="start">The program's start.</param>
    /// <param name="timeoutSeconds">How long the run may take.</param>
    /// <param name="whileRunning">Called on this thread with each open main form while the run goes on.</param>
    public void Run(Action start, int timeoutSeconds = 60, Action<Form> whileRunning = null)
    {
      Exception failure = null;
      var done = new ManualResetEvent(false);
      UiThread.Add(() =>
      {
        try
        {
          start();
          // What the run posted to this thread before it ended is handled now, as in a process that goes on.
          for (var i = 0; i < 20; i++)
          {
            Application.DoEvents();
            Thread.Sleep(50);
          }
        }
        catch (Exception ex)
        {
          failure = ex;
        }

        done.Set();
      });
      var deadline = DateTime.Now.AddSeconds(timeoutSeconds);
      while (!done.WaitOne(100))
      {
        Assert.True(DateTime.Now < deadline, "The run did not end in time. Dialogs: " + string.Join(" | ", DialogTexts) + " Forms: " + string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Visible + " " + f.Modal + " " + f.IsHandleCreated)));
        foreach (var form in Application.OpenForms.Cast<Form>().ToList())
        {
          if (!form.Modal || !form.Visible || _seen.Contains(form))
          {
            if (!form.Modal && whileRunning != null && form.IsHandleCreated && form.Visible)
            {
              whileRunning(form);
            }

            continue;
          }

          _seen.Add(form);
          Thread.Sleep(200);
          form.Invoke((Action)(() =>
          {
            DialogTexts.Add(TextOf(form));
            Answer(form);
          }));
        }
      }

      Assert.True(failure == null, failure?.ToString());
    }
  }
}
