/*
 * Numbers three application-wide rights from 0 to 2; they are not flags and cannot be combined.
 */
namespace Obveza.VisualEnergy4.Definitions.Security
{
    public enum ApplicationRules
    {
        ManageAllProjects = 0,
        ManageUsers = 1,
        ManageSymbolLibrary = 2
    }
}
