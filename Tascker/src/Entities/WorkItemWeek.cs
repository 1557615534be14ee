/*
 * Holds one work item's time for seven consecutive days, as filled by GetWorkWeekSummary. Each day
 * is nullable, so a day with no entries stays distinct from a day logged as zero. WeekTotal adds
 * up whichever days have a value.
 */
using System;

namespace Tascker.Entities
{
    public class WorkItemWeek
    {
        private string _workItem;
        /// <summary>
        /// Day1 is the week's start date and Day7 is the sixth day after it. Null means nothing was
        /// logged for this item that day.
        /// </summary>
        private TimeSpan? _day1;
        private TimeSpan? _day2;
        private TimeSpan? _day3;
        private TimeSpan? _day4;
        private TimeSpan? _day5;
        private TimeSpan? _day6;
        private TimeSpan? _day7;

        public string WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        public TimeSpan? Day1
        {
            get { return _day1; }
            set { _day1 = value; }
        }

        public TimeSpan? Day2
        {
            get { return _day2; }
            set { _day2 = value; }
        }

        public TimeSpan? Day3
        {
            get { return _day3; }
            set { _day3 = value; }
        }

        public TimeSpan? Day4
        {
            get { return _day4; }
            set { _day4 = value; }
        }

        public TimeSpan? Day5
        {
            get { return _day5; }
            set { _day5 = value; }
        }

        public TimeSpan? Day6
        {
            get { return _day6; }
            set { _day6 = value; }
        }

        public TimeSpan? Day7
        {
            get { return _day7; }
            set { _day7 = value; }
        }

        public TimeSpan WeekTotal
        {
            get
            {
                // The total starts at zero, so an item with every day null totals zero.
                TimeSpan total = new TimeSpan();

                // Null days are skipped. For example, Day1 of 2 hours and Day3 of 1.5 hours, with
                // the rest null, total 3.5 hours.
                if (Day1.HasValue) total = total.Add(Day1.Value);
                if (Day2.HasValue) total = total.Add(Day2.Value);
                if (Day3.HasValue) total = total.Add(Day3.Value);
                if (Day4.HasValue) total = total.Add(Day4.Value);
                if (Day5.HasValue) total = total.Add(Day5.Value);
                if (Day6.HasValue) total = total.Add(Day6.Value);
                if (Day7.HasValue) total = total.Add(Day7.Value);

                return total;
            }
        }
    }
}
