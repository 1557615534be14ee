using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tascker.Classes;
using Tascker.Controls;
using Tascker.Entities;
using Tascker.Forms;
using Xunit;

namespace Tascker.Tests
{
    /// <summary>
    /// The start as Program.Main makes it, with AppData and the working folder in a new folder.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        readonly string _folder = Ui.NewFolder();
        readonly string _oldFolder = Environment.CurrentDirectory;
        readonly ApplicationSettings _settings;

        public MainWindowTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            Environment.CurrentDirectory = _folder;
            _settings = Program.LoadApplicationSettings(new string[0]);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldFolder;
            Directory.Delete(_folder, true);
        }

        MainWindow Open()
        {
            var window = new MainWindow(_settings);
            window.Show();
            return window;
        }

        static Clock[] Clocks(MainWindow window)
        {
            return Ui.Get<Control>(window, "clocksPanel").Controls.Cast<Clock>().ToArray();
        }

        static void Save(ApplicationSettings settings, DateTime date, params string[] workItems)
        {
            var timesheets = workItems.Select((p, i) => new Timesheet(p, TimeSpan.FromMinutes(i + 1), i)).ToList();
            new DataRetrieval(settings).SaveTimesheets(new Workday { WorkDate = date }, timesheets);
        }

        [Fact]
        public void WindowShowsTodaysClocksAndSavesThemInPanelOrder()
        {
            Assert.StartsWith(_folder, _settings.DatabasePath);
            Assert.True(File.Exists(_settings.DatabasePath));
            Save(_settings, DateTime.Today, "Mail", "Build");

            using (var window = Open())
            {
                Assert.Equal(new[] { "Mail", "Build" }, Clocks(window).Select(p => p.Label));
                Assert.Equal(TimeSpan.FromMinutes(2), Clocks(window)[1].Duration);

                Ui.Get<ToolStripButton>(window, "newClockToolButton").PerformClick();
                Clocks(window)[2].Label = "Calls";
                Ui.Get<Control>(window, "clocksPanel").Controls.SetChildIndex(Clocks(window)[0], 2);
                Clocks(window)[0].Start();
                Assert.Equal("Build - Tascker", window.Text);

                Ui.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                Ui.Call(Clocks(window)[1], "removeClock_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Build", "Mail" }, Clocks(window).Select(p => p.Label));

                Ui.Get<ToolStripButton>(window, "saveToolButton").PerformClick();
            }

            var data = new DataRetrieval(_settings);
            var saved = data.GetTimeEntries(data.GetWorkDay(DateTime.Today.ToString("yyyy/MM/dd")).WorkDayID);
            Assert.Equal(new[] { "Build@0", "Mail@1" }, saved.Select(p => p.WorkItem + "@" + p.Ordinal));
        }

        [Fact]
        public void PortableAppsKeepsItsDatabaseBesideTheProgram()
        {
            var settings = Program.LoadApplicationSettings(new[] { "PortableApps" });
            try
            {
                Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tascker.sdf"), settings.DatabasePath);
                Assert.True(File.Exists(settings.DatabasePath));
            }
            finally
            {
                File.Delete(settings.DatabasePath);
            }
        }

        [Fact]
        public void NewDayStartsFromTheLastDaysTasksAtZero()
        {
            Save(_settings, DateTime.Today.AddDays(-3), "Mail", "Build");

            using (var window = Open())
            {
                Assert.Equal(new[] { "Mail", "Build" }, Clocks(window).Select(p => p.Label));
                Assert.All(Clocks(window), p => Assert.Equal(TimeSpan.Zero, p.Duration));
            }

            _settings.SavedSettings.UseLastWorkDayAsTemplate = false;
            using (var window = Open())
                Assert.Empty(Clocks(window));
        }

        [Fact]
        public void SettingsSavedOnCloseAreLoadedAtTheNextStart()
        {
            _settings.SavedSettings.ClocksFlowDirection = FlowDirection.TopDown;
            _settings.SavedSettings.ConfirmApplicationEnd = true;
            var window = Open();
            window.Size = new System.Drawing.Size(700, 500);

            Ui.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.No);
            window.Close();
            Assert.False(window.IsDisposed);

            Ui.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            window.Close();
            Assert.True(window.IsDisposed);

            var next = Program.LoadApplicationSettings(new string[0]).SavedSettings;
            Assert.Equal(FlowDirection.TopDown, next.ClocksFlowDirection);
            Assert.True(next.ConfirmApplicationEnd);
            Assert.Equal(new System.Drawing.Size(700, 500), next.MainWindowSize);
        }

        [Fact]
        public void UnhandledThreadExceptionIsWrittenToTheErrorLog()
        {
            Program.Application_ThreadException(this, new ThreadExceptionEventArgs(new InvalidOperationException("clock face broke")));

            var log = Directory.GetFiles(_folder, "errlog *.txt", SearchOption.AllDirectories).Single();
            Assert.Contains("Message: clock face broke", File.ReadAllText(log));
        }
    }
}
