/*
 * Main window that keeps one Clock control per task in a flow panel. On load it fills the panel
 * from today's saved entries, or from the last work day's tasks at zero. The save button and the
 * auto-save timer both run SaveTimesheets, which stores the day's total and one entry per clock,
 * numbered by panel position. The shared ApplicationSettings supply size, panel direction and
 * behaviour flags, and are written back on close.
 */
namespace Tascker.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Tascker.Classes;
    using Tascker.Controls;
    using Tascker.Entities;
    using Tascker.Properties;
    using LanteRix;
    using LanteRix.FormWindows;

    public class MainWindow : Form
    {
        /// <summary>
        /// Read by the load, resize, close and save handlers; only MainWindowSize is changed here,
        /// on close.
        /// </summary>
        readonly ApplicationSettings _appSettings;

        private System.ComponentModel.IContainer components = null;

        public MainWindow(ApplicationSettings appSettings)
        {
            // set first: Resize fires while the designer code scales the window
            _appSettings = appSettings;

            InitializeComponent();

            // Applied after InitializeComponent so the saved size overrides the designer's client
            // size.
            Size = _appSettings.SavedSettings.MainWindowSize;
            clocksPanel.FlowDirection = _appSettings.SavedSettings.ClocksFlowDirection;
            notifyIcon.Icon = Icon;

            // save the time sheet every AutoSaveFrequency minutes
            if (_appSettings.SavedSettings.EnableAutoSave && _appSettings.SavedSettings.AutoSaveFrequency > 0)
            {
                // Minutes to milliseconds: a frequency of 5 gives 300000.
                autoSaveTimer.Interval = _appSettings.SavedSettings.AutoSaveFrequency * 60000;
                autoSaveTimer.Enabled = true;
            }
        }

        void MainWindow_Load(object sender, EventArgs e)
        {
            var dataRetrieval = new DataRetrieval(_appSettings);
            var today = DateTime.Today.ToString("yyyy/MM/dd");
            var workday = dataRetrieval.GetWorkDay(today);
            var timesheets = new List<Timesheet>();

            // today's clocks when the day is saved, else the last day's tasks at zero
            if (workday.WorkDayID != 0)
                timesheets = dataRetrieval.GetTimeEntries(workday.WorkDayID);
            else if (_appSettings.SavedSettings.UseLastWorkDayAsTemplate)
                timesheets = dataRetrieval.GetTimeEntriesTemplate(today);

            // Clocks are added in list order, which is ordinal order, so the panel comes back in
            // the order it was saved.
            timesheets.ForEach(p => AddClock(p.WorkItem, p.Duration));
        }

        void AddClock(string label, TimeSpan duration)
        {
            var clock = new Clock(label, duration);
            clock.ClockStarted += clock_ClockStarted;
            clock.ClockRemoved += clock_ClockRemoved;
            clocksPanel.Controls.Add(clock);
        }

        void clock_ClockStarted(object sender, EventArgs e)
        {
            Text = string.Format("{0} - {1}", ((Clock)sender).Label, Resources.Prompt_GenericTitle);
        }

        void clock_ClockRemoved(object sender, EventArgs e)
        {
            // The form owns each clock: it is taken out of the panel before being disposed, so no
            // disposed control stays in the layout.
            var clock = (Clock)sender;
            clocksPanel.Controls.Remove(clock);
            clock.Dispose();
        }

        void newClockToolButton_Click(object sender, EventArgs e)
        {
            AddClock(string.Empty, TimeSpan.Zero);
        }

        void saveToolButton_Click(object sender, EventArgs e)
        {
            SaveTimesheets();
        }

        void autoSaveTimer_Tick(object sender, EventArgs e)
        {
            SaveTimesheets();
        }

        /// <summary>
        /// Saves today's time sheet: one entry per clock, in the order the clocks stand in the panel.
        /// </summary>
        void SaveTimesheets()
        {
            // Only the date is set; saving the same date again replaces that day's entries rather
            // than adding a second day.
            var workday = new Workday { WorkDate = DateTime.Today };
            var timesheets = new List<Timesheet>();

            foreach (Clock clock in clocksPanel.Controls)
            {
                // The total is the sum of all clocks: clocks at 0:30 and 0:45 give 1:15.
                workday.Duration = workday.Duration.Add(clock.Duration);
                // The ordinal is the panel index, so drag reordering changes the saved order; the
                // loop's cast assumes the panel holds only Clock controls.
                timesheets.Add(new Timesheet(clock.Label, clock.Duration, clocksPanel.Controls.IndexOf(clock)));
            }

            new DataRetrieval(_appSettings).SaveTimesheets(workday, timesheets);
        }

        void summaryToolButton_Click(object sender, EventArgs e)
        {
            using (var summary = new Summary(_appSettings))
                summary.ShowDialog(this);
        }

        void checkForUpdatesToolButton_Click(object sender, EventArgs e)
        {
            using (var checkForUpdates = new CheckForUpdates { VersionBaselineURL = Resources.Link_Tascker_VersionBaselineFile, DownloadURL = Resources.Link_Tascker_DownloadLocation })
                checkForUpdates.ShowDialog(this);
        }

        void MainWindow_Resize(object sender, EventArgs e)
        {
            // hide to the notification area on minimize
            if (_appSettings.SavedSettings.HideOnMinimize && WindowState == FormWindowState.Minimized)
            {
                Hide();
                notifyIcon.Visible = true;
            }
        }

        void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Show();
            // The state is set back to Normal, undoing the minimize that hid the window.
            WindowState = FormWindowState.Normal;
            notifyIcon.Visible = false;
        }

        void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_appSettings.SavedSettings.ConfirmApplicationEnd &&
                MessageBox.Show(this, Resources.Prompt_Message_CloseTascker, Resources.Prompt_GenericTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.No))
            {
                // Answering No cancels closing; neither the window size nor the settings are
                // saved.
                e.Cancel = true;
                return;
            }

            // Size is stored only from the Normal state, so a minimized or maximized size is never
            // saved.
            if (WindowState == FormWindowState.Normal)
                _appSettings.SavedSettings.MainWindowSize = Size;

            SettingsManagement.SaveSettings(_appSettings.SavedSettings, _appSettings.SettingsFile);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the timer and the notification icon, both created on this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.toolStripBar = new System.Windows.Forms.ToolStrip();
            this.newClockToolButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolButton = new System.Windows.Forms.ToolStripButton();
            this.summaryToolButton = new System.Windows.Forms.ToolStripButton();
            this.checkForUpdatesToolButton = new System.Windows.Forms.ToolStripButton();
            this.clocksPanel = new Tascker.ExtendedControls.FlowLayoutContainerEx();
            this.autoSaveTimer = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolStripBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripBar
            // 
            this.toolStripBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newClockToolButton,
            this.saveToolButton,
            this.summaryToolButton,
            this.checkForUpdatesToolButton});
            this.toolStripBar.Location = new System.Drawing.Point(0, 0);
            this.toolStripBar.Name = "toolStripBar";
            this.toolStripBar.Size = new System.Drawing.Size(578, 25);
            this.toolStripBar.TabIndex = 0;
            // 
            // newClockToolButton
            // 
            this.newClockToolButton.Image = global::Tascker.Properties.Resources.new_doc;
            this.newClockToolButton.Name = "newClockToolButton";
            this.newClockToolButton.Text = "New Clock";
            this.newClockToolButton.ToolTipText = "Add a new clock";
            this.newClockToolButton.Click += new System.EventHandler(this.newClockToolButton_Click);
            // 
            // saveToolButton
            // 
            this.saveToolButton.Image = global::Tascker.Properties.Resources.disk;
            this.saveToolButton.Name = "saveToolButton";
            this.saveToolButton.Text = "Save";
            this.saveToolButton.ToolTipText = "Save today's time sheet";
            this.saveToolButton.Click += new System.EventHandler(this.saveToolButton_Click);
            // 
            // summaryToolButton
            // 
            this.summaryToolButton.Image = global::Tascker.Properties.Resources.application_view_icons;
            this.summaryToolButton.Name = "summaryToolButton";
            this.summaryToolButton.Text = "Weekly Summary";
            this.summaryToolButton.ToolTipText = "Show the weekly summary";
            this.summaryToolButton.Click += new System.EventHandler(this.summaryToolButton_Click);
            // 
            // checkForUpdatesToolButton
            // 
            this.checkForUpdatesToolButton.Name = "checkForUpdatesToolButton";
            this.checkForUpdatesToolButton.Text = "Check for Updates";
            this.checkForUpdatesToolButton.Click += new System.EventHandler(this.checkForUpdatesToolButton_Click);
            // 
            // clocksPanel
            // 
            this.clocksPanel.AllowDrop = true;
            this.clocksPanel.AutoScroll = true;
            this.clocksPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clocksPanel.Location = new System.Drawing.Point(0, 25);
            this.clocksPanel.Name = "clocksPanel";
            this.clocksPanel.Size = new System.Drawing.Size(578, 339);
            this.clocksPanel.TabIndex = 1;
            // 
            // autoSaveTimer
            // 
            this.autoSaveTimer.Tick += new System.EventHandler(this.autoSaveTimer_Tick);
            // 
            // notifyIcon
            // 
            this.notifyIcon.Text = "Tascker";
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 364);
            this.Controls.Add(this.clocksPanel);
            this.Controls.Add(this.toolStripBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWindow";
            this.Text = "Tascker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Resize += new System.EventHandler(this.MainWindow_Resize);
            this.toolStripBar.ResumeLayout(false);
            this.toolStripBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStripBar;
        private System.Windows.Forms.ToolStripButton newClockToolButton;
        private System.Windows.Forms.ToolStripButton saveToolButton;
        private System.Windows.Forms.ToolStripButton summaryToolButton;
        private System.Windows.Forms.ToolStripButton checkForUpdatesToolButton;
        private Tascker.ExtendedControls.FlowLayoutContainerEx clocksPanel;
        private System.Windows.Forms.Timer autoSaveTimer;
        private System.Windows.Forms.NotifyIcon notifyIcon;
    }
}
