namespace Tascker.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Tascker.Classes;
    using Tascker.Controls;
    using Tascker.Entities;
    using Tascker.Properties;
    using LanteRix;

    public class Summary : Form
    {
        readonly ApplicationSettings _appSettings = new ApplicationSettings();
        readonly WeekPicker _weekPicker = new WeekPicker();

        private System.ComponentModel.IContainer components = null;

        public Summary(ApplicationSettings appSettings)
        {
            InitializeComponent();

            _appSettings = appSettings;

            toolStripBar.Items.Add(new ToolStripSeparator());
            toolStripBar.Items.Add(new ToolStripLabel("Work Date"));

            _weekPicker = new WeekPicker
                              {
                                  Size = new System.Drawing.Size(190, 21)
                              };

            _weekPicker.ValueChanged += weekPicker_ValueChanged;
            toolStripBar.Items.Add(new ToolStripControlHost(_weekPicker));
            weekPicker_ValueChanged(this, new EventArgs());
        }

        void UpdateColumnHeaders()
        {
            colDay1.Text = _weekPicker.StartDate.ToShortDateString();
            colDay2.Text = _weekPicker.StartDate.AddDays(1).ToShortDateString();
            colDay3.Text = _weekPicker.StartDate.AddDays(2).ToShortDateString();
            colDay4.Text = _weekPicker.StartDate.AddDays(3).ToShortDateString();
            colDay5.Text = _weekPicker.StartDate.AddDays(4).ToShortDateString();
            colDay6.Text = _weekPicker.StartDate.AddDays(5).ToShortDateString();
            colDay7.Text = _weekPicker.StartDate.AddDays(6).ToShortDateString();
        }

        void LoadWorkWeekSummary()
        {
            var dataRetrieval = new DataRetrieval(_appSettings);
            var workWeekItems = dataRetrieval.GetWorkWeekSummary(_weekPicker.StartDate);
            weeklySummary.Items.Clear();

            foreach (var item in workWeekItems)
            {
                var newItem = new ListViewItem(item.WorkItem);
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day1));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day2));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day3));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day4));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day5));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day6));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(item.Day7));
                newItem.SubItems.Add(LanteRix.Formatting.ToDurationText(item.WeekTotal));

                weeklySummary.Items.Add(newItem);   
            }

            if (weeklySummary.Items.Count != 0)
            {
                var totalLine = new ListViewItem("Total");
                totalLine.Font = new System.Drawing.Font(totalLine.Font, System.Drawing.FontStyle.Bold);
    
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day1.HasValue).Sum(p=> p.Day1.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day2.HasValue).Sum(p => p.Day2.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day3.HasValue).Sum(p => p.Day3.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day4.HasValue).Sum(p => p.Day4.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day5.HasValue).Sum(p => p.Day5.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day6.HasValue).Sum(p => p.Day6.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationTextNullable(new TimeSpan(workWeekItems.Where(p => p.Day7.HasValue).Sum(p => p.Day7.Value.Ticks))));
                totalLine.SubItems.Add(LanteRix.Formatting.ToDurationText(new TimeSpan(workWeekItems.Sum(p => p.WeekTotal.Ticks))));

                weeklySummary.Items.Add(totalLine);
            }
        }

        void weekPicker_ValueChanged(object sender, EventArgs e)
        {
            UpdateColumnHeaders();
            LoadWorkWeekSummary();
        }

        void exportTsvToolButton_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog { Title = Resources.Prompt_Title_SaveToFile, Filter = Resources.Dialog_SaveSummaryToFile_Filters };
            var result = dialog.ShowDialog(this);
            if (result.Equals(DialogResult.OK))
            {
                // Prepare the data
                var dataRetrieval = new DataRetrieval(_appSettings);
                var workWeekItems = dataRetrieval.GetWorkWeekSummary(_weekPicker.StartDate);
                var outputData = string.Empty;

                switch (dialog.FilterIndex)
                {
                    case 1:
                        // Tab Separated Values
                        outputData = GetTsvData(workWeekItems).ToString();
                        break;
                    case 2:
                    case 3:
                        // Plain Text and Rich Text
                        outputData = GetTextData(workWeekItems, _weekPicker.StartDate);
                        break;
                }

                // Write the data and finish up
                TextWriter tw = new StreamWriter(dialog.FileName);
                tw.WriteLine(outputData);
                tw.Close(); // clean up
            }
        }

        StringBuilder GetTsvData(List<WorkItemWeek> workWeekItems)
        {
            var tsvData = new StringBuilder();

            // Add the column headers
            var headerLine = "Work Item\t";

            for (int loop = 0; loop <= 6; loop++)
                headerLine += string.Format("{0}\t", _weekPicker.StartDate.AddDays(loop).ToShortDateString());

            headerLine += "Sub-Total";

            tsvData.AppendLine(headerLine);

            // Add the data
            workWeekItems.ForEach(p => tsvData.AppendLine(Utilities.GetTabbedWeek(p)));

            // Add the total line at the end
            var totalLineData = new WorkItemWeek();
            totalLineData.WorkItem = "Total";
            totalLineData.Day1 = new TimeSpan(workWeekItems.Where(p => p.Day1.HasValue).Sum(p => p.Day1.Value.Ticks));
            totalLineData.Day2 = new TimeSpan(workWeekItems.Where(p => p.Day2.HasValue).Sum(p => p.Day2.Value.Ticks));
            totalLineData.Day3 = new TimeSpan(workWeekItems.Where(p => p.Day3.HasValue).Sum(p => p.Day3.Value.Ticks));
            totalLineData.Day4 = new TimeSpan(workWeekItems.Where(p => p.Day4.HasValue).Sum(p => p.Day4.Value.Ticks));
            totalLineData.Day5 = new TimeSpan(workWeekItems.Where(p => p.Day5.HasValue).Sum(p => p.Day5.Value.Ticks));
            totalLineData.Day6 = new TimeSpan(workWeekItems.Where(p => p.Day6.HasValue).Sum(p => p.Day6.Value.Ticks));
            totalLineData.Day7 = new TimeSpan(workWeekItems.Where(p => p.Day7.HasValue).Sum(p => p.Day7.Value.Ticks));

            tsvData.AppendLine(Utilities.GetTabbedWeek(totalLineData));

            return tsvData;
        }

        static string GetTextData(List<WorkItemWeek> workWeekItems, DateTime startDate)
        {
            var initialPad = (workWeekItems.Count == 0 ? 0 : workWeekItems.Max(x => x.WorkItem.Length)) + 8;
            var textData = new StringBuilder();

            // Build Headers
            var headerLine = "Work Item".PadRight(initialPad);  
            for (int loop = 0; loop <= 6; loop++) headerLine += startDate.AddDays(loop).ToShortDateString().PadRight(12);
            headerLine += "Sub Total";
            textData.AppendLine(headerLine);
            textData.AppendLine(string.Empty.PadRight((initialPad + 96), '-'));
            // Build Data
            foreach (var x in workWeekItems)
            {
                var dataLine = x.WorkItem.PadRight(initialPad);
                dataLine += Formatting.ToDurationTextNullable(x.Day1).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day2).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day3).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day4).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day5).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day6).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.Day7).PadRight(12);
                dataLine += Formatting.ToDurationTextNullable(x.WeekTotal);   
                textData.AppendLine(dataLine);
            }
            // Build Totals Line
            var totalLineData = new WorkItemWeek();
            totalLineData.WorkItem = "Totals";
            totalLineData.Day1 = new TimeSpan(workWeekItems.Where(p => p.Day1.HasValue).Sum(p => p.Day1.Value.Ticks));
            totalLineData.Day2 = new TimeSpan(workWeekItems.Where(p => p.Day2.HasValue).Sum(p => p.Day2.Value.Ticks));
            totalLineData.Day3 = new TimeSpan(workWeekItems.Where(p => p.Day3.HasValue).Sum(p => p.Day3.Value.Ticks));
            totalLineData.Day4 = new TimeSpan(workWeekItems.Where(p => p.Day4.HasValue).Sum(p => p.Day4.Value.Ticks));
            totalLineData.Day5 = new TimeSpan(workWeekItems.Where(p => p.Day5.HasValue).Sum(p => p.Day5.Value.Ticks));
            totalLineData.Day6 = new TimeSpan(workWeekItems.Where(p => p.Day6.HasValue).Sum(p => p.Day6.Value.Ticks));
            totalLineData.Day7 = new TimeSpan(workWeekItems.Where(p => p.Day7.HasValue).Sum(p => p.Day7.Value.Ticks));
            // Output totals line
            textData.AppendLine(string.Empty.PadRight((initialPad + 96), '-'));
            var totalLine = string.Empty;
            totalLine += "Totals".PadRight(initialPad);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day1).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day2).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day3).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day4).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day5).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day6).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.Day7).PadRight(12);
            totalLine += Formatting.ToDurationTextNullable(totalLineData.WeekTotal);
            textData.AppendLine(totalLine);

            return textData.ToString();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Summary));
            this.weeklySummary = new System.Windows.Forms.ListView();
            this.workItem = new System.Windows.Forms.ColumnHeader();
            this.colDay1 = new System.Windows.Forms.ColumnHeader();
            this.colDay2 = new System.Windows.Forms.ColumnHeader();
            this.colDay3 = new System.Windows.Forms.ColumnHeader();
            this.colDay4 = new System.Windows.Forms.ColumnHeader();
            this.colDay5 = new System.Windows.Forms.ColumnHeader();
            this.colDay6 = new System.Windows.Forms.ColumnHeader();
            this.colDay7 = new System.Windows.Forms.ColumnHeader();
            this.totalWorkItemTime = new System.Windows.Forms.ColumnHeader();
            this.toolStripBar = new System.Windows.Forms.ToolStrip();
            this.exportTsvToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // weeklySummary
            // 
            this.weeklySummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.weeklySummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.workItem,
            this.colDay1,
            this.colDay2,
            this.colDay3,
            this.colDay4,
            this.colDay5,
            this.colDay6,
            this.colDay7,
            this.totalWorkItemTime});
            this.weeklySummary.FullRowSelect = true;
            this.weeklySummary.GridLines = true;
            this.weeklySummary.Location = new System.Drawing.Point(12, 28);
            this.weeklySummary.Name = "weeklySummary";
            this.weeklySummary.Size = new System.Drawing.Size(782, 339);
            this.weeklySummary.TabIndex = 2;
            this.weeklySummary.UseCompatibleStateImageBehavior = false;
            this.weeklySummary.View = System.Windows.Forms.View.Details;
            // 
            // workItem
            // 
            this.workItem.Text = "Work Item";
            this.workItem.Width = 186;
            // 
            // colDay1
            // 
            this.colDay1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay1.Width = 70;
            // 
            // colDay2
            // 
            this.colDay2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay2.Width = 70;
            // 
            // colDay3
            // 
            this.colDay3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay3.Width = 70;
            // 
            // colDay4
            // 
            this.colDay4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay4.Width = 70;
            // 
            // colDay5
            // 
            this.colDay5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay5.Width = 70;
            // 
            // colDay6
            // 
            this.colDay6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay6.Width = 70;
            // 
            // colDay7
            // 
            this.colDay7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDay7.Width = 70;
            // 
            // totalWorkItemTime
            // 
            this.totalWorkItemTime.Text = "Sub-Total";
            this.totalWorkItemTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.totalWorkItemTime.Width = 76;
            // 
            // toolStripBar
            // 
            this.toolStripBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTsvToolButton});
            this.toolStripBar.Location = new System.Drawing.Point(0, 0);
            this.toolStripBar.Name = "toolStripBar";
            this.toolStripBar.Size = new System.Drawing.Size(806, 25);
            this.toolStripBar.TabIndex = 3;
            this.toolStripBar.Text = "toolStrip1";
            // 
            // exportTsvToolButton
            // 
            this.exportTsvToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportTsvToolButton.Image = global::Tascker.Properties.Resources.disk;
            this.exportTsvToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportTsvToolButton.Name = "exportTsvToolButton";
            this.exportTsvToolButton.Size = new System.Drawing.Size(23, 22);
            this.exportTsvToolButton.Text = "toolStripButton1";
            this.exportTsvToolButton.ToolTipText = "Export to file";
            this.exportTsvToolButton.Click += new System.EventHandler(this.exportTsvToolButton_Click);
            // 
            // Summary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(806, 379);
            this.Controls.Add(this.toolStripBar);
            this.Controls.Add(this.weeklySummary);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Summary";
            this.ShowInTaskbar = false;
            this.Text = "Weekly Summary";
            this.toolStripBar.ResumeLayout(false);
            this.toolStripBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListView weeklySummary;
        private System.Windows.Forms.ColumnHeader workItem;
        private System.Windows.Forms.ColumnHeader colDay1;
        private System.Windows.Forms.ColumnHeader colDay2;
        private System.Windows.Forms.ColumnHeader colDay3;
        private System.Windows.Forms.ColumnHeader colDay4;
        private System.Windows.Forms.ColumnHeader colDay5;
        private System.Windows.Forms.ColumnHeader colDay6;
        private System.Windows.Forms.ColumnHeader colDay7;
        private System.Windows.Forms.ColumnHeader totalWorkItemTime;
        private System.Windows.Forms.ToolStrip toolStripBar;
        private System.Windows.Forms.ToolStripButton exportTsvToolButton;
    }
}
