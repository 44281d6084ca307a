/*
 * Describes one run of load-profile rows that share a status. The start is kept in UTC, along with
 * a row count and the minutes per row, and ToString shows the run's span in local time.
 */
using System;

namespace Obveza.Utility.MeteringCode {
    /// <summary>
    /// Stellt ein Verzeichniseintrag für eine fehlerhafte Datenreihe des Lastganges
    /// dar.
    /// </summary>
    public class LoadProfileValidationError {
        public StatusFlag Status { get; set; }
        public DateTime FirstDateUtc { get; set; }
        /// <summary>
        /// Number of consecutive rows, each PeriodLength minutes long; together they give the
        /// covered span.
        /// </summary>
        public int Length { get; set; }
        public int PeriodLength { get; set; }

        /// <summary>
        /// ctor - erstellt einen Verzeichniseintrag mit dem Status VE4_MISSING.
        /// </summary>
        public LoadProfileValidationError() {
            Status = StatusFlag.VE4_MISSING;
        }

        public LoadProfileValidationError(StatusFlag status, DateTime firstDate, int length, int periodLength) : this() {
            Status = status;
            // Local input is converted, so FirstDateUtc holds UTC; Utc and Unspecified values are
            // stored unchanged.
            if (firstDate.Kind == DateTimeKind.Local) {
                FirstDateUtc = firstDate.ToUniversalTime();
            } else {
                FirstDateUtc = firstDate;
            }
            Length = length;
            PeriodLength = periodLength;
        }

        public override string ToString() {
            // The end is start plus Length * PeriodLength minutes, so 4 rows of 15 minutes end 60
            // minutes after the start.
            return String.Format("Status='{0}', Zeitraum={1} - {2}, {3} Zeile(n)",
                new object[] { Status, new DateTime(FirstDateUtc.Ticks, DateTimeKind.Utc).ToLocalTime(), FirstDateUtc.AddMinutes(Length * PeriodLength).ToLocalTime(), Length});
        }
    }
}
