using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Obveza.Utility.MeteringCode;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 003: load-profile validation, meter readings to period values, gap filling and re-gridding.
    /// </summary>
    public class MeteringCodeTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        private static DateTime At(int hour, int minute)
        {
            return Day.AddHours(hour).AddMinutes(minute);
        }

        private static DataTable Table(params (DateTime TimeStamp, decimal Value, string Status)[] rows)
        {
            DataTable table = LoadProfileValidator.CreateDataTable();
            foreach (var row in rows)
            {
                DataRow newRow = table.NewRow();
                newRow["TimeStamp"] = row.TimeStamp;
                newRow["Value"] = row.Value;
                newRow["Status"] = row.Status;
                table.Rows.Add(newRow);
            }
            return table;
        }

        // Rows as "HH:mm=value/status", in table order.
        private static string Dump(params DataTable[] tables)
        {
            return string.Join(" | ", tables.Select(t => string.Join(" ", t.Rows.Cast<DataRow>().Select(r =>
                ((DateTime)r["TimeStamp"]).ToString("HH:mm", CultureInfo.InvariantCulture) + "="
                + ((decimal)r["Value"]).ToString("0.####", CultureInfo.InvariantCulture) + "/" + r["Status"]))));
        }

        // Readings of a 6-digit meter with 2 decimals, spread onto 15-minute periods at precision 3.
        private static string Spread(DataTable readings, DateTime lastPeriod, bool allowOverflow)
        {
            return Dump(LoadProfileValidator.CreateAlternateDataFromMeterValues(lastPeriod, 15, readings, allowOverflow, 1m, 6, 2, 3));
        }

        private static string Errors(DateTime firstDate, DateTime lastDate, DateTime pointStart, DateTime pointEnd, DataTable table)
        {
            var errors = LoadProfileValidator.FindMissingOrInvalidValues(firstDate, lastDate, pointStart, pointEnd, 15, table, true, true);
            Assert.All(errors, e => Assert.Equal(15, e.PeriodLength));
            return string.Join(" ", errors.Select(e => e.Status + "@" + e.FirstDateUtc.ToString("HH:mm", CultureInfo.InvariantCulture) + "x" + e.Length));
        }

        [Fact]
        public void FindMissingOrInvalidValuesReportsGapsAndInvalidRuns()
        {
            // Each timestamp ends its period: 00:45 and 01:00 are missing, 01:30 and 01:45 are invalid.
            DataTable table = Table((At(0, 15), 1m, "0"), (At(0, 30), 1m, "0"), (At(1, 15), 1m, "0"),
                (At(1, 30), 1m, "3"), (At(1, 45), 1m, "3"), (At(2, 0), 1m, "0"));

            Assert.Equal("4@00:30x2 3@01:15x2", Errors(At(0, 0), At(2, 0), DateTime.MinValue, DateTime.MaxValue, table));
        }

        [Fact]
        public void FindMissingOrInvalidValuesCountsPeriodsOutsideTheMeteringPointAsMissing()
        {
            // The point starts at 01:00 and ends at 01:30 inside a 00:00 - 02:00 range.
            DataTable table = Table((At(1, 15), 1m, "0"), (At(1, 30), 1m, "0"));
            Assert.Equal("4@00:00x4 4@01:30x2", Errors(At(0, 0), At(2, 0), At(1, 0), At(1, 30), table));

            // A trailing missing run is lengthened instead of being reported twice.
            table = Table((At(1, 15), 1m, "0"), (At(1, 30), 1m, "4"));
            Assert.Equal("4@00:00x4 4@01:15x3", Errors(At(0, 0), At(2, 0), At(1, 0), At(1, 30), table));

            // Without rows only the missing start is reported.
            Assert.Equal("4@00:00x4", Errors(At(0, 0), At(2, 0), At(1, 0), At(1, 30), Table()));
        }

        [Fact]
        public void MeterValuesAreSpreadOverThePeriodsBetweenReadings()
        {
            // The missing reading at 00:30 is skipped; 2 over 3 periods carries the rest forward.
            DataTable readings = Table((At(0, 0), 100m, "0"), (At(0, 30), 999m, "4"), (At(0, 45), 102m, "0"), (At(1, 15), 103m, "0"));

            Assert.Equal("00:15=0.666/1 00:30=0.667/1 00:45=0.667/1 | 01:00=0.5/1 01:15=0.5/1", Spread(readings, At(0, 0), false));

            // A missing first reading is skipped too: the next usable one is the reference.
            readings = Table((At(0, 0), 999m, "4"), (At(0, 15), 100m, "0"), (At(0, 45), 102m, "0"));
            Assert.Equal("00:30=1/1 00:45=1/1", Spread(readings, At(0, 15), false));
        }

        [Fact]
        public void MeterValuesSpreadAddsUpToTheConsumption()
        {
            // 1 over 3 periods: the rest left after 0.333 + 0.333 + 0.333 goes to the last period.
            Assert.Equal("00:15=0.333/1 00:30=0.333/1 00:45=0.334/1", Spread(Table((At(0, 0), 10m, "0"), (At(0, 45), 11m, "0")), At(0, 0), false));
        }

        [Fact]
        public void MeterValuesRollOverOnlyWhenAllowed()
        {
            DataTable readings = Table((At(0, 0), 9999.50m, "0"), (At(0, 30), 0.30m, "0"));
            Assert.Equal("00:15=0.4/1 00:30=0.4/1", Spread(readings, At(0, 0), true));
            // Without rollover the negative consumption gives zero-valued missing periods.
            Assert.Equal("00:15=0/4 00:30=0/4", Spread(readings, At(0, 0), false));

            // 10000.00 cannot be shown by a 6-digit meter with 2 decimals.
            readings = Table((At(0, 0), 10000m, "0"), (At(0, 30), 1m, "0"));
            Assert.Throws<InvalidOperationException>(() => Spread(readings, At(0, 0), true));
        }

        [Fact]
        public void MeterValuesSkipStoredPeriodsZeroReadingsAndInvalidClosingReadings()
        {
            // Periods up to 00:30 already exist, so only the last two of four quarters are produced.
            Assert.Equal("00:45=0.25/1 01:00=0.25/1", Spread(Table((At(0, 0), 100m, "0"), (At(1, 0), 101m, "0")), At(0, 30), false));

            // A zero after a non-zero reading is dropped instead of giving a negative consumption.
            Assert.Equal("00:15=0.5/1 00:30=0.5/1",
                Spread(Table((At(0, 0), 100m, "0"), (At(0, 15), 0m, "0"), (At(0, 30), 101m, "0")), At(0, 0), false));

            // An invalid closing reading gives no consumption to spread.
            Assert.Equal("00:15=0/1 00:30=0/1", Spread(Table((At(0, 0), 100m, "0"), (At(0, 30), 101m, "3")), At(0, 0), false));
        }

        [Fact]
        public void ConsumptionAndFormulaHandleRolloverFactorAndMissingReadings()
        {
            Assert.Equal(0.80m, LoadProfileValidator.CalculateDifference(6, 2, 9999.50m, 0.30m, true));
            Assert.Equal(-9999.20m, LoadProfileValidator.CalculateDifference(6, 2, 9999.50m, 0.30m, false));
            Assert.Equal(0m, LoadProfileValidator.CalculateDifference(6, 2, decimal.MinValue, 5m, true));
            Assert.Equal(8.00m, LoadProfileValidator.CalculateConsumption(6, 2, 9999.50m, 0.30m, 10m, true));
            Assert.Equal(0.50m, LoadProfileValidator.CalculateConsumption(6, 2, 100m, 150m, 0.01m, false));

            CultureInfo oldCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("(150.50 - 100.00) * 0.01 = ", LoadProfileValidator.CreateCalculationFormula(6, 2, 100m, 150.5m, 0.01m, false));
                Assert.Equal("((10,000.00 - 9,999.50) + 0.30) * 1.00 = ", LoadProfileValidator.CreateCalculationFormula(6, 2, 9999.50m, 0.30m, 1m, true));
                Assert.Equal("-", LoadProfileValidator.CreateCalculationFormula(6, 2, 100m, decimal.MinValue, 1m, true));
            }
            finally
            {
                CultureInfo.CurrentCulture = oldCulture;
            }
        }

        [Fact]
        public void TimestampsAreRoundedToThePeriodGrid()
        {
            // A remainder of more than half a period rounds up; seconds are dropped.
            Assert.Equal(At(10, 30), LoadProfileValidator.NormaliseTimestamp(At(10, 37).AddSeconds(59), 15));
            Assert.Equal(At(10, 45), LoadProfileValidator.NormaliseTimestamp(At(10, 38), 15));
            Assert.Equal(At(11, 0), LoadProfileValidator.NormaliseTimestamp(At(10, 53), 15));
            Assert.Equal(At(11, 0), LoadProfileValidator.NormaliseTimestamp(At(10, 31), 0));
            Assert.Equal(DateTimeKind.Utc, LoadProfileValidator.NormaliseTimestamp(At(10, 53), 15).Kind);

            Assert.Equal(At(10, 45), LoadProfileValidator.NormaliseTimestampToLowerValue(At(10, 53), 15));
            Assert.Equal(At(10, 30), LoadProfileValidator.NormaliseTimestampToLowerValue(At(10, 30).AddSeconds(20), 15));
            Assert.Equal(At(10, 45), LoadProfileValidator.NormaliseTimestampToUpperValue(At(10, 37), 15));
            Assert.Equal(At(10, 45), LoadProfileValidator.NormaliseTimestampToUpperValue(At(10, 30).AddSeconds(20), 15));
            Assert.Equal(At(10, 45), LoadProfileValidator.NormaliseTimestampToUpperValue(At(10, 45), 15));
        }

        [Fact]
        public void FeedValuesAfterTheLastPeriodAreCopiedWithVe4Status()
        {
            // 00:22 rounds into the existing 00:15 period; later rows keep their own timestamp.
            DataTable feed = Table((At(0, 15), 5m, "0"), (At(0, 22), 6m, "0"), (At(0, 30), 7m, " "), (At(0, 44), 8m, "G"), (At(1, 0), 9m, "E"));

            DataTable result = LoadProfileValidator.CreateAlternateDataFromFeedValues(At(0, 15), 15, feed);

            Assert.Equal("00:30=7/0 00:44=8/3 01:00=9/1", Dump(result));
            Assert.Equal(At(0, 29), result.Rows[1]["StartTimeStamp"]);
        }

        [Fact]
        public void MissingValuesAreZeroRowsWithMissingStatus()
        {
            DataTable result = LoadProfileValidator.CreateMissingValues(At(1, 0), At(1, 0), At(0, 15), 15);
            Assert.Equal("00:30=0/4 00:45=0/4", Dump(result));
            Assert.Equal(At(0, 15), result.Rows[0]["StartTimeStamp"]);

            // No rows when firstDate is only one period after the last existing period.
            Assert.Empty(LoadProfileValidator.CreateMissingValues(At(0, 30), At(1, 0), At(0, 15), 15).Rows);
        }

        [Fact]
        public void ValidOrAlternateDataMergesDuplicatesFillsGapsAndInterpolates()
        {
            // 00:48 rounds into 00:45 and is summed into 01:00; 01:15 is a gap between 11 and 20.
            DataTable table = Table((At(1, 30), 20m, "0"), (At(0, 30), 10m, "0"), (At(0, 45), 4m, "0"), (At(0, 48), 6m, "0"), (At(1, 0), 5m, "0"));

            DataTable result = LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, false, true, true, true, true, At(0, 0), At(2, 0));

            Assert.Equal("00:00=0/4 00:15=0/4 00:30=10/0 00:45=4/0 01:00=11/1 01:15=15.5/1 01:30=20/0 01:45=0/4 02:00=0/4", Dump(result));
            Assert.Equal(At(1, 0), result.Rows[5]["StartTimeStamp"]);

            // An invalid row merged with an OK one keeps its invalid status.
            table = Table((At(0, 30), 10m, "0"), (At(0, 45), 4m, "0"), (At(0, 48), 6m, "3"), (At(1, 0), 5m, "0"));
            result = LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, false, true, true, true, true, At(0, 0), At(2, 0));
            Assert.Contains("01:00=11/3", Dump(result));
        }

        [Fact]
        public void ValidOrAlternateDataDropsTrailingDuplicatesAndAveragesInnerOnes()
        {
            // The last two rows both round into the 00:30 period that is already taken.
            DataTable table = Table((At(0, 15), 1m, "0"), (At(0, 30), 2m, "0"), (At(0, 33), 3m, "0"), (At(0, 36), 4m, "0"));
            Assert.Equal("00:15=1/0 00:30=2/0",
                Dump(LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, true, true, false, false, false, DateTime.MaxValue, DateTime.MinValue)));

            // A single trailing duplicate is dropped the same way.
            table = Table((At(0, 15), 1m, "0"), (At(0, 30), 2m, "0"), (At(0, 33), 3m, "0"));
            Assert.Equal("00:15=1/0 00:30=2/0",
                Dump(LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, true, true, false, false, false, DateTime.MaxValue, DateTime.MinValue)));

            // Followed by a row in the next period, both duplicates are averaged into it.
            table = Table((At(0, 15), 1m, "0"), (At(0, 30), 2m, "0"), (At(0, 33), 3m, "0"), (At(0, 36), 4m, "0"), (At(0, 45), 5m, "0"));
            Assert.Equal("00:15=1/0 00:30=2/0 00:45=4/1",
                Dump(LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, true, true, false, false, false, DateTime.MaxValue, DateTime.MinValue)));
        }

        [Fact]
        public void ValidOrAlternateDataInterpolatesOnlyShortFramedGaps()
        {
            // At 60 minutes at most two missing periods are interpolated; the three before 08:00 stay missing.
            DataTable table = Table((At(1, 0), 10m, "0"), (At(4, 0), 40m, "0"), (At(8, 0), 0m, "0"));

            DataTable result = LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(60, table, false, true, true, false, false, DateTime.MaxValue, DateTime.MinValue);

            Assert.Equal("01:00=10/0 02:00=20/1 03:00=30/1 04:00=40/0 05:00=0/4 06:00=0/4 07:00=0/4 08:00=0/0", Dump(result));
        }

        [Fact]
        public void ValidOrAlternateDataRejectsGapsWithoutFillGapsAndFillsAnEmptyTable()
        {
            DataTable table = Table((At(0, 15), 1m, "0"), (At(0, 45), 2m, "0"));
            var ex = Assert.Throws<InvalidTimeSequenceException>(() =>
                LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, table, false, false, false, false, false, DateTime.MaxValue, DateTime.MinValue));
            Assert.Equal(15, ex.PeriodLength);
            Assert.Equal(new[] { At(0, 15), At(0, 30), At(0, 45) }, new[] { ex.LastTimeStamp, ex.ExpectedTimeStamp, ex.NextTimeStamp });

            // An empty table is filled in place from start to end, both included, only if both fills are asked for.
            DataTable empty = Table();
            Assert.Same(empty, LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, empty, false, true, false, true, true, At(0, 0), At(0, 30)));
            Assert.Equal("00:00=0/4 00:15=0/4 00:30=0/4", Dump(empty));
            Assert.Empty(LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(15, Table(), false, true, false, true, false, At(0, 0), At(0, 30)).Rows);
        }

        [Fact]
        public void AlternateDataRegridsQuarterHoursToHours()
        {
            DataTable profile = Table(Enumerable.Range(1, 8).Select(i => (At(0, 15 * i), (decimal)i, "0")).ToArray());
            foreach (DataRow row in profile.Rows)
            {
                row["StartTimeStamp"] = ((DateTime)row["TimeStamp"]).AddMinutes(-15);
            }

            // The hour up to 01:00 is the stored reference; 5 + 6 + 7 + 8 make up the hour to 02:00.
            DataTable[] tables = LoadProfileValidator.CreateAlternateData(profile, 60, At(1, 0));
            Assert.Equal("02:00=26/1 | 01:00=10/0 02:00=36/0", Dump(tables));

            Assert.Equal("02:00=26/1", Dump(LoadProfileValidator.GetAlternateDataLoadProfile(profile, 60, At(1, 0))));
        }

        [Fact]
        public void CreateDataTableRequiresTimeStampValueAndStatus()
        {
            DataTable table = LoadProfileValidator.CreateDataTable();

            Assert.Equal(new[] { "TimeStamp", "StartTimeStamp", "Value", "Status" }, table.Columns.Cast<DataColumn>().Take(4).Select(c => c.ColumnName));
            Assert.Equal(new[] { false, true, false, false }, table.Columns.Cast<DataColumn>().Take(4).Select(c => c.AllowDBNull));
            Assert.Equal(new[] { typeof(DateTime), typeof(DateTime), typeof(decimal), typeof(string) }, table.Columns.Cast<DataColumn>().Take(4).Select(c => c.DataType));
        }

        [Fact]
        public void StatusFlagsMapCompareAndRateUsability()
        {
            Assert.Equal(StatusFlag.MC_ALTERNATE, StatusFlag.FromChar('E'));
            Assert.Equal(4, StatusFlag.FromChar('E').Priority);
            Assert.Equal(StatusFlag.VE4_UNKNOWN, StatusFlag.FromChar('x'));
            Assert.NotEqual(StatusFlag.MC_OK, StatusFlag.VE4_OK);

            Assert.Equal(StatusFlag.VE4_OK, StatusFlag.EnsureVe4Status(StatusFlag.MC_OK));
            Assert.Equal(StatusFlag.VE4_MISSING, StatusFlag.EnsureVe4Status(StatusFlag.FromChar('F')));
            Assert.Equal(StatusFlag.VE4_INVALID, StatusFlag.EnsureVe4Status(StatusFlag.VE4_INVALID));
            Assert.Null(StatusFlag.EnsureVe4Status(null));

            // Max gives the worse flag, Min the better one, and on a tie the first argument wins.
            Assert.Equal(StatusFlag.MC_MISSING, StatusFlag.Max(StatusFlag.MC_OK, StatusFlag.MC_MISSING));
            Assert.Equal(StatusFlag.MC_OK, StatusFlag.Min(StatusFlag.MC_MISSING, StatusFlag.MC_OK));
            Assert.Equal(StatusFlag.VE4_OK, StatusFlag.Max(StatusFlag.VE4_OK, StatusFlag.MC_OK));
            Assert.Equal(StatusFlag.MC_OK, StatusFlag.Min(StatusFlag.MC_OK, StatusFlag.VE4_OK));

            Assert.True(StatusFlag.IsUsable(StatusFlag.MC_ALTERNATE));
            Assert.True(StatusFlag.IsUsable(StatusFlag.VE4_UNKNOWN));
            Assert.False(StatusFlag.IsUsable(StatusFlag.VE4_TEMPORARY));
            Assert.False(StatusFlag.IsUsable(null));
        }

        private static void Rejects(string paramName, Action call)
        {
            Assert.Equal(paramName, Assert.Throws<ArgumentOutOfRangeException>(call).ParamName);
        }

        [Fact]
        public void EntryPointsRejectInvalidArguments()
        {
            Rejects("periodLength", () => LoadProfileValidator.FindMissingOrInvalidValues(Day, Day, Day, Day, 0, Table(), false, false));
            Rejects("periodLength", () => LoadProfileValidator.CreateAlternateDataFromMeterValues(Day, 0, Table(), false, 1m, 6, 2, 3));
            Rejects("periodLength", () => LoadProfileValidator.CreateMissingValues(Day, Day, Day, 0));
            Rejects("periodLength", () => LoadProfileValidator.CreateValidOrAlternateDataFromDataTable(0, Table(), false, true, false, false, false, Day, Day));
            Rejects("numDigits", () => LoadProfileValidator.CreateAlternateDataFromMeterValues(Day, 15, Table(), true, 1m, 0, 2, 3));
            Rejects("numDecimals", () => LoadProfileValidator.CreateAlternateDataFromMeterValues(Day, 15, Table(), false, 1m, 6, -1, 3));
        }
    }
}
