using Obveza.Utility.MeteringCode;
using System;

namespace Obveza.VisualEnergy4.Definitions.Data.Monitoring
{
    /// <summary>
    /// Statusflag-Fehler
    /// </summary>
    public class StatusViolation : Violation
    {
        /// <summary>
        /// Status flag that caused the violation.
        /// </summary>
        public StatusFlag StatusFlag { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Number of affected values starting at StartDate.
        /// </summary>
        public Int32 Count { get; set; }


        /// <summary>
        /// Standardkonstruktor, der von Serializer verwendet wird.
        /// </summary>
        public StatusViolation() { }

        /// <summary>
        /// Message is stored on the Violation base class.
        /// </summary>
        public StatusViolation(StatusFlag statusFlag, DateTime startDate, Int32 count, String message)
        {
            this.StatusFlag = statusFlag;
            this.StartDate = startDate;
            this.Count = count;
            this.Message = message;
        }

        /// <summary>
        /// Returns the <see cref="StatusViolation"/> object as a string.
        /// </summary>
        /// <returns>The string value of this object.</returns>
        public override string ToString()
        {
            // Only the status of the flag is printed, so StatusFlag must not be null here.
            return $"Status={StatusFlag.Status}, StartDate={StartDate}, Count={Count} [{nameof(StatusViolation)}]";
        }
    }
}
