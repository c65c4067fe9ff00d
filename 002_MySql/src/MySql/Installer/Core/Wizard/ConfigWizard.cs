/*
 * Runs a controller's configuration as a wizard form. It keeps only the pages that are visible and
 * accept the controller's configuration type, adds a final page that lists the steps and runs
 * them, and moves between pages with Back and Next, skipping pages turned off through EnablePage.
 * The steps run on a background thread, and the controller's events are posted back to the UI
 * thread to update the step list and log. The buttons stay disabled until the run ends, and Cancel
 * signals the controller's token and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Enums;

namespace MySql.Installer.Core.Wizard
{
  /// <summary>
  /// Shows a controller's visible pages, then a last page that lists its steps and runs them.
  /// </summary>
  public class ConfigWizard : Form
  {
    private readonly ProductConfigurationController _controller;
    private readonly List<ConfigWizardPage> _pages;
    /// <summary>
    /// These are indexes into _pages, not page objects; Next and Back step over them.
    /// </summary>
    private readonly HashSet<int> _disabledPages = new HashSet<int>();
    private readonly Panel _pagePanel = new Panel { Location = new Point(0, 0), Size = new Size(600, 500) };
    private readonly Button BackButton = new Button { Name = "BackButton", Text = "< Back" };
    private readonly Button FinishButton = new Button { Name = "FinishButton", Text = "Finish" };
    private readonly Button DialogCancelButton = new Button { Name = "DialogCancelButton", Text = "Cancel" };
    /// <summary>
    /// This stays -1 until the form loads and shows the first page, and UpdateButtons does nothing
    /// while it is -1.
    /// </summary>
    private int _current = -1;
    private bool _running;

    public ConfigWizard(ProductConfigurationController controller)
    {
      _controller = controller;
      Text = $"{controller.Package.Product.Title} - {controller.ConfigurationType}";
      Font = new Font("Segoe UI", 9F);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(600, 545);
      NextButton = new Button { Name = "NextButton", Text = "Next >" };
      var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Location = new Point(0, 505), Size = new Size(600, 36) };
      buttons.Controls.AddRange(new Control[] { DialogCancelButton, FinishButton, NextButton, BackButton });
      Controls.Add(_pagePanel);
      Controls.Add(buttons);
      // This is a flags test: a page that takes Install | Change (5) is kept for a Change run (4),
      // since 5 & 4 = 4, and dropped for Remove (8).
      _pages = controller.Pages.Where(page => page.PageVisible && (page.ValidConfigureTypes & controller.ConfigurationType) != 0).ToList();
      // The apply page is always the last one, so the isLast checks refer to it.
      _pages.Add(new ApplyPage(controller));
      foreach (var page in _pages)
      {
        page.Wizard = this;
      }

      BackButton.Click += (sender, e) => ShowPage(PreviousPage());
      NextButton.Click += (sender, e) =>
      {
        // The current page can refuse to move on by returning false from Next.
        if (_pages[_current].Next())
        {
          ShowPage(NextPage());
        }
      };
      FinishButton.Click += (sender, e) =>
      {
        if (_pages[_current].Finish())
        {
          Close();
        }
      };
      DialogCancelButton.Click += (sender, e) =>
      {
        // The token is signalled before the form closes, so work that watches the token can stop.
        controller.CancellationTokenSource.Cancel();
        Close();
      };
      // The first page is shown only once the form loads.
      Load += (sender, e) => ShowPage(0);
    }

    public Button NextButton { get; }

    /// <summary>
    /// Enables or disables the page at an index; a disabled page is skipped by Next.
    /// </summary>
    public void EnablePage(int index, bool enabled)
    {
      if (enabled)
      {
        _disabledPages.Remove(index);
      }
      else
      {
        _disabledPages.Add(index);
      }

      UpdateButtons();
    }

    public void UpdateButtons()
    {
      if (_current < 0)
      {
        return;
      }

      var isLast = _current == _pages.Count - 1;
      // Back is off on the last page, so the user cannot leave the step list once it is shown.
      BackButton.Enabled = !_running && PreviousPage() >= 0 && !isLast;
      NextButton.Enabled = !_running && NextPage() >= 0 && _pages[_current].NextOk;
      FinishButton.Enabled = !_running;
      // On the last page Cancel is usable only while the steps run; after they end, Finish closes
      // the form.
      DialogCancelButton.Enabled = !isLast || _running;
    }

    /// <summary>
    /// Runs the steps of the last page, then updates the buttons.
    /// </summary>
    internal void RunSteps(Func<bool> run)
    {
      _running = true;
      UpdateButtons();
      new Thread(() =>
      {
        run();
        // The form may close while the steps run, and then the button update is skipped, since
        // BeginInvoke needs a live handle.
        if (IsHandleCreated && !IsDisposed)
        {
          BeginInvoke((Action)(() =>
          {
            _running = false;
            UpdateButtons();
          }));
        }
      }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// With 4 pages, _current at 0 and page 1 disabled, the range is 1 to 3 and the result is 2; -1
    /// means no later page is enabled.
    /// </summary>
    private int NextPage() => Enumerable.Range(_current + 1, Math.Max(0, _pages.Count - _current - 1)).Where(i => !_disabledPages.Contains(i)).DefaultIfEmpty(-1).First();

    /// <summary>
    /// This searches backwards from _current - 1 to 0 for the nearest page that is enabled.
    /// </summary>
    private int PreviousPage() => Enumerable.Range(0, Math.Max(0, _current)).Reverse().Where(i => !_disabledPages.Contains(i)).DefaultIfEmpty(-1).First();

    private void ShowPage(int index)
    {
      if (index < 0)
      {
        return;
      }

      // Only one page sits in the panel at a time; Clear removes the old page without disposing
      // it, so its state is kept for Back.
      _pagePanel.Controls.Clear();
      _current = index;
      _pagePanel.Controls.Add(_pages[index]);
      _pages[index].Activate();
      UpdateButtons();
    }

    /// <summary>
    /// The last page: lists the steps with their status and every status text, and runs the steps when shown.
    /// </summary>
    private class ApplyPage : ConfigWizardPage
    {
      private readonly ProductConfigurationController _controller;
      private readonly ListView StepsListView = new ListView { Name = "StepsListView", View = View.Details, Location = new Point(28, 90), Size = new Size(530, 200), FullRowSelect = true };
      private readonly TextBox LogTextBox = new TextBox { Name = "LogTextBox", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(28, 300), Size = new Size(530, 190) };
      private bool _started;

      public ApplyPage(ProductConfigurationController controller)
      {
        _controller = controller;
        var removing = controller.ConfigurationType == ConfigurationType.Remove;
        Caption = removing ? "Remove" : "Apply Configuration";
        SubCaption = "The following steps are run.";
        StepsListView.Columns.Add("Step", 380);
        StepsListView.Columns.Add("Status", 140);
        Controls.Add(StepsListView);
        Controls.Add(LogTextBox);
        // The controller raises its events on the step thread, so each update is posted to this
        // page's UI thread.
        controller.StatusReported += (text, isError) => OnUiThread(() => LogTextBox.AppendText((isError ? "Error: " : string.Empty) + text + Environment.NewLine));
        controller.StepChanged += step => OnUiThread(() =>
        {
          // Rows are matched to steps through the Tag set in Activate, so a step with no row is
          // ignored.
          var item = StepsListView.Items.Cast<ListViewItem>().FirstOrDefault(listItem => listItem.Tag == step);
          if (item != null)
          {
            item.SubItems[1].Text = step.Status.ToString();
          }
        });
      }

      public override void Activate()
      {
        base.Activate();
        // The steps run only the first time this page is shown.
        if (_started)
        {
          return;
        }

        _started = true;
        var removing = _controller.ConfigurationType == ConfigurationType.Remove;
        if (removing)
        {
          // The controller updates its step list before the list is read, so the rows match what
          // it runs.
          _controller.UpdateRemoveSteps();
        }
        else
        {
          _controller.UpdateConfigurationSteps();
        }

        IEnumerable<ConfigurationStep> steps = removing ? _controller.RemoveSteps : (IEnumerable<ConfigurationStep>)_controller.ConfigurationSteps;
        foreach (var step in steps.Where(step => step.Execute))
        {
          StepsListView.Items.Add(new ListViewItem(new[] { step.Description, step.Status.ToString() }) { Tag = step });
        }

        Wizard.RunSteps(removing ? (Func<bool>)_controller.Remove : _controller.Configure);
      }

      private void OnUiThread(Action action)
      {
        // Updates that arrive before the page has a handle are dropped, since BeginInvoke needs
        // one.
        if (IsHandleCreated)
        {
          BeginInvoke(action);
        }
      }
    }
  }
}
