/*
 * Read-only contract exposing two string identifiers, Id and ItemId, for implementing types.
 */
namespace Obveza.VisualEnergy4.Definitions.Svg
{
    public interface ISvgWithItemId
    {
        string Id { get; }
        string ItemId { get; }
    }
}
