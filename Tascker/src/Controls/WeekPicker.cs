using System;
using System.Globalization;
using System.Windows.Forms;

namespace Tascker.Controls
{
    /// <summary>
    /// A date picker whose StartDate is the first day, by the culture's FirstDayOfWeek, of the week
    /// that holds the chosen date.
    /// </summary>
    public class WeekPicker : DateTimePicker
    {
        public DateTime StartDate
        {
            get
            {
                int firstDay = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                return this.Value.Date.AddDays(-(((int)this.Value.DayOfWeek - firstDay + 7) % 7));
            }
        }
    }
}
