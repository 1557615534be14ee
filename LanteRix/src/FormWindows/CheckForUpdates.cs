/*
 * Shows the running product version next to a version read from the web, and says whether they
 * match. Loading the form starts a BackgroundWorker that reads VersionBaselineURL through
 * RemoteAccess.ReadRemoteFile on a worker thread and stores the text in the latestVersion field.
 * RunWorkerCompleted then reads that field on the UI thread and shows either a failure message or
 * the comparison result. The caller sets VersionBaselineURL before showing the form, and sets
 * DownloadURL, which the link label hands to RemoteLocations.BrowseTo.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanteRix.FormWindows {
    /// <summary>
    /// Dialog that fetches the published version text from VersionBaselineURL and compares it with
    /// ProductVersion. VersionBaselineURL must be set before it is shown.
    /// </summary>
    public class CheckForUpdates : Form {
        private Label label1;
        private LinkLabel downloadPageLink;
        private Label currentVersionDisplay;
        private Label latestVersionDisplay;
        private Label label3;
        private BackgroundWorker backgroundCheckUpdates;
        private string versionBaselineURL;
        /// <summary>
        /// Written only by DoWork and read in RunWorkerCompleted, so it holds nothing until a fetch
        /// succeeds.
        /// </summary>
        private string latestVersion;
        private string downloadURL;
        private Button closeButton;
        private Label updateCheckResultDisplay;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;

        public CheckForUpdates() {
            InitializeComponent();
            // Replaces the designer placeholder with the running product version.
            currentVersionDisplay.Text = this.ProductVersion;
        }

        /// <summary>
        /// Passed unchanged to ReadRemoteFile, so an unreachable or invalid URL shows up as e.Error
        /// when the worker completes.
        /// </summary>
        public string VersionBaselineURL {
            get { return versionBaselineURL; }
            set { versionBaselineURL = value; }
        }

        private string LatestVersion {
            get { return latestVersion; }
            set { latestVersion = value; }
        }

        /// <summary>
        /// Read only when the link is clicked, and the link is shown only after a successful check
        /// finds a differing version.
        /// </summary>
        public string DownloadURL {
            get { return downloadURL; }
            set { downloadURL = value; }
        }

        private void CheckForUpdates_Load(object sender, EventArgs e) {
            // Starts the fetch as soon as the dialog loads, so the URL must already be set.
            backgroundCheckUpdates.RunWorkerAsync();
        }

        private void backgroundCheckUpdates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Runs on the UI thread after DoWork, so the field set on the worker is read here.
            latestVersionDisplay.Text = LatestVersion;

            // A failed read leaves LatestVersion unset, so the failure is reported instead.
            if (e.Error != null) {
                // This result label starts hidden and becomes visible only on one of the paths
                // below.
                updateCheckResultDisplay.Text = "Unable to check for updates.";
                updateCheckResultDisplay.Visible = true;
                return;
            }

            // Plain string equality: any textual difference, including surrounding whitespace,
            // reports a newer version.
            if (!LatestVersion.Equals(this.ProductVersion)) {
                downloadPageLink.Visible = true;
                updateCheckResultDisplay.Text = "A newer version is available for download.";
            } else {
                downloadPageLink.Visible = false;
                updateCheckResultDisplay.Text = "You software is up-to-date.";
            }
            updateCheckResultDisplay.Visible = true;
        }

        private void backgroundCheckUpdates_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on a worker thread and touches no controls; the result goes through
            // LatestVersion.
            var remoteAccess = new RemoteAccess();
            LatestVersion = remoteAccess.ReadRemoteFile(VersionBaselineURL);
        }

        /// <summary>
        /// Close raises FormClosing, which is where the worker is asked to cancel.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void CheckForUpdates_FormClosing(object sender, FormClosingEventArgs e) {
            // CancelAsync only sets a flag; DoWork never checks it, so a running download is not
            // interrupted.
            backgroundCheckUpdates.CancelAsync();
        }

        private void downloadPageLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // DownloadURL is passed to the shell as it stands.
            RemoteLocations.BrowseTo(DownloadURL);
        }

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places every control inside groupBox1 and starts the link and result label hidden. It
        /// also wires Load, FormClosing and the worker's DoWork and RunWorkerCompleted handlers.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.downloadPageLink = new System.Windows.Forms.LinkLabel();
            this.currentVersionDisplay = new System.Windows.Forms.Label();
            this.latestVersionDisplay = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.backgroundCheckUpdates = new System.ComponentModel.BackgroundWorker();
            this.closeButton = new System.Windows.Forms.Button();
            this.updateCheckResultDisplay = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current version:";
            // 
            // downloadPageLink
            // 
            this.downloadPageLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadPageLink.AutoSize = true;
            this.downloadPageLink.Location = new System.Drawing.Point(29, 86);
            this.downloadPageLink.Name = "downloadPageLink";
            this.downloadPageLink.Size = new System.Drawing.Size(198, 13);
            this.downloadPageLink.TabIndex = 1;
            this.downloadPageLink.TabStop = true;
            this.downloadPageLink.Text = "Click here to download the latest version";
            this.downloadPageLink.Visible = false;
            this.downloadPageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.downloadPageLink_LinkClicked);
            // 
            // currentVersionDisplay
            // 
            this.currentVersionDisplay.AutoSize = true;
            this.currentVersionDisplay.Location = new System.Drawing.Point(93, 16);
            this.currentVersionDisplay.Name = "currentVersionDisplay";
            this.currentVersionDisplay.Size = new System.Drawing.Size(40, 13);
            this.currentVersionDisplay.TabIndex = 2;
            this.currentVersionDisplay.Text = "1.0.0.0";
            // 
            // latestVersionDisplay
            // 
            this.latestVersionDisplay.AutoSize = true;
            this.latestVersionDisplay.Location = new System.Drawing.Point(93, 39);
            this.latestVersionDisplay.Name = "latestVersionDisplay";
            this.latestVersionDisplay.Size = new System.Drawing.Size(137, 13);
            this.latestVersionDisplay.TabIndex = 4;
            this.latestVersionDisplay.Text = "Determining latest version...";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Latest version:";
            // 
            // backgroundCheckUpdates
            // 
            this.backgroundCheckUpdates.WorkerSupportsCancellation = true;
            this.backgroundCheckUpdates.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundCheckUpdates_DoWork);
            this.backgroundCheckUpdates.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundCheckUpdates_RunWorkerCompleted);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(233, 81);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // updateCheckResultDisplay
            // 
            this.updateCheckResultDisplay.AutoSize = true;
            this.updateCheckResultDisplay.Location = new System.Drawing.Point(29, 61);
            this.updateCheckResultDisplay.Name = "updateCheckResultDisplay";
            this.updateCheckResultDisplay.Size = new System.Drawing.Size(109, 13);
            this.updateCheckResultDisplay.TabIndex = 6;
            this.updateCheckResultDisplay.Text = "Update Check Result";
            this.updateCheckResultDisplay.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.closeButton);
            this.groupBox1.Controls.Add(this.downloadPageLink);
            this.groupBox1.Controls.Add(this.updateCheckResultDisplay);
            this.groupBox1.Controls.Add(this.currentVersionDisplay);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.latestVersionDisplay);
            this.groupBox1.Location = new System.Drawing.Point(6, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(314, 110);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // CheckForUpdates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 120);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckForUpdates";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check for Updates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckForUpdates_FormClosing);
            this.Load += new System.EventHandler(this.CheckForUpdates_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
