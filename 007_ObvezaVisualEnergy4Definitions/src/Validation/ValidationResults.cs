/*
 * Validation outcomes with implicit values; Success is 0 and Unknown is 3.
 */
namespace Obveza.VisualEnergy4.Definitions.Validation
{
    public enum ValidationResults
    {
        Success,
        Warning,
        Error,
        Unknown
    }
}
