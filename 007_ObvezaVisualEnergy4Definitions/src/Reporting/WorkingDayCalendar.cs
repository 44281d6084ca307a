/*
 * Builds a year's calendar of WorkingDay entries for a project location and analyses such
 * calendars. CreateCalendar yields one entry per date, taken from a matching override or derived
 * from the project's working days per week. GroupWorkingDays splits a sequence of entries into
 * working, non-working and holiday days and finds where runs of each begin and end.
 * GetNextWorkingDays picks the entries that fall in a window starting today.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    public static class WorkingDayCalendar
    {
        /// <summary>
        /// Walks from January 1 until the year changes, giving 365 or 366 entries in date order. An
        /// override for a date is copied with the call's project and location replacing its own; if
        /// several overrides share a date, only the first is used.
        /// </summary>
        public static WorkingDay[] CreateCalendar(Project project, Guid locationGuid, int year, WorkingDay[] overrides)
        {
            List<WorkingDay> days = new List<WorkingDay>();
            DateTime d = new DateTime(year, 1, 1);
            while (d.Year == year)
            {
                WorkingDay o = overrides.FirstOrDefault(x => x.Year == d.Year && x.Month == d.Month && x.Day == d.Day);
                if (o != null)
                {
                    days.Add(new WorkingDay
                    {
                        Guid = o.Guid,
                        ProjectGuid = project.Guid,
                        LocationGuid = locationGuid,
                        Description = o.Description,
                        Year = o.Year,
                        Month = o.Month,
                        Day = o.Day,
                        IsWorkingDay = o.IsWorkingDay,
                        IsHoliday = o.IsHoliday,
                        Created = o.Created,
                        Changed =o.Changed,
                        ChangedBy = o.ChangedBy
                    });
                    d = d.AddDays(1);
                    continue;
                }
                else
                {
                    var day = new WorkingDay
                    {
                        ProjectGuid = project.Guid,
                        LocationGuid = locationGuid,
                        Year = (short)d.Year,
                        Month = (byte)d.Month,
                        Day = (byte)d.Day
                    };
                    // Five working days means Monday to Friday, six means Monday to Saturday, and
                    // any other value marks every day as working.
                    var w = d.DayOfWeek;
                    #region "working monday-friday"
                    if (project.WorkingDaysPerWeek == 5)
                    {
                        if (w == DayOfWeek.Saturday || w == DayOfWeek.Sunday)
                        {
                            day.IsWorkingDay = false;
                        }
                        else
                        {
                            day.IsWorkingDay = true;
                        }
                    }
                    #endregion

                    #region "working monday-saturday"
                    else if (project.WorkingDaysPerWeek == 6)
                    {
                        if (w == DayOfWeek.Sunday)
                        {
                            day.IsWorkingDay = false;
                        }
                        else
                        {
                            day.IsWorkingDay = true;
                        }
                    }
                    #endregion
                    #region "working every day"
                    else
                    {
                        day.IsWorkingDay = true;

                    }
                    #endregion
                    // Every generated Sunday is a holiday regardless of the working flag, so with
                    // a seven-day week a Sunday is both working and a holiday. Only overrides can
                    // mark other dates as holidays.
                    day.IsHoliday = ( w == DayOfWeek.Sunday);
                    days.Add(day);
                    d = d.AddDays(1);
                }

            }
            return days.ToArray();
        }
        /// <summary>
        /// A single pass that relies on input order. working and notWorking describe the previous
        /// entry and are both false at the start, so the first entry never counts as a transition
        /// and runs still open at the end aren't closed. For example, with Fri working, Sat and Sun
        /// off and Mon working: at Sat, Fri becomes a last working day and Sat a first non-working
        /// day; at Mon, Mon becomes a first working day and Sun a last non-working day.
        /// </summary>
        public static void GroupWorkingDays(IEnumerable<WorkingDay> days, out WorkingDay[] workingDays, out WorkingDay[] nonWorkingDays, out WorkingDay[] holidays, out WorkingDay[] firstWorkingDays, out WorkingDay[] lastWorkingDays, out WorkingDay[] firstNonWorkingDays, out WorkingDay[] lastNonWorkingDays ) {

            List<WorkingDay> workingd = new List<WorkingDay>();
            List<WorkingDay> notworking = new List<WorkingDay>();

            List<WorkingDay> holiday = new List<WorkingDay>();

            List<WorkingDay> firstworking = new List<WorkingDay>();
            List<WorkingDay> lastworking = new List<WorkingDay>();
            List<WorkingDay> firstnotworking = new List<WorkingDay>();
            List<WorkingDay> lastnotworking = new List<WorkingDay>();
            WorkingDay lastDay = null;

            bool working = false; bool notWorking = false;
            foreach (var x in days)
            {
                if (x.IsWorkingDay) workingd.Add(x);
                if (!x.IsWorkingDay) notworking.Add(x);
                if (x.IsHoliday) holiday.Add(x);

                
                if (notWorking && x.IsWorkingDay) {
                    firstworking.Add(x);
                }
                if ((lastDay != null) && working && !x.IsWorkingDay){
                    lastworking.Add(lastDay);
                }
                if (working && !x.IsWorkingDay)
                {
                    firstnotworking.Add(x);
                }
                if ((lastDay!=null) && notWorking && x.IsWorkingDay) {
                    lastnotworking.Add(lastDay);
                }
                
                working = x.IsWorkingDay;
                notWorking = !x.IsWorkingDay;
                lastDay = x;

            }
            workingDays = workingd.ToArray();
            nonWorkingDays = notworking.ToArray();
            holidays = holiday.ToArray();
            firstWorkingDays = firstworking.ToArray();
            lastWorkingDays = lastworking.ToArray();
            firstNonWorkingDays = firstnotworking.ToArray();
            lastNonWorkingDays = lastnotworking.ToArray();
        }

        /// <summary>
        /// Returns every entry, working or not, dated from today's midnight up to the current time
        /// plus timeSpan. For example, at 10:00 on the 5th with two days, entries for the 5th, 6th
        /// and 7th qualify, because midnight of the 7th lies before 10:00 on the 7th.
        /// </summary>
        public static WorkingDay[] GetNextWorkingDays(IEnumerable<WorkingDay> days, TimeSpan timeSpan)
        {
            return days.Where(x => new DateTime(x.Year, x.Month, x.Day) >= DateTime.Now.Date && new DateTime(x.Year, x.Month, x.Day) <= DateTime.Now.Add(timeSpan)).ToArray();
        }

    }
}
