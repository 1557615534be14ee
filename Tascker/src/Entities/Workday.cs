using System;

namespace Tascker.Entities
{
    /// <summary>
    /// One day's time sheet header; WorkDayID stays 0 until the day is read from the database.
    /// </summary>
    public class Workday
    {
        private int _workDayID;
        private DateTime _workDate;
        private TimeSpan _duration;

        public int WorkDayID
        {
            get { return _workDayID; }
            set { _workDayID = value; }
        }

        public DateTime WorkDate
        {
            get { return _workDate; }
            set { _workDate = value; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
    }
}
