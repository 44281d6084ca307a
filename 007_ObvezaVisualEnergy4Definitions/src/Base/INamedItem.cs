namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// An object with a writable name.
    /// </summary>
    public interface INamedItem
    {
        /// <summary>
        /// Der Name des aktuellen Objektes.
        /// </summary>
        string Name { get; set; }
    }
}
