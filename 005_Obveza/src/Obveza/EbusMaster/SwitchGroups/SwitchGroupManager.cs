// Stands in for the switch-group store of the eBus master, a device program outside this tree:
// a group is known by its number only and carries its default name.
using System;

namespace Obveza.EbusMaster.SwitchGroups
{
    public class SwitchGroup
    {
        public string Name { get; set; }
    }

    public class SwitchGroupManager
    {
        public SwitchGroupManager(Guid locationGuid)
        {
        }

        public SwitchGroup GetSwitchGroup(byte groupNumber)
        {
            return new SwitchGroup { Name = "Schaltgruppe " + groupNumber };
        }
    }
}
