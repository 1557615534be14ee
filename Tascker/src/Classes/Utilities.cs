/*
 * Turns one task's week of durations into a single tab-separated text row, so rows built for
 * several tasks line up column by column.
 */
using LanteRix;
using Tascker.Entities;

namespace Tascker.Classes
{
    public static class Utilities
    {
        /// <summary>
        /// One tab-separated line: work item, Day1 to Day7 (empty where there is no entry), sub-total.
        /// </summary>
        public static string GetTabbedWeek(WorkItemWeek week)
        {
            // Days are nullable and go through the nullable formatter, so a day with no entry
            // still takes its column. The total is never null and uses the plain formatter.
            return string.Join("\t", week.WorkItem,
                               Formatting.ToDurationTextNullable(week.Day1),
                               Formatting.ToDurationTextNullable(week.Day2),
                               Formatting.ToDurationTextNullable(week.Day3),
                               Formatting.ToDurationTextNullable(week.Day4),
                               Formatting.ToDurationTextNullable(week.Day5),
                               Formatting.ToDurationTextNullable(week.Day6),
                               Formatting.ToDurationTextNullable(week.Day7),
                               Formatting.ToDurationText(week.WeekTotal));
        }
    }
}
