namespace Obveza.VisualEnergy4.Web.D3Chart
{
    /// <summary>
    /// What an area mark marks; stored as int.
    /// </summary>
    public enum D3AreaMarkTypes
    {
        Value,
        Range,
        Calendar,
        Event
    }
}
