/*
 * CustomFolder subtype for distribution plans that adds a byte Row and Column, both starting at
 * zero, and reports ObjectType.DistributionPlanFolder.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using System;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class DistributionPlanFolder : CustomFolder
    {
        public DistributionPlanFolder() : base()
        {
            Row = 0; 
            Column = 0;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.DistributionPlanFolder; }
        }

        public Byte Row { get; set; }

        public Byte Column { get; set; }

    }
}
