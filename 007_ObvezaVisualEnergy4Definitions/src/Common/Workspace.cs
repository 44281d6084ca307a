namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// The workspace an <see cref="Info"/> was stored from; stored as byte.
    /// </summary>
    public enum Workspace : byte
    {
        Report = 1,
        EbusMasterBackup = 2
    }
}
