/*
 * Carries one data source entry: its KpiDataSourceTypes value, an optional metering point OBIS id
 * and an optional decimal value.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;

    public class KpiDataSource
    {
        #region Constructors

        public KpiDataSource()
        {

        }
        #endregion

        #region Public Properties

        public KpiDataSourceTypes Type { get; set; }

        public Guid? MeteringPointObisId { get; set; }

        public decimal? Value { get; set; }
        #endregion
    }
}
