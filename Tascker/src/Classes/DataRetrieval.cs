/*
 * Reads and writes a time-tracking database through SqlCompact, opening a new connection for each
 * call from DatabasePath in the settings and closing it before returning. Days are stored in
 * WorkDay rows keyed by a date string and linked by WorkDayID to TimeSheet rows, each holding one
 * work item, with durations kept as TimeSpan tick counts. CreateDatabase must run before the other
 * methods can find any tables. SaveTimesheets writes a day and its items inside one transaction.
 * The read methods return them for one day, as a template from an earlier day, or pivoted into one
 * row per work item over seven days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using Tascker.Entities;

namespace Tascker.Classes
{
    public class DataRetrieval
    {
        /// <summary>
        /// Supplies DatabasePath, from which every method builds its connection string.
        /// </summary>
        private readonly ApplicationSettings _appSettings = new ApplicationSettings();

        /// <summary>
        /// Keeps the given settings, and every later call reads its database path from them.
        /// </summary>
        public DataRetrieval(ApplicationSettings settings)
        {
            _appSettings = settings;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal: it's becomes
        /// it''s. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the database at DatabasePath with the schema shipped in Data\Tascker.sql beside
        /// the program.
        /// </summary>
        public void CreateDatabase()
        {
            var connectionString = string.Format("Data Source={0}", _appSettings.DatabasePath);
            // The folder holding the database file is created first so the file can be created in
            // it. CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_appSettings.DatabasePath)));
            using (var engine = new SqlCeEngine(connectionString))
            {
                engine.CreateDatabase();
            }

            var server = new SqlCompact(connectionString);
            server.OpenConnection();
            // The schema path is resolved from the program's base directory, not the current
            // working directory.
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Data", "Tascker.sql")));
            // The script is split on semicolons and run one statement at a time. Blank pieces,
            // such as the text after the last semicolon, are skipped.
            foreach (var statement in schema.Split(';'))
            {
                if (statement.Trim().Length > 0) server.ExecuteNonQuery(statement);
            }
            server.CloseConnection();
        }

        public Workday GetWorkDay(string workDate)
        {
            var server = new SqlCompact(string.Format("Data Source={0}", _appSettings.DatabasePath));

            server.OpenConnection();
            var sql = string.Format("SELECT WorkDayID, WorkDate, Duration FROM WorkDay WHERE WorkDate = '{0}'", EscapeSql(workDate));
            var dt = server.ExecuteReader(sql);
            // When no row matches the date, this Workday is returned with its fields at their
            // defaults, not as null.
            var workday = new Workday();

            if (dt.Rows.Count > 0)
            {
                workday.WorkDayID = Convert.ToInt32(dt.Rows[0]["WorkDayID"]);
                workday.WorkDate = Convert.ToDateTime(dt.Rows[0]["WorkDate"]);
                // Durations are stored as ticks, so a stored 36000000000 becomes one hour.
                workday.Duration = new TimeSpan(Convert.ToInt64(dt.Rows[0]["Duration"]));
            }

            server.CloseConnection();

            return workday;
        }

        public List<Timesheet> GetTimeEntries(long workdayID)
        {
            var server = new SqlCompact(string.Format("Data Source={0}", _appSettings.DatabasePath));

            server.OpenConnection();
            // workdayID is a number, so it is written into the SQL without quotes. Rows come back
            // in their saved Ordinal order.
            var sql = string.Format("SELECT WorkItem, Duration, Ordinal FROM TimeSheet WHERE WorkDayID = {0} ORDER BY Ordinal", workdayID);
            var dt = server.ExecuteReader(sql);

            var timesheets = new List<Timesheet>();
            Timesheet timesheet;

            foreach (DataRow dr in dt.Rows)
            {
                timesheet = new Timesheet(dr["WorkItem"].ToString(), new TimeSpan(Convert.ToInt64(dr["Duration"])), Convert.ToInt32(dr["Ordinal"]));
                timesheets.Add(timesheet);
            }
            server.CloseConnection();

            return timesheets;
        }

        public List<Timesheet> GetTimeEntriesTemplate(string currentWorkdate)
        {
            var timesheets = new List<Timesheet>();

            var server = new SqlCompact(string.Format("Data Source={0}", _appSettings.DatabasePath));
            server.OpenConnection();
            // Dates are sorted newest first so that the first row is the latest workday before the
            // current date.
            var sql = string.Format("SELECT WorkdayID FROM WorkDay WHERE WorkDate < '{0}' ORDER BY WorkDate DESC", EscapeSql(currentWorkdate));
            var previousWorkday = Convert.ToInt64(server.ExecuteScalar(sql));

            // Only item names and their order are taken from that day. Every duration is selected
            // as 0, so the template starts with empty times.
            sql = string.Format("SELECT WorkItem, 0 as Duration, Ordinal FROM Timesheet WHERE WorkdayID = {0} ORDER BY Ordinal", previousWorkday);
            var dt = server.ExecuteReader(sql);
            Timesheet timesheet;

            foreach (DataRow dr in dt.Rows)
            {
                timesheet = new Timesheet(dr["WorkItem"].ToString(), new TimeSpan(Convert.ToInt64(dr["Duration"])), Convert.ToInt32(dr["Ordinal"]));
                timesheets.Add(timesheet);
            }
            server.CloseConnection();

            return timesheets;
        }

        public List<WorkItemWeek> GetWorkWeekSummary(DateTime dateStart)
        {
            //build the sql statement for retrieving this week's time entries
            var sb = new StringBuilder();
            // Each DayN column sums durations only for rows on the Nth date of the week. A CASE
            // with no match gives NULL, so a day with no entries for that item yields NULL, not
            // zero.
            sb.Append("SELECT TS.WorkItem,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{0}' THEN TS.Duration END) as Day1,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{1}' THEN TS.Duration END) as Day2,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{2}' THEN TS.Duration END) as Day3,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{3}' THEN TS.Duration END) as Day4,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{4}' THEN TS.Duration END) as Day5,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{5}' THEN TS.Duration END) as Day6,");
            sb.Append(" SUM(CASE WHEN WD.WorkDate = '{6}' THEN TS.Duration END) as Day7");
            sb.Append(" FROM TimeSheet TS");
            sb.Append(" LEFT JOIN WorkDay WD ON TS.WorkDayID = WD.WorkDayID");
            // Placeholders {0} and {6} are reused here to keep only rows from the first through
            // the seventh day.
            sb.Append(" WHERE WD.WorkDate >= '{0}' AND WD.WorkDate <= '{6}'");
            sb.Append(" GROUP BY WorkItem");

            // Placeholder {n} receives dateStart plus n days, so {3} is the fourth day. The same
            // date format is used when SaveTimesheets writes WorkDate.
            var sql = string.Format(sb.ToString(),
                                       dateStart.ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(1).ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(2).ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(3).ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(4).ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(5).ToString("yyyy/MM/dd"),
                                       dateStart.AddDays(6).ToString("yyyy/MM/dd"));
            
            var server = new SqlCompact(string.Format("Data Source={0}", _appSettings.DatabasePath));
            server.OpenConnection();
            var dt = server.ExecuteReader(sql);
            // The rows are already in the returned table, so the connection is closed before they
            // are read.
            server.CloseConnection();

            var timesheets = new List<WorkItemWeek>();

            foreach (DataRow dr in dt.Rows)
            {
                var obj = new WorkItemWeek { WorkItem = dr["WorkItem"].ToString() };

                // A NULL day sum leaves the nullable DayN unset, and WeekTotal then skips that
                // day.
                if (!(dr["Day1"] is DBNull)) obj.Day1 = new TimeSpan(Convert.ToInt64(dr["Day1"]));
                if (!(dr["Day2"] is DBNull)) obj.Day2 = new TimeSpan(Convert.ToInt64(dr["Day2"]));
                if (!(dr["Day3"] is DBNull)) obj.Day3 = new TimeSpan(Convert.ToInt64(dr["Day3"]));
                if (!(dr["Day4"] is DBNull)) obj.Day4 = new TimeSpan(Convert.ToInt64(dr["Day4"]));
                if (!(dr["Day5"] is DBNull)) obj.Day5 = new TimeSpan(Convert.ToInt64(dr["Day5"]));
                if (!(dr["Day6"] is DBNull)) obj.Day6 = new TimeSpan(Convert.ToInt64(dr["Day6"]));
                if (!(dr["Day7"] is DBNull)) obj.Day7 = new TimeSpan(Convert.ToInt64(dr["Day7"]));

                timesheets.Add(obj);
            }

            return timesheets;
        }

        public void SaveTimesheets(Workday workday, List<Timesheet> timesheets)
        {
            var server = new SqlCompact(string.Format("Data Source={0}", _appSettings.DatabasePath));
            server.OpenConnection();

            // Every statement below runs in this transaction, so a failure partway through leaves
            // the day and its items as they were.
            server.BeginTransaction();
            //insert or update time sheet header
            try
            {
                //check if a workday already exists for this date.
                string sql = string.Format("SELECT Count(1) FROM WorkDay WHERE WorkDate = '{0}'", workday.WorkDate.ToString("yyyy/MM/dd"));
                var result = server.ExecuteScalar(sql);

                // The count comes back boxed as whatever integer type the engine uses, so its value is
                // compared.
                if (Convert.ToInt64(result) == 0) //insert                
                    sql = string.Format("INSERT INTO WorkDay(WorkDate, Duration) VALUES('{0}', {1})", 
                                            workday.WorkDate.ToString("yyyy/MM/dd"), workday.Duration.Ticks);
                else //update
                    sql = string.Format("UPDATE WorkDay SET Duration = {1} WHERE WorkDate = '{0}'",
                                            workday.WorkDate.ToString("yyyy/MM/dd"), workday.Duration.Ticks);

                server.ExecuteNonQuery(sql);
                
                //retrieve the workdayID
                sql = string.Format("SELECT WorkdayID FROM WorkDay WHERE WorkDate = '{0}'", workday.WorkDate.ToString("yyyy/MM/dd"));
                var dt = server.ExecuteReader(sql);
                
                if (dt.Rows != null)
                {
                    // If the select found no row, Rows[0] throws and the catch below rolls the
                    // whole save back.
                    var workdayID = Convert.ToInt64(dt.Rows[0]["WorkdayID"]);

                    //update workday duration info
                    sql = string.Format("UPDATE Workday SET Duration = {0} WHERE WorkDayID = {1}", workday.Duration.Ticks, workdayID);
                    server.ExecuteNonQuery(sql);

                    //just delete everything for this workday, and re-enter the timesheet entries.
                    sql = string.Format("DELETE FROM Timesheet WHERE WorkdayID = {0}", workdayID);
                    // Deleting all of the day's items and then inserting the given list makes the
                    // saved set match the list exactly, including removals and reordering.
                    server.ExecuteNonQuery(sql);

                    //save timesheets
                    foreach (var timesheet in timesheets)
                    {
                        // Only WorkItem is free text, so only it is escaped. The ID, tick count
                        // and ordinal are numbers written without quotes.
                        sql = string.Format("INSERT INTO Timesheet(WorkdayID, WorkItem, Duration, Ordinal) VALUES({0}, '{1}', {2}, {3})",
                                                workdayID, EscapeSql(timesheet.WorkItem), timesheet.Duration.Ticks, timesheet.Ordinal);
                        server.ExecuteNonQuery(sql);
                    }
                }

                server.CommitTransaction();
            }
            catch (Exception)
            {
                server.RollbackTransaction();
                // The exception is rethrown after the rollback so the caller still sees the
                // failure. The finally block closes the connection on both paths.
                throw;
            }
            finally
            {
                server.CloseConnection();
            }
        }
    }
}
