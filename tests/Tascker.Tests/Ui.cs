using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tascker.Tests
{
    /// <summary>
    /// Reaches the designer's private controls and handlers, and answers modal dialogs the way a
    /// person would.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            var type = owner as Type ?? owner.GetType();
            return type.GetMethod(method, Any).Invoke(owner is Type ? null : owner, args);
        }

        /// <summary>
        /// Once a form of the named type is open, hands it to answer.
        /// </summary>
        public static void Answer(string formType, Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (form == null) return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Types a time dialog's hours, minutes and seconds into their edit boxes, one change each,
        /// and presses its OK button.
        /// </summary>
        public static void AnswerTime(string formType, TimeSpan time, Action<Form> before = null)
        {
            Answer(formType, form =>
            {
                if (before != null) before(form);
                Type(Get<NumericUpDown>(form, "hoursInput"), time.Hours);
                Type(Get<NumericUpDown>(form, "minutesInput"), time.Minutes);
                Type(Get<NumericUpDown>(form, "secondsInput"), time.Seconds);
                Get<Button>(form, "okButton").PerformClick();
            });
        }

        static void Type(NumericUpDown field, int value)
        {
            field.Controls.OfType<TextBox>().Single().Text = value.ToString();
        }

        public static void PumpUntil(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "tascker-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
