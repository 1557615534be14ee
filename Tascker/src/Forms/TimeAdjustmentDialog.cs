/*
 * Modal dialog whose OK and Cancel buttons set DialogResult; after OK the caller reads
 * AdjustmentType and AdjustmentValue, both computed from the controls on each read.
 */
namespace Tascker.Forms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks whether to add or subtract time from a clock, and how much.
    /// </summary>
    public class TimeAdjustmentDialog : Form
    {
        public enum TimeAdjustmentType
        {
            Add,
            Subtract
        }

        private System.ComponentModel.IContainer components = null;

        public TimeAdjustmentDialog()
        {
            InitializeComponent();
        }

        public TimeAdjustmentType AdjustmentType
        {
            // Add is the default, since addOption starts checked.
            get { return subtractOption.Checked ? TimeAdjustmentType.Subtract : TimeAdjustmentType.Add; }
        }

        public TimeSpan AdjustmentValue
        {
            // Hours go up to 999 and minutes and seconds to 59, so the largest value is 999:59:59.
            get { return new TimeSpan(ShownValue(hoursInput), ShownValue(minutesInput), ShownValue(secondsInput)); }
        }

        /// <summary>
        /// The number a field shows, within its bounds; an empty field counts as 0. The text is read
        /// because Mono's NumericUpDown keeps Value at 0 after the first change of its text.
        /// </summary>
        internal static int ShownValue(NumericUpDown field)
        {
            decimal shown;
            decimal.TryParse(field.Text, out shown);
            // Text 75 in the minutes field gives 59, unparsable text gives 0, and any fraction is
            // dropped by the cast to int. TimeTransferDialog reads its own fields through this
            // method too.
            return (int)Math.Min(field.Maximum, Math.Max(field.Minimum, shown));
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
            this.addOption = new System.Windows.Forms.RadioButton();
            this.subtractOption = new System.Windows.Forms.RadioButton();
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
            // addOption
            // 
            this.addOption.AutoSize = true;
            this.addOption.Checked = true;
            this.addOption.Location = new System.Drawing.Point(12, 12);
            this.addOption.Name = "addOption";
            this.addOption.Size = new System.Drawing.Size(44, 17);
            this.addOption.TabIndex = 0;
            this.addOption.TabStop = true;
            this.addOption.Text = "Add";
            // 
            // subtractOption
            // 
            this.subtractOption.AutoSize = true;
            this.subtractOption.Location = new System.Drawing.Point(80, 12);
            this.subtractOption.Name = "subtractOption";
            this.subtractOption.Size = new System.Drawing.Size(65, 17);
            this.subtractOption.TabIndex = 1;
            this.subtractOption.Text = "Subtract";
            // 
            // hoursInput
            // 
            this.hoursInput.Location = new System.Drawing.Point(12, 40);
            this.hoursInput.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.hoursInput.Name = "hoursInput";
            this.hoursInput.Size = new System.Drawing.Size(50, 20);
            this.hoursInput.TabIndex = 2;
            // 
            // minutesInput
            // 
            this.minutesInput.Location = new System.Drawing.Point(68, 40);
            this.minutesInput.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.minutesInput.Name = "minutesInput";
            this.minutesInput.Size = new System.Drawing.Size(50, 20);
            this.minutesInput.TabIndex = 3;
            // 
            // secondsInput
            // 
            this.secondsInput.Location = new System.Drawing.Point(124, 40);
            this.secondsInput.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.secondsInput.Name = "secondsInput";
            this.secondsInput.Size = new System.Drawing.Size(50, 20);
            this.secondsInput.TabIndex = 4;
            // 
            // timeLabel
            // 
            this.timeLabel.AutoSize = true;
            this.timeLabel.Location = new System.Drawing.Point(180, 42);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Text = "h : m : s";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(68, 72);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(149, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // TimeAdjustmentDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(236, 107);
            this.Controls.Add(this.addOption);
            this.Controls.Add(this.subtractOption);
            this.Controls.Add(this.hoursInput);
            this.Controls.Add(this.minutesInput);
            this.Controls.Add(this.secondsInput);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeAdjustmentDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Adjust Time";
            ((System.ComponentModel.ISupportInitialize)(this.hoursInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton addOption;
        private System.Windows.Forms.RadioButton subtractOption;
        private System.Windows.Forms.NumericUpDown hoursInput;
        private System.Windows.Forms.NumericUpDown minutesInput;
        private System.Windows.Forms.NumericUpDown secondsInput;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
