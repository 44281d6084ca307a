/*
 * Four states of a database check; Unknown is the zero default.
 */
namespace Obveza.VisualEnergy4.Definitions.Data
{
    public enum DatabaseState
    {
        Unknown,
        Valid,
        InvalidVersion,
        NoConnection
    }
}
