using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Properties;

namespace Obveza.VisualEnergy4.Definitions.Data
{
    /// <summary>
    /// Diese Enumeration spezifiziert die verwendbaren unterschiedliche Datenquellen, in denen Messwerte herkommen können.
    /// </summary>
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(EnumResources))]
    public enum DataSourceType
    {
        /// <summary>
        /// The origin of readings. Unknown is the default value 0.
        /// </summary>
        Unknown,
        EbusMaster,
        File,
        Mobile,
        Calculated,

        SystemDistributionPlan,
        SystemDistributingPlant,
        /// <summary>
        /// Diese DataSource ist für die externe Ermittlung der Kennzahlen vorgesehen.
        /// </summary>
        /// <remarks>
        /// Bei diesem Typ werden keinerlei Messwerte an den einzelnen Messstellen in der Datenbank abgelegt. Soll eine Anzeige 
        /// der Kennzahlen in VisualEnergy stattfinden, müssen die einzelne Kennzahlen mit der Schnittstelle Performance Indicator eingelesen weren.
        /// </remarks>
        PerformanceIndicator,
        None,
        System,
        Calculation,
        Form,
        DistributingPlant,
        DistributionPlan,
        DistributingPlantMeteringPoints,
        DistributionPlanMeteringPoints,
        DistributingPlantOutput,
        DistributionPlanOutput,
        SystemMeteringPoint,
        DistributionSystemMeteringPoint,
        externalDataSource,
        WeatherData,
        PlantLevelSensorData
    }
}
