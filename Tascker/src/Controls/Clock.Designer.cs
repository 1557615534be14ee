namespace Tascker.Controls
{
    partial class Clock
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.clockLabel = new System.Windows.Forms.TextBox();
            this.timerRunToggle = new System.Windows.Forms.CheckBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.adjustTimeButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timeAdjustmentImage = new Tascker.ExtendedControls.TimeAdjustmentImage(this.components);
            this.removeClock = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.timeAdjustmentImage)).BeginInit();
            this.SuspendLayout();
            // 
            // clockLabel
            // 
            this.clockLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clockLabel.Location = new System.Drawing.Point(3, 3);
            this.clockLabel.Name = "clockLabel";
            this.clockLabel.Size = new System.Drawing.Size(141, 20);
            this.clockLabel.TabIndex = 2;
            // 
            // timerRunToggle
            // 
            this.timerRunToggle.Appearance = System.Windows.Forms.Appearance.Button;
            this.timerRunToggle.Location = new System.Drawing.Point(3, 57);
            this.timerRunToggle.Name = "timerRunToggle";
            this.timerRunToggle.Size = new System.Drawing.Size(104, 24);
            this.timerRunToggle.TabIndex = 3;
            this.timerRunToggle.Text = "Start";
            this.timerRunToggle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.timerRunToggle.UseVisualStyleBackColor = true;
            this.timerRunToggle.CheckedChanged += new System.EventHandler(this.timerRunToggle_CheckedChanged);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // adjustTimeButton
            // 
            this.adjustTimeButton.Location = new System.Drawing.Point(113, 58);
            this.adjustTimeButton.Name = "adjustTimeButton";
            this.adjustTimeButton.Size = new System.Drawing.Size(49, 23);
            this.adjustTimeButton.TabIndex = 4;
            this.adjustTimeButton.Text = "+/-";
            this.toolTip1.SetToolTip(this.adjustTimeButton, "Add or subtract time from this clock.");
            this.adjustTimeButton.UseVisualStyleBackColor = true;
            this.adjustTimeButton.Click += new System.EventHandler(this.adjustTimeButton_Click);
            // 
            // timeAdjustmentImage
            // 
            this.timeAdjustmentImage.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.timeAdjustmentImage.Image = global::Tascker.Properties.Resources._1305554787_Clock4;
            this.timeAdjustmentImage.Location = new System.Drawing.Point(127, 29);
            this.timeAdjustmentImage.Name = "timeAdjustmentImage";
            this.timeAdjustmentImage.Size = new System.Drawing.Size(23, 23);
            this.timeAdjustmentImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.timeAdjustmentImage.TabIndex = 5;
            this.timeAdjustmentImage.TabStop = false;
            this.toolTip1.SetToolTip(this.timeAdjustmentImage, "Drag this icon to another clock to move time spent to that clock.");
            this.timeAdjustmentImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.timeAdjustmentImage_MouseDown);
            // 
            // removeClock
            // 
            this.removeClock.AutoSize = true;
            this.removeClock.Cursor = System.Windows.Forms.Cursors.Hand;
            this.removeClock.Location = new System.Drawing.Point(148, 3);
            this.removeClock.Name = "removeClock";
            this.removeClock.Size = new System.Drawing.Size(12, 13);
            this.removeClock.TabIndex = 6;
            this.removeClock.Text = "x";
            this.removeClock.Click += new System.EventHandler(this.removeClock_Click);
            this.removeClock.MouseEnter += new System.EventHandler(this.removeClock_MouseEnter);
            this.removeClock.MouseLeave += new System.EventHandler(this.removeClock_MouseLeave);
            // 
            // Clock
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.removeClock);
            this.Controls.Add(this.timeAdjustmentImage);
            this.Controls.Add(this.adjustTimeButton);
            this.Controls.Add(this.timerRunToggle);
            this.Controls.Add(this.clockLabel);
            this.Name = "Clock";
            this.Size = new System.Drawing.Size(165, 89);
            this.Load += new System.EventHandler(this.Clock_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Clock_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Clock_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Clock_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.timeAdjustmentImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox clockLabel;
        private System.Windows.Forms.CheckBox timerRunToggle;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Button adjustTimeButton;
        private Tascker.ExtendedControls.TimeAdjustmentImage timeAdjustmentImage;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label removeClock;
    }
}
