/*
 * Bit flags for object permissions, where Any is 0xffffff and so contains every other member,
 * including ProjectManager at 0x40.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Security
{
    [Flags()]
    public enum ObjectPermissions
    {
        None             = 0x0,
        NetworkManager   = 0x1,
        EnergyDataManager= 0x2,
        NetworkReader    = 0x4,
        NetworkWriter    = 0x8,
        EnergyDataReader = 0x10,
        Public           = 0x20,
        Any              = 0xffffff,
        ProjectManager   = 0x040
    }
}
