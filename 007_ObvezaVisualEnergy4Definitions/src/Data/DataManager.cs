/*
 * Turns timestamped meter readings from a DataTable into one AggregatedDataRow per time bucket,
 * either by combining each bucket's values with a chosen function or by picking the single minimum
 * or maximum reading. Both public methods check their inputs first. They then convert each row's
 * UTC start time into the requested zone, move it to the bucket start for quarters and weeks, and
 * format it into a string key whose precision sets the bucket size. Rows are grouped by that key,
 * and each group yields one row with a value, a row count and the highest status character.
 * GetDates supplies the group's UTC and local bounds to the aggregate path only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Obveza.Utility.MeteringCode;
using Obveza.Utility.Obis;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// Holds no state; each call works only on its arguments.
    /// </summary>
    public static class DataManager
    {
        /// <summary>
        /// Method that aggregates the supplied raw values to the defined interval.
        /// </summary>
        /// <param name="dataTable">Table with raw data. The structure of the table has to be equal to the structure of dt_Value.</param>
        /// <param name="aggregationInterval">The period for which the values will be aggregated.</param>
        /// <param name="aggregateFunction">The aggregation used for the measurement.</param>
        /// <param name="timeZoneInfo">TimeZone in which the output has to be returned.</param>
        /// <param name="cultureInfo">The cultureinfo that is used in the output of the row.</param>
        /// <returns></returns>
        public static AggregatedDataRow[] CalculateAggregateValues(DataTable dataTable, AggregationInterval aggregationInterval, AggregateFunction aggregateFunction,
            TimeZoneInfo timeZoneInfo, CultureInfo cultureInfo, short periodLength)
        {
            #region Input validation
            if (dataTable == null)
                throw new ArgumentNullException("dataTable", "The argument 'dataTable' may not be null!");
            // Every other function passes this check; any function not matched in the switch
            // further down is treated as a sum.
            if (aggregateFunction == AggregateFunction.None || aggregateFunction == AggregateFunction.Undefined)
                throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, "The value of the argument 'aggregateFunction' is not valid for this operation!");
            // The key's precision decides the bucket size. Day and Week share a format because
            // Week dates are moved back to the week start first, and Month and Quarter share one
            // for the same reason.
            string keyFormat;
            switch (aggregationInterval)
            {
                case AggregationInterval.None:
                case AggregationInterval.Period:
                    // None and Period key to the minute, so every distinct local minute becomes
                    // its own group.
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}";
                    break;
                case AggregationInterval.Hour:
                    // The Hour key also holds the UTC start hour ({1}). When a daylight-saving
                    // fall-back repeats a local hour, its two UTC hours therefore give different
                    // keys and stay separate groups.
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd} {0:HH}:00 {1:yyyy}-{1:MM}-{1:dd} {1:HH}:00";
                    break;
                case AggregationInterval.Day:
                case AggregationInterval.Week:
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd}";
                    break;
                case AggregationInterval.Month:
                case AggregationInterval.Quarter:
                    keyFormat = "{0:yyyy}-{0:MM}";
                    break;
                case AggregationInterval.Year:
                    // The month is fixed to 01, so all readings of a local year fall into one key.
                    keyFormat = "{0:yyyy}-01";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("aggregationInterval", aggregationInterval, "The value of the argument 'aggregationInterval' is not valid for this operation!");
            }
            if (timeZoneInfo == null)
                throw new ArgumentNullException("timeZoneInfo", "The argument 'timeZoneInfo' may not be null!");
            if (cultureInfo == null)
                throw new ArgumentNullException("cultureInfo", "The argument 'cultureInfo' may not be null!");
            #endregion
            List<RawValue> rawValues = new List<RawValue>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // TimeStamp is read as the UTC end of the reading; StartTimeStamp falls back to it
                // when the column is null.
                DateTime timeStamp = dataRow.Field<DateTime>("TimeStamp");
                DateTime startTimeStamp = timeStamp;
                if (!dataRow.IsNull("StartTimeStamp"))
                    startTimeStamp = dataRow.Field<DateTime>("StartTimeStamp");
                // For Period the start is always recomputed from TimeStamp, so any StartTimeStamp
                // column value is ignored.
                if (aggregationInterval == AggregationInterval.Period)
                    startTimeStamp = LoadProfileValidator.NormaliseTimestampToUpperValue(timeStamp, periodLength); // profile dates are as we see them as lower ones they need to be rounded up to ensure the correct grouping later on
                // Stored values are treated as UTC; a DateTime whose Kind is Local makes
                // ConvertTimeFromUtc throw.
                DateTime timeStampLocal = TimeZoneInfo.ConvertTimeFromUtc(startTimeStamp, timeZoneInfo);
                decimal value = dataRow.Field<decimal>("Value");
                // Only the first character of Status is kept; groups later compare these by
                // character code.
                char status = dataRow.Field<string>("Status")[0];
                string key;
                if (aggregationInterval == AggregationInterval.Quarter)
                {
                    // Example: month 8 gives 7, so July to September all share the key yyyy-07.
                    int firstMonthInQuarter = timeStampLocal.Month < 4 ? 1 : (timeStampLocal.Month < 7 ? 4 : (timeStampLocal.Month < 10 ? 7 : 10));
                    timeStampLocal = new DateTime(timeStampLocal.Year, firstMonthInQuarter, 1);
                }
                else if (aggregationInterval == AggregationInterval.Week)
                {
                    // Dropping the time keeps the later day-based key tied to the date alone.
                    timeStampLocal = new DateTime(timeStampLocal.Year, timeStampLocal.Month, timeStampLocal.Day); // the day should be truncated
                    // The loop steps back at most six days. A Wednesday with Monday as the
                    // culture's first day moves two days back, which can cross into the previous
                    // month or year.
                    while (timeStampLocal.DayOfWeek != cultureInfo.DateTimeFormat.FirstDayOfWeek)
                        timeStampLocal = timeStampLocal.AddDays(-1);
                }
                // Only the Hour format uses argument {1}; the other formats ignore it.
                key = string.Format(keyFormat, timeStampLocal, startTimeStamp);
                rawValues.Add(new RawValue
                {
                    TimeStampUtc = timeStamp,
                    StartTimeStampUtc = startTimeStamp,
                    Value = value,
                    Status = status,
                    Key = key
                });
            }
            List<AggregatedDataRow> result = new List<AggregatedDataRow>();
            // GroupBy keeps keys in first-seen order, so output rows follow input row order, not
            // sorted time.
            foreach (var group in rawValues.GroupBy(x => x.Key))
            {
                GetDates(timeZoneInfo, group, out DateTime firstDate, out DateTime lastDate, out DateTime firstDateUtc, out DateTime lastDateUtc);
                // The row count is both the Avg divisor and the reported Count.
                int count = group.Count();
                decimal value;
                switch (aggregateFunction)
                {
                    case AggregateFunction.Max:
                        value = group.Max(x => x.Value);
                        break;
                    case AggregateFunction.Min:
                        value = group.Min(x => x.Value);
                        break;
                    case AggregateFunction.Avg:
                        value = group.Sum(x => x.Value) / count;
                        break;
                    case AggregateFunction.Latest:
                        // Takes the first row in the group whose end time equals the group's
                        // latest TimeStampUtc.
                        value = group.Where(x => x.TimeStampUtc == lastDateUtc).ToArray()[0].Value;
                        break;
                    default:
                        // Covers Sum and any other function that passed validation.
                        value = group.Sum(x => x.Value);
                        break;
                }
                // The status with the highest character code wins for the whole group.
                char status = group.Max(x => x.Status);
                // For Period the grouped timestamps mark period ends, so the start moves back one
                // period. With periodLength 15 and a first date of 10:15, the start becomes 10:00.
                // Other intervals use the earliest start time.
                AggregatedDataRow aggregatedDataRow = new AggregatedDataRow
                {
                    StartOfMeasurement = aggregationInterval == AggregationInterval.Period ? firstDate.AddMinutes(-periodLength) : firstDate,
                    StartOfMeasurementUtc = aggregationInterval == AggregationInterval.Period ? firstDateUtc.AddMinutes(-periodLength) : firstDateUtc,
                    EndOfMeasurement = lastDate,
                    EndOfMeasurementUtc = lastDateUtc,
                    Value = value,
                    Count = count,
                    Status = status
                };
                result.Add(aggregatedDataRow);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Method that extracts the extreme values (minimum or maximum) from the supplied raw values for the defined interval.
        /// </summary>
        /// <param name="dataTable">Table with raw data. The structure of the table has to be equal to the structure of dt_Value.</param>
        /// <param name="aggregationInterval">The period for which the values will be used.</param>
        /// <param name="aggregateFunction">The function that has to be used for extraction (min or max).</param>
        /// <param name="timeZoneInfo">Timezone in which the output has to be returned.</param>
        /// <param name="cultureInfo">The cultureinfo that is used in the output of the row.</param>
        /// <param name="periodLength">Interval in minutes of the period.</param>
        /// <returns></returns>
        public static AggregatedDataRow[] CalculateExtremeValues(DataTable dataTable, AggregationInterval aggregationInterval, AggregateFunction aggregateFunction,
            TimeZoneInfo timeZoneInfo, CultureInfo cultureInfo, short periodLength)
        {
            #region Input validation
            if (dataTable == null)
                throw new ArgumentNullException("dataTable", "The argument 'dataTable' may not be null!");
            // Only Min and Max are accepted; aggregation functions belong to
            // CalculateAggregateValues.
            if (aggregateFunction != AggregateFunction.Min && aggregateFunction != AggregateFunction.Max)
                throw new ArgumentOutOfRangeException("aggregateFunction", aggregateFunction, "The value of the argument 'aggregateFunction' is not valid for this operation!");
            // Key building matches CalculateAggregateValues, so both methods split rows into the
            // same buckets.
            string keyFormat;
            switch (aggregationInterval)
            {
                case AggregationInterval.None:
                case AggregationInterval.Period:
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}";
                    break;
                case AggregationInterval.Hour:
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd} {0:HH}:00 {1:yyyy}-{1:MM}-{1:dd} {1:HH}:00";
                    break;
                case AggregationInterval.Day:
                case AggregationInterval.Week:
                    keyFormat = "{0:yyyy}-{0:MM}-{0:dd}";
                    break;
                case AggregationInterval.Month:
                case AggregationInterval.Quarter:
                    keyFormat = "{0:yyyy}-{0:MM}";
                    break;
                case AggregationInterval.Year:
                    keyFormat = "{0:yyyy}-01";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("aggregationInterval", aggregationInterval, "The value of the argument 'aggregationInterval' is not valid for this operation!");
            }
            if (timeZoneInfo == null)
                throw new ArgumentNullException("timeZoneInfo", "The argument 'timeZoneInfo' may not be null!");
            if (cultureInfo == null)
                throw new ArgumentNullException("cultureInfo", "The argument 'cultureInfo' may not be null!");
            #endregion
            List<RawValue> rawValues = new List<RawValue>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                DateTime timeStamp = dataRow.Field<DateTime>("TimeStamp");
                DateTime startTimeStamp = timeStamp;
                if (!dataRow.IsNull("StartTimeStamp"))
                    startTimeStamp = dataRow.Field<DateTime>("StartTimeStamp");
                if (aggregationInterval == AggregationInterval.Period)
                    startTimeStamp = LoadProfileValidator.NormaliseTimestampToUpperValue(timeStamp, periodLength); // profile dates are as we see them as lower ones they need to be rounded up to ensure the correct grouping later on
                DateTime timeStampLocal = TimeZoneInfo.ConvertTimeFromUtc(startTimeStamp, timeZoneInfo);
                decimal value = dataRow.Field<decimal>("Value");
                char status = dataRow.Field<string>("Status")[0];
                string key;
                if (aggregationInterval == AggregationInterval.Quarter)
                {
                    int firstMonthInQuarter = timeStampLocal.Month < 4 ? 1 : (timeStampLocal.Month < 7 ? 4 : (timeStampLocal.Month < 10 ? 7 : 10));
                    timeStampLocal = new DateTime(timeStampLocal.Year, firstMonthInQuarter, 1);
                }
                else if (aggregationInterval == AggregationInterval.Week)
                {
                    timeStampLocal = new DateTime(timeStampLocal.Year, timeStampLocal.Month, timeStampLocal.Day); // the day should be truncated
                    while (timeStampLocal.DayOfWeek != cultureInfo.DateTimeFormat.FirstDayOfWeek)
                        timeStampLocal = timeStampLocal.AddDays(-1);
                }
                key = string.Format(keyFormat, timeStampLocal, startTimeStamp);
                rawValues.Add(new RawValue
                {
                    TimeStampUtc = timeStamp,
                    StartTimeStampUtc = startTimeStamp,
                    Value = value,
                    Status = status,
                    Key = key
                });
            }
            List<AggregatedDataRow> result = new List<AggregatedDataRow>();
            // Unlike the aggregate path, GetDates is not used; the times come from the row holding
            // the extreme value.
            foreach (var group in rawValues.GroupBy(x => x.Key))
            {
                var count = group.Count();
                var extremeValue = aggregateFunction == AggregateFunction.Min ? group.Min(x => x.Value) : group.Max(x => x.Value);
                // On ties, the first row in group order that holds the extreme value decides the
                // reported times.
                RawValue raw = group.FirstOrDefault(x => x.Value.Equals(extremeValue));
                char status = group.Max(x => x.Status);
                // The times describe that single reading, not the bucket: it ends at its
                // TimeStampUtc and starts periodLength minutes earlier, for every interval. An
                // extreme at 14:30 UTC with periodLength 15 spans 14:15 to 14:30.
                AggregatedDataRow aggregatedDataRow = new AggregatedDataRow
                {
                    StartOfMeasurement = TimeZoneInfo.ConvertTimeFromUtc(raw.TimeStampUtc.AddMinutes(-periodLength), timeZoneInfo),
                    StartOfMeasurementUtc = raw.TimeStampUtc.AddMinutes(-periodLength),
                    EndOfMeasurement = TimeZoneInfo.ConvertTimeFromUtc(raw.TimeStampUtc, timeZoneInfo),
                    EndOfMeasurementUtc = raw.TimeStampUtc,
                    Value = extremeValue,
                    Count = count,
                    Status = status
                };
                result.Add(aggregatedDataRow);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Computes the UTC bounds of a group as its earliest start and latest end, then converts
        /// both into the given zone.
        /// </summary>
        private static void GetDates(TimeZoneInfo timeZoneInfo, IGrouping<string, RawValue> group, out DateTime firstDate, out DateTime lastDate, out DateTime firstDateUtc,
            out DateTime lastDateUtc)
        {
            // Calculate start and end dates
            firstDateUtc = group.Min(x => x.StartTimeStampUtc);
            // The end uses TimeStampUtc rather than the start, so the bucket end covers the last
            // reading's own end time.
            lastDateUtc = group.Max(x => x.TimeStampUtc);
            firstDate = TimeZoneInfo.ConvertTimeFromUtc(firstDateUtc, timeZoneInfo);
            lastDate = TimeZoneInfo.ConvertTimeFromUtc(lastDateUtc, timeZoneInfo);
        }
    }
}
