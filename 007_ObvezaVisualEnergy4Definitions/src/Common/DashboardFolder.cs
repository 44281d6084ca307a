/*
 * CustomFolder subtype that only reports ObjectType.DashboardFolder; its constructor just runs the
 * base defaults.
 */
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class DashboardFolder : CustomFolder
    {
        public DashboardFolder() : base()
        {

        }
        public override ObjectType ObjectType
        {
            get { return ObjectType.DashboardFolder; }
        }
    }
}
