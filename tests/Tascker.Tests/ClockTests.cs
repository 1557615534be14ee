/*
 * UI tests for Clock controls placed in a FlowLayoutContainerEx on a shown form. They cover
 * starting and stopping clocks, the plus/minus adjustment, dragging time from one clock to
 * another, and reordering clocks by dragging. Each test gets a new form from the constructor,
 * disposed afterwards, and the expected durations follow from simple sums on the starting values.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tascker.Controls;
using Tascker.ExtendedControls;
using Tascker.Wrappers;
using Xunit;

namespace Tascker.Tests
{
    public class ClockTests : IDisposable
    {
        readonly Form _form = new Form { ClientSize = new Size(600, 300) };
        readonly FlowLayoutContainerEx _panel = new FlowLayoutContainerEx { Dock = DockStyle.Fill, AllowDrop = true };

        public ClockTests()
        {
            _form.Controls.Add(_panel);
            _form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the panel and every clock on it.
            _form.Dispose();
        }

        Clock Add(string label, TimeSpan time)
        {
            var clock = new Clock(label, time);
            _panel.Controls.Add(clock);
            return clock;
        }

        [Fact]
        public void StartingAClockStopsTheOthersAndItsTimeRuns()
        {
            var mail = Add("Mail", TimeSpan.FromMinutes(5));
            var build = Add("Build", TimeSpan.Zero);
            Clock started = null;
            build.ClockStarted += (s, e) => started = (Clock)s;

            Ui.Get<CheckBox>(mail, "timerRunToggle").Checked = true;
            Assert.True(mail.IsRunning);
            // The short sleep lets the running clock add time beyond its 5-minute start.
            System.Threading.Thread.Sleep(20);
            Assert.True(mail.Duration > TimeSpan.FromMinutes(5));

            // Starting a second clock must stop the first and untick its toggle, and only the
            // started clock raises ClockStarted.
            Ui.Get<CheckBox>(build, "timerRunToggle").Checked = true;
            Assert.True(build.IsRunning);
            Assert.False(mail.IsRunning);
            Assert.False(Ui.Get<CheckBox>(mail, "timerRunToggle").Checked);
            Assert.Same(build, started);

            build.Stop();
            var stopped = build.Duration;
            // A stopped clock must keep its time across the same sleep.
            System.Threading.Thread.Sleep(20);
            Assert.Equal(stopped, build.Duration);
        }

        [Fact]
        public void PlusMinusAddsAndSubtractsNoMoreThanTheClockHolds()
        {
            var clock = Add("Mail", TimeSpan.FromMinutes(30));
            var button = Ui.Get<Button>(clock, "adjustTimeButton");

            Ui.AnswerTime("TimeAdjustmentDialog", new TimeSpan(1, 2, 3));
            button.PerformClick();
            // Adding 1:02:03 to 0:30:00 gives 1:32:03.
            Assert.Equal(new TimeSpan(1, 32, 3), clock.Duration);

            Action<Form> subtract = f => Ui.Get<RadioButton>(f, "subtractOption").Checked = true;
            Ui.AnswerTime("TimeAdjustmentDialog", TimeSpan.FromHours(2), subtract);
            button.PerformClick();
            // Taking 2:00:00 from 1:32:03 would go below zero, so the clock is left unchanged.
            Assert.Equal(new TimeSpan(1, 32, 3), clock.Duration);

            Ui.AnswerTime("TimeAdjustmentDialog", TimeSpan.FromMinutes(32), subtract);
            button.PerformClick();
            // 1:32:03 minus 0:32:00 leaves 1:00:03.
            Assert.Equal(new TimeSpan(1, 0, 3), clock.Duration);

            Ui.Answer("TimeAdjustmentDialog", f => Ui.Get<Button>(f, "cancelButton").PerformClick());
            button.PerformClick();
            // Cancel leaves the time as it was.
            Assert.Equal(new TimeSpan(1, 0, 3), clock.Duration);
        }

        [Fact]
        public void DroppingAClockIconMovesNoMoreTimeThanTheSourceHolds()
        {
            var source = Add("Mail", TimeSpan.FromHours(2));
            var target = Add("Build", TimeSpan.FromMinutes(10));
            // A drop that carries the Clock itself, with Copy allowed, is the time-transfer kind;
            // the reorder tests carry a DragWrapper with Move instead.
            var drop = new DragEventArgs(new DataObject(source), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);

            Ui.Call(target, "Clock_DragEnter", target, drop);
            Assert.Equal(DragDropEffects.Copy, drop.Effect);
            var onItself = new DragEventArgs(new DataObject(target), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Call(target, "Clock_DragEnter", target, onItself);
            // A clock dropped on itself is refused.
            Assert.Equal(DragDropEffects.None, onItself.Effect);

            Ui.AnswerTime("TimeTransferDialog", TimeSpan.FromMinutes(30));
            Ui.Call(target, "Clock_DragDrop", target, drop);
            Assert.Equal(TimeSpan.FromMinutes(90), source.Duration);
            // 30 minutes move: the source drops from 120 to 90 and the target rises from 10 to 40.
            Assert.Equal(TimeSpan.FromMinutes(40), target.Duration);

            Ui.AnswerTime("TimeTransferDialog", TimeSpan.FromHours(3));
            Ui.Call(target, "Clock_DragDrop", target, drop);
            Assert.Equal(TimeSpan.FromMinutes(90), source.Duration);
            // Three hours is more than the source's 90 minutes, so nothing moves on either side.
            Assert.Equal(TimeSpan.FromMinutes(40), target.Duration);
        }

        [Fact]
        public void DraggingAClockOntoAnotherReordersThePanel()
        {
            var first = Add("First", TimeSpan.Zero);
            var second = Add("Second", TimeSpan.Zero);
            var third = Add("Third", TimeSpan.Zero);
            _panel.PerformLayout();

            // the window system delivers the drag to the clock under the pointer
            Action<Control, Control> drag = (item, target) =>
            {
                // Aims 5 pixels inside the target's top-left corner, converted to screen
                // coordinates because drag events carry them.
                var drop = Drop(item, _panel.PointToScreen(new Point(target.Left + 5, target.Top + 5)));
                Ui.Call(target, "OnDragEnter", drop);
                Assert.Equal(DragDropEffects.Move, drop.Effect);
                Ui.Call(target, "OnDragDrop", drop);
                _panel.PerformLayout();
            };

            drag(first, third);
            // The dragged clock takes the place just before the target: dragging first onto third
            // gives second, first, third.
            Assert.Equal(new Control[] { second, first, third }, new[] { _panel.Controls[0], _panel.Controls[1], _panel.Controls[2] });
            drag(third, second);
            // Then dragging third onto second puts third at the front.
            Assert.Equal(new Control[] { third, second, first }, new[] { _panel.Controls[0], _panel.Controls[1], _panel.Controls[2] });
        }

        [Fact]
        public void DroppingAClockOnEmptyPanelSpaceMovesItToTheEnd()
        {
            var first = Add("First", TimeSpan.Zero);
            var second = Add("Second", TimeSpan.Zero);
            var third = Add("Third", TimeSpan.Zero);
            _panel.PerformLayout();

            // The point lies in the panel's bottom-right corner, where no clock sits, so the drop
            // lands on the panel itself.
            var drop = Drop(first, _panel.PointToScreen(new Point(_panel.Width - 5, _panel.Height - 5)));
            Ui.Call(_panel, "OnDragEnter", drop);
            Ui.Call(_panel, "OnDragDrop", drop);

            Assert.Equal(new Control[] { second, third, first }, _panel.Controls.Cast<Control>());
        }

        static DragEventArgs Drop(Control item, Point at)
        {
            // Move is both the allowed and the current effect, the kind OnDragEnter accepts for
            // reordering.
            return new DragEventArgs(new DataObject(new DragWrapper(item)), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move);
        }
    }
}
