/*
 * Folder subtype that differs from CustomFolder only by reporting ObjectType.ChartFolder.
 */
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class ChartFolder : CustomFolder
    {
        public override ObjectType ObjectType
        {
            get { return ObjectType.ChartFolder; }
        }
    }
}
