/*
 * Modal dialog that returns a single h:m:s amount through TransferValue once OK sets the
 * DialogResult. Unlike TimeAdjustmentDialog, it has no add or subtract choice.
 */
namespace Tascker.Forms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks how much time to move from one clock to another.
    /// </summary>
    public class TimeTransferDialog : Form
    {
        private System.ComponentModel.IContainer components = null;

        public TimeTransferDialog()
        {
            InitializeComponent();
        }

        public TimeSpan TransferValue
        {
            get
            {
                // Fields are read through TimeAdjustmentDialog.ShownValue, so the same clamping
                // applies: at most 999:59:59, and empty or unparsable fields count as 0.
                return new TimeSpan(TimeAdjustmentDialog.ShownValue(hoursInput),
                                    TimeAdjustmentDialog.ShownValue(minutesInput),
                                    TimeAdjustmentDialog.ShownValue(secondsInput));
            }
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
            this.hoursInput = new System.Windows.Forms.NumericUpDown();
            this.minutesInput = new System.Windows.Forms.NumericUpDown();
            this.secondsInput = new System.Windows.Forms.NumericUpDown();
            this.timeLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.hoursInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsInput)).BeginInit();
            this.SuspendLayout();
            // 
            // hoursInput
            // 
            this.hoursInput.Location = new System.Drawing.Point(12, 12);
            this.hoursInput.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.hoursInput.Name = "hoursInput";
            this.hoursInput.Size = new System.Drawing.Size(50, 20);
            this.hoursInput.TabIndex = 2;
            // 
            // minutesInput
            // 
            this.minutesInput.Location = new System.Drawing.Point(68, 12);
            this.minutesInput.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.minutesInput.Name = "minutesInput";
            this.minutesInput.Size = new System.Drawing.Size(50, 20);
            this.minutesInput.TabIndex = 3;
            // 
            // secondsInput
            // 
            this.secondsInput.Location = new System.Drawing.Point(124, 12);
            this.secondsInput.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.secondsInput.Name = "secondsInput";
            this.secondsInput.Size = new System.Drawing.Size(50, 20);
            this.secondsInput.TabIndex = 4;
            // 
            // timeLabel
            // 
            this.timeLabel.AutoSize = true;
            this.timeLabel.Location = new System.Drawing.Point(180, 14);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Text = "h : m : s";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(68, 44);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(149, 44);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // TimeTransferDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(236, 79);
            this.Controls.Add(this.hoursInput);
            this.Controls.Add(this.minutesInput);
            this.Controls.Add(this.secondsInput);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeTransferDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transfer Time";
            ((System.ComponentModel.ISupportInitialize)(this.hoursInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.NumericUpDown hoursInput;
        private System.Windows.Forms.NumericUpDown minutesInput;
        private System.Windows.Forms.NumericUpDown secondsInput;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
