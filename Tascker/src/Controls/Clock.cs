using System;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Tascker.Forms;
using Tascker.Properties;

namespace Tascker.Controls
{
    public partial class Clock : UserControl
    {
        #region Constructors

        public Clock()
        {
            InitializeComponent();
            // The stopwatch exists before any event fires, so Duration is readable from the first
            // paint onwards.
            this.StopWatch = new Stopwatch();
        }

        public Clock(string label, TimeSpan initialOffset)
            : this()
        {
            this.clockLabel.Text = label;
            this.InitialOffset = initialOffset;

            return;
        }


        #endregion


        #region Attributes


        /// <summary>
        /// Time carried into this clock from outside its stopwatch: the starting value plus every
        /// manual or dragged adjustment. Kept apart so adjustments never have to touch the running
        /// stopwatch.
        /// </summary>
        private TimeSpan InitialOffset
        {
            get;
            set;
        }


        public TimeSpan Duration
        {
            get
            {
                // Shown time is the stopwatch's run time plus the offset, e.g. 00:10:00 elapsed
                // with a 01:30:00 offset shows 01:40:00.
                return this.StopWatch.Elapsed.Add(this.InitialOffset);
            }
        }


        public string Label
        {
            get
            {
                return this.clockLabel.Text;
            }
            set
            {
                this.clockLabel.Text = value;

                return;
            }
        }


        #endregion


        #region Behaviors

        /// <summary>
        /// Starts the timer associated with this clock.
        /// </summary>
        public void Start()
        {
            // stop all other clocks on this form
            this.StopAll();

            // Start can be reached again through the toggle's CheckedChanged, so the guard keeps
            // ClockStarted from firing twice for one start.
            if (this.StopWatch.IsRunning == false)
            {
                this.StopWatch.Start();

                this.timer.Enabled = true;
                this.timerRunToggle.Text = "Stop";

                this.InvokeClockStarted(new EventArgs());
            }

            this.Refresh();

            // return nothing
            return;
        }


        /// <summary>
        /// Stops the timer associated with this clock.
        /// </summary>
        public void Stop()
        {
            if (this.StopWatch.IsRunning)
            {
                this.StopWatch.Stop();

                this.timer.Enabled = false;
                this.timerRunToggle.Text = "Start";

                // Unchecking the toggle re-enters Stop through CheckedChanged; the IsRunning guard
                // above turns that second call into only a repaint.
                if (this.timerRunToggle.Checked) this.timerRunToggle.Checked = false;
            }

            this.Refresh();

            // return nothing
            return;
        }


        public void StopAll()
        {
            // Stops every control in the parent panel, this one included, which is how only one
            // clock runs at a time. Every control in that panel must be a Clock or the cast
            // throws.
            FlowLayoutPanel parent = this.Parent as FlowLayoutPanel;
            if (parent != null)
            {
                foreach (var control in parent.Controls)
                {
                    ((Clock)control).Stop();
                }
            }

            return;
        }


        /// <summary>
        /// Reports the repaint timer rather than the stopwatch; the two are switched on and off
        /// together.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return this.timer.Enabled;
            }
        }


        #endregion


        #region Helper Methods
        
        private Stopwatch StopWatch
        {
            get;
            set;
        }

        #endregion


        #region Events


        private void Clock_Load(object sender, EventArgs e)
        {
            // announce to the form that this clock has been added
            this.InvokeClockAdded(e);

            return;
        }


        public event EventHandler ClockAdded;
        
        private void InvokeClockAdded(EventArgs e)
        {
            // if ClockAdded is not null, then do...
            if (this.ClockAdded != null)
            {
                this.ClockAdded(this, e);
            }

            return;
        }


        public event EventHandler ClockStarted;

        private void InvokeClockStarted(EventArgs e)
        {
            // if ClockStarted is not null, then do...
            if (this.ClockStarted != null)
            {
                this.ClockStarted(this, e);
            }

            return;
        }

        public event EventHandler ClockRemoved;

        public void InvokeClockRemoved(EventArgs e)
        {
            // if ClockRemoved is not null, then do...
            if (this.ClockRemoved != null)
            {
                this.ClockRemoved(this, e);
            }

            return;
        }


        private void timerRunToggle_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox originator = (CheckBox)sender;

            // Set before Start or Stop so IsRunning, and the bold font in Clock_Paint, follow the
            // button at once.
            this.timer.Enabled = originator.Checked;

            if (originator.Checked)
                this.Start();
            else
                this.Stop();

            // return nothing
            return;
        }


        /// <summary>
        /// Drawing uses the whole hours, two digits at least, so a duration of 25 hours shows as
        /// 25:00:00.
        /// </summary>
        private void Clock_Paint(object sender, PaintEventArgs e)
        {
            // create a new font
            Font clockFont = new Font(this.Font.FontFamily, 16, this.IsRunning ? FontStyle.Bold : FontStyle.Regular);

            // use the same font's height for vertical centering
            int startY = (this.Height - clockFont.Height) / 2;

            // format the clock
            string formattedClock = string.Format("{0}:{1}:{2}",
                ((int)this.Duration.TotalHours).ToString("00"),
                this.Duration.Minutes.ToString("00"),
                this.Duration.Seconds.ToString("00"));

            // display the clock
            TextRenderer.DrawText(e.Graphics, formattedClock, clockFont, new Point(0, startY), SystemColors.ControlText);
            clockFont.Dispose();
        }


        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer fires once a second, so a running clock repaints its time every second.
            this.Refresh();

            // return nothing
            return;
        }


        private void adjustTimeButton_Click(object sender, EventArgs e)
        {
            TimeAdjustmentDialog dialog = new TimeAdjustmentDialog();
            dialog.ShowDialog(this);

            // if OK was selected...
            if (dialog.DialogResult.Equals(DialogResult.OK))
            {
                // see what the user chose...
                switch (dialog.AdjustmentType)
                {
                    case TimeAdjustmentDialog.TimeAdjustmentType.Add:
                        // add the time to the clock
                        this.InitialOffset = this.InitialOffset.Add(dialog.AdjustmentValue);
                        break;

                    // A subtraction larger than the current Duration is skipped silently, keeping
                    // the clock from going below zero.
                    case TimeAdjustmentDialog.TimeAdjustmentType.Subtract:
                        // make sure the time we're subtracting doesn't make the clock go negative
                        if (dialog.AdjustmentValue <= this.Duration)
                            this.InitialOffset = this.InitialOffset.Subtract(dialog.AdjustmentValue);
                        break;
                }

                // refresh the display locally...
                this.Refresh();
            }
            dialog.Dispose();

            // return nothing
            return;
        }


        #endregion


        #region Drag Drop

        /// <summary>
        /// The clock itself is the drag payload; the drop target reads it back by type to find the
        /// source.
        /// </summary>
        private void timeAdjustmentImage_MouseDown(object sender, MouseEventArgs e)
        {
            // ignition
            this.DoDragDrop(this, DragDropEffects.Copy);

            // return nothing
            return;
        }


        /// <summary>
        /// Dropping a clock onto itself is refused so a transfer never has the same clock at both
        /// ends.
        /// </summary>
        private void Clock_DragEnter(object sender, DragEventArgs e)
        {
            // only something that is allowable is another clock,
            // and it must not be this same clock
            if ((e.Data.GetDataPresent(typeof(Clock))) &&
                (!e.Data.GetData(typeof(Clock)).Equals(this)))
                e.Effect = DragDropEffects.Copy; // allow

            // otherwise, disallow
            else
                e.Effect = DragDropEffects.None;

            // return nothing
            return;
        }


        private void Clock_DragDrop(object sender, DragEventArgs e)
        {
            // if there's a clock and it's not transferring to this clock...
            if ((e.Data.GetDataPresent(typeof(Clock))) &&
                (!e.Data.GetData(typeof(Clock)).Equals(this)))
            {
                // show the dialog
                TimeTransferDialog dialog = new TimeTransferDialog();
                dialog.ShowDialog(this);

                // ok was selected, do the time transfer
                if (dialog.DialogResult.Equals(DialogResult.OK))
                {
                    // The source is read only after the dialog closes, and its Duration is checked
                    // then, because a running source keeps counting while the dialog is open.
                    Clock source = (Clock)e.Data.GetData(typeof(Clock));

                    // only transfer if the value is less than or equal to the total running time
                    if (source.Duration >= dialog.TransferValue)
                    {
                        // remove time from the source clock
                        source.InitialOffset = source.InitialOffset.Subtract(dialog.TransferValue);
                        source.Refresh();

                        // add the same amount to THIS clock
                        this.InitialOffset = this.InitialOffset.Add(dialog.TransferValue);
                        this.Refresh();
                    }
                }
                dialog.Dispose();
            }

            // return nothing
            return;
        }
        
        #endregion

        #region Remove Clock

        private void removeClock_MouseEnter(object sender, EventArgs e)
        {
            // make the border visible
            this.removeClock.BorderStyle = BorderStyle.FixedSingle;

            // return nothing
            return;
        }


        private void removeClock_MouseLeave(object sender, EventArgs e)
        {
            // hide the border
            this.removeClock.BorderStyle = BorderStyle.None;

            // return nothing
            return;
        }


        /// <summary>
        /// No is the default button, so pressing Enter does not remove the clock. This control only
        /// raises ClockRemoved; the subscriber takes the clock off the form.
        /// </summary>
        private void removeClock_Click(object sender, EventArgs e)
        {
            // confirm removal.
            // ask the user if he wants to remove this clock
            DialogResult dr = MessageBox.Show("Are you sure you want to remove this clock?", Resources.Prompt_GenericTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            // if yes then remove
            if ((dr.Equals(DialogResult.Yes)))
                this.InvokeClockRemoved(e);

            // return nothing
            return;
        }


        #endregion

    }
}
