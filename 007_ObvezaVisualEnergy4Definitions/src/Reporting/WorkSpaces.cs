/*
 * Workspace flags that combine by OR; Acquisition | Evaluation yields 0x3.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Reporting
{
    [Flags()]
    public enum WorkSpaces
    {
        None = 0x0,
        Acquisition = 0x1,
        Evaluation = 0x2
    }
}
