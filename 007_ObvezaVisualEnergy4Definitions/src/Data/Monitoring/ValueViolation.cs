using Obveza.Utility.MeteringCode;
using System;

namespace Obveza.VisualEnergy4.Definitions.Data.Monitoring
{
    /// <summary>
    /// Wertvalidierung-Fehler
    /// </summary>
    public class ValueViolation : Violation
    {
        /// <summary>
        /// FirstDate and LastDate bound the range of affected values.
        /// </summary>
        public DateTime FirstDate { get; set; }
        public DateTime LastDate { get; set; }
        public Decimal Value { get; set; }
        /// <summary>
        /// Limit is the boundary that Value was checked against.
        /// </summary>
        public Decimal Limit { get; set; }
        public ValidationType ValidationType { get; set; }
        public ValueViolationType ValueViolationType { get; set; }
        public StatusFlag Status { get; set; }
        /// <summary>
        /// Interval is the last constructor argument except message but is assigned last, so the
        /// parameter order differs from the order of the properties.
        /// </summary>
        public Int32 Interval { get; set; }

        /// <summary>
        /// Standardkonstruktor, der von Serializer verwendet wird.
        /// </summary>
        public ValueViolation() { }

        public ValueViolation(DateTime firstDate, DateTime lastDate, Decimal value,
                Decimal limit, Int32 interval, ValidationType validationType, ValueViolationType violationType, 
                StatusFlag status, String message)
        {
            this.FirstDate = firstDate;
            this.LastDate = lastDate;
            this.Value = value;
            this.Limit = limit;
            this.ValidationType = validationType;
            this.ValueViolationType = violationType;
            this.Status = status;
            this.Message = message;
            this.Interval = interval;
        }

        /// <summary>
        /// Returns the <see cref="ValueViolation"/> object as a string.
        /// </summary>
        /// <returns>The string value of this object.</returns>
        public override string ToString()
        {
            // Interval and Message are not included in the text.
            return $"FirstDate={FirstDate}, LastDate={LastDate}, Value={Value}, " +
                $"Status={Status}, Limit={Limit}, ValidationType={ValidationType}, ValueViolationType={ValueViolationType} [{nameof(ValueViolation)}]";
        }
    }

    /// <summary>
    /// Basisklasse für alle Fehlerklassen in VE.
    /// </summary>
    public abstract class Violation
    {
        /// <summary>
        /// Eine Fehlernachricht
        /// </summary>
        public String Message { get; set; }
    }
}
