using System;

namespace Obveza.Utility.MeteringCode {
    /// <summary>
    /// Ausnahme, die eine ungültige Folge von Zeitstempeln anzeigt.
    /// </summary>
    public class InvalidTimeSequenceException : Exception {
        private const string DefaultMessage = "Es wurde eine ungültige Folge von Zeitstempeln entdeckt!";
        /// <summary>
        /// Each timestamp is used twice, as {n:d} {n:t}, to print the short date and the short time
        /// in the current culture.
        /// </summary>
        private const string MessagePattern = "Es wurde eine ungültige Folge von Zeitstempeln entdeckt: Periodendauer: {0}, " +
            "vorheriger Zeitstempel={1:d} {1:t}, erwartet={2:d} {2:t}, tatsächlich={3:d} {3:t}";

        /// <summary>
        /// Interval length in minutes; it appears in the message unchanged.
        /// </summary>
        public short PeriodLength { get; set; }
        public DateTime LastTimeStamp { get; set; }
        public DateTime ExpectedTimeStamp { get; set; }
        public DateTime NextTimeStamp { get; set; }

        /// <summary>
        /// Leaves all four properties at their defaults, so callers cannot tell the timestamps from
        /// unset values.
        /// </summary>
        public InvalidTimeSequenceException() : base(DefaultMessage) { }

        /// <summary>
        /// Ausnahme erzeugen, die eine ungültige Sequenz von Zeitstempeln anzeigt.
        /// </summary>
        /// <param name="periodLength">Periodendauer in Minuten</param>
        /// <param name="lastTimeStamp">vorheriger Zeitstempel</param>
        /// <param name="expectedTimeStamp">erwarteter nachfolgender Zeitstempel</param>
        /// <param name="nextTimeStamp">tatsächlich aufgetretener Zeitstempel</param>
        public InvalidTimeSequenceException(short periodLength, DateTime lastTimeStamp, DateTime expectedTimeStamp, DateTime nextTimeStamp)
            : base(string.Format(MessagePattern, periodLength, lastTimeStamp, expectedTimeStamp, nextTimeStamp)) {
            // The properties repeat the formatted values so handlers can read them without parsing
            // the message.
            PeriodLength = periodLength;
            LastTimeStamp = lastTimeStamp;
            ExpectedTimeStamp = expectedTimeStamp;
            NextTimeStamp = nextTimeStamp;
        }
    }
}
