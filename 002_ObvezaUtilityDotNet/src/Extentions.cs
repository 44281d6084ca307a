using System;
using System.Globalization;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Small calculation and time helpers.
    /// </summary>
    public static class Extentions
    {
        /// <summary>
        /// Converts a wall-clock time of the given time zone to UTC. A time that does not exist
        /// (inside the spring-forward gap) is moved forward by the adjustment; an ambiguous time
        /// (in the repeated hour) is taken as standard time.
        /// </summary>
        public static DateTime ToUniversalTime(TimeZoneInfo timeZoneInfo, DateTime localTime)
        {
            DateTime local = DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified);
            if (timeZoneInfo.IsInvalidTime(local))
                local = local.AddHours(1);
            if (timeZoneInfo.IsAmbiguousTime(local))
                return DateTime.SpecifyKind(local - timeZoneInfo.BaseUtcOffset, DateTimeKind.Utc);
            return TimeZoneInfo.ConvertTimeToUtc(local, timeZoneInfo);
        }

        /// <summary>
        /// Converts a UTC time to the wall-clock time of the given time zone.
        /// </summary>
        public static DateTime FromUniversalTime(TimeZoneInfo timeZoneInfo, DateTime utcTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc), timeZoneInfo);
        }

        /// <summary>
        /// Returns the ISO 8601 week of the given time and, through isoYear, the year that week
        /// belongs to. ISO weeks start on Monday and week 1 holds the first Thursday; rule and
        /// firstDayOfWeek are ignored, as ISO 8601 fixes both.
        /// </summary>
        public static int GetIso8601WeekOfYear(Calendar calendar, DateTime time, CalendarWeekRule rule, DayOfWeek firstDayOfWeek, out int isoYear)
        {
            // The Thursday of the week decides its year and number.
            DayOfWeek day = calendar.GetDayOfWeek(time);
            int offset = day == DayOfWeek.Sunday ? 7 : (int)day;
            DateTime thursday = time.Date.AddDays(4 - offset);
            isoYear = thursday.Year;
            return calendar.GetWeekOfYear(thursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Percentage of part in total; 0 when total is 0.
        /// </summary>
        public static double CalcPercent(int part, int total)
        {
            if (total == 0)
                return 0;
            return part * 100.0 / total;
        }
    }
}
