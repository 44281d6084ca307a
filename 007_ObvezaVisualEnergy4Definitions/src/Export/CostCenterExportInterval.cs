namespace Obveza.VisualEnergy4.Definitions.Export
{
    /// <summary>
    /// Diese Enumeration definiert den Exportzeitraum
    /// </summary>
    public enum CostCenterExportInterval
    {
        /// <summary>
        /// Jeden Monat exportiert
        /// </summary>
        Monthly = 0,
        /// <summary>
        /// Jeden Tag exportiert
        /// </summary>
        Dayly=1
    }
}
