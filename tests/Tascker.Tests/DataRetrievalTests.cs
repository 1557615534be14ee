/*
 * Tests of DataRetrieval against a real database file, created in _folder for each test and
 * deleted with the folder afterwards. Days are saved with a total equal to the sum of their
 * entries. They are read back by date, by ID, as a template and as a week summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tascker.Classes;
using Tascker.Entities;
using Xunit;

namespace Tascker.Tests
{
    public class DataRetrievalTests : IDisposable
    {
        readonly string _folder = Ui.NewFolder();
        readonly ApplicationSettings _settings = new ApplicationSettings();
        readonly DataRetrieval _data;

        public DataRetrievalTests()
        {
            _settings.DatabasePath = Path.Combine(_folder, "Tascker.sdf");
            _data = new DataRetrieval(_settings);
            // The tables must exist before any save or query.
            _data.CreateDatabase();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        void Save(DateTime date, params Timesheet[] timesheets)
        {
            // The total is the sum of the entries' ticks: entries of 90 and 30 minutes give a
            // 2-hour day.
            var workday = new Workday { WorkDate = date, Duration = new TimeSpan(timesheets.Sum(p => p.Duration.Ticks)) };
            _data.SaveTimesheets(workday, timesheets.ToList());
        }

        static Timesheet Entry(string workItem, int minutes, int ordinal)
        {
            return new Timesheet(workItem, TimeSpan.FromMinutes(minutes), ordinal);
        }

        static string[] Describe(List<Timesheet> timesheets)
        {
            // An entry reads like Mail=00:30:00@0: task, duration and ordinal.
            return timesheets.Select(p => string.Format("{0}={1}@{2}", p.WorkItem, p.Duration, p.Ordinal)).ToArray();
        }

        [Fact]
        public void NewDayIsInsertedAndReadBack()
        {
            // Entries are saved out of ordinal order and must come back sorted by ordinal.
            Save(new DateTime(2026, 12, 14), Entry("Bob's report", 90, 1), Entry("Mail", 30, 0));

            var workday = _data.GetWorkDay("2026/12/14");
            Assert.NotEqual(0, workday.WorkDayID);
            Assert.Equal(new DateTime(2026, 12, 14), workday.WorkDate);
            Assert.Equal(TimeSpan.FromHours(2), workday.Duration);
            Assert.Equal(new[] { "Mail=00:30:00@0", "Bob's report=01:30:00@1" }, Describe(_data.GetTimeEntries(workday.WorkDayID)));
            // A date with no saved day yields WorkDayID 0.
            Assert.Equal(0, _data.GetWorkDay("2026/12/15").WorkDayID);
        }

        [Fact]
        public void SavingTheSameDayAgainReplacesItsEntries()
        {
            Save(new DateTime(2026, 12, 14), Entry("Mail", 30, 0), Entry("Calls", 10, 1));
            Save(new DateTime(2026, 12, 14), Entry("Mail", 45, 0));

            var workday = _data.GetWorkDay("2026/12/14");
            Assert.Equal(TimeSpan.FromMinutes(45), workday.Duration);
            // The second save replaces both the entry list and the day's total.
            Assert.Equal(new[] { "Mail=00:45:00@0" }, Describe(_data.GetTimeEntries(workday.WorkDayID)));
        }

        [Fact]
        public void TemplateIsTheNearestEarlierDaysTasksAtZero()
        {
            Save(new DateTime(2026, 12, 9), Entry("Old", 10, 0));
            Save(new DateTime(2026, 12, 11), Entry("Review", 20, 1), Entry("Build", 40, 0));
            Save(new DateTime(2026, 12, 14), Entry("Today", 5, 0));

            // The template comes from the nearest saved day before the given date, not an older
            // one or the date itself, with durations zeroed and ordinals kept.
            Assert.Equal(new[] { "Build=00:00:00@0", "Review=00:00:00@1" }, Describe(_data.GetTimeEntriesTemplate("2026/12/14")));
            // The earliest saved day has nothing before it, so its template is empty.
            Assert.Empty(_data.GetTimeEntriesTemplate("2026/12/09"));
        }

        [Fact]
        public void WeekSummaryGivesEachTasksTimePerDay()
        {
            Save(new DateTime(2026, 12, 13), Entry("Mail", 60, 0), Entry("Build", 120, 1));
            Save(new DateTime(2026, 12, 15), Entry("Mail", 30, 0));
            Save(new DateTime(2026, 12, 20), Entry("Next week", 30, 0));

            var week = _data.GetWorkWeekSummary(new DateTime(2026, 12, 13)).OrderBy(p => p.WorkItem).ToList();

            // Day1 is the start date and Day3 two days later; the save seven days after the start
            // falls outside the week.
            Assert.Equal(new[] { "Build", "Mail" }, week.Select(p => p.WorkItem));
            Assert.Equal(TimeSpan.FromHours(2), week[0].Day1);
            Assert.Null(week[0].Day3);
            Assert.Equal(TimeSpan.FromHours(1), week[1].Day1);
            Assert.Null(week[1].Day2);
            Assert.Equal(TimeSpan.FromMinutes(30), week[1].Day3);
            // 60 minutes on Day1 plus 30 on Day3 give a 90-minute total; days without entries stay
            // null.
            Assert.Equal(TimeSpan.FromMinutes(90), week[1].WeekTotal);
        }

        [Fact]
        public void FailingSaveRollsTheDayBack()
        {
            var server = new SqlCompact(string.Format("Data Source={0}", _settings.DatabasePath));
            server.OpenConnection();
            // Dropping the entries table makes saving the entries fail.
            server.ExecuteNonQuery("DROP TABLE TimeSheet");
            server.CloseConnection();

            Assert.ThrowsAny<Exception>(() => Save(new DateTime(2026, 12, 14), Entry("Mail", 30, 0)));
            // The failed save must leave no workday row behind.
            Assert.Equal(0, _data.GetWorkDay("2026/12/14").WorkDayID);
        }
    }
}
