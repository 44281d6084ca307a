using System;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Application.SqlLibrary
{
    public partial class ProjectManager
    {
        /// <summary>
        /// Builds cost center data keys. Dates are cut to minutes in yyyyMMdd-HHmm form, and
        /// ObjectType and ObisGroupA are written as their integer values.
        /// </summary>
        public static partial class CostCenterDataKey
        {
            private const string CostCenterDataKeyPattern = "CostCenterData;ObjectId={0};ObjectType={1};ObisGroupA={2};ObisCode={3};FirstDate={4:yyyyMMdd-HHmm};LastDate={5:yyyyMMdd-HHmm}";

            public static string GetCostCenterDataKey(Guid objectGuid, ObjectType objectType, ObisGroupA obisGroupA, ObisCode obisCode, DateTime firstDate, DateTime lastDate)
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, CostCenterDataKeyPattern, objectGuid, (int)objectType, (int)obisGroupA, obisCode, firstDate, lastDate);
            }
        }



    }
}
