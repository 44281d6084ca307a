/*
 * Bit flags naming program features; values combine with bitwise OR and are tested by mask.
 */
using System;

namespace Obveza.VisualEnergy4.Application.SqlManagement
{
    [Flags]
    public enum ProgramFeatures
    {
        None                =          0,
        Membership          = 0x00000001,
        Project             = 0x00000002,
        /// <summary>
        /// All sets more bits than Membership and Project together, so it differs from their OR.
        /// </summary>
        All                 = 0x4000001F,
    }
}
