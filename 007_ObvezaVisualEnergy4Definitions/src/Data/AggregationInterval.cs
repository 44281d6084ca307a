namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// Mit diese Enumeration wird die gewünschte Datenakkumulation angegeben.
    /// </summary>
    public enum AggregationInterval
    {
        /// <summary>
        /// Keine Akkumulation.
        /// </summary>
        None,
        /// <summary>
        /// Die Werte sollen bezogen auf eine Stunde zusammengefasst werden.
        /// </summary>
        Hour,
        /// <summary>
        /// Die Werte sollen bezogen auf einen Tag zusammengefasst werden.
        /// </summary>
        Day,
        /// <summary>
        /// Week to Year aggregate over the calendar unit named.
        /// </summary>
        Week,
        Month,
        Quarter,
        Year,
        /// <summary>
        /// Die Werte sollen bezogen auf eine Bilanzierungsperiode zusammenfasst werden.
        /// </summary>
        Period
    }
}
