using System;

namespace Tascker.Entities
{
    /// <summary>
    /// One clock's entry in a day's time sheet; Ordinal is the clock's position on the form.
    /// </summary>
    public class Timesheet
    {
        private string _workItem;
        private TimeSpan _duration;
        private int _ordinal;

        public Timesheet(string workItem, TimeSpan duration, int ordinal)
        {
            _workItem = workItem;
            _duration = duration;
            _ordinal = ordinal;
        }

        public string WorkItem
        {
            get { return _workItem; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
        }

        public int Ordinal
        {
            get { return _ordinal; }
        }
    }
}
