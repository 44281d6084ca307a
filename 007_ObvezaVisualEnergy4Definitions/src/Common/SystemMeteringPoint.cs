/*
 * Builds virtual metering points that stand for sums or differences on a distribution plan or a
 * distributing plant. The two main constructors copy ids and the OBIS group from the location and
 * the plan or plant, and set the data source type. They then call UpdateName and
 * UpdateIdentification in that order, and both calls depend on MeteringPointType being set first.
 * The identification is a fixed-layout string of country, prefix, zip, type number and a random
 * tail, and it is created only while empty.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using Obveza.VisualEnergy4.Definitions.Properties;

    public sealed class SystemMeteringPoint : MeteringPointBase
    {
        #region Felder, Konstanten, Enumertionen

        /// <summary>
        /// Präfix der Bestimmungsmerkmale der Systemzählpunkte auf Ebene der Netzpläne.
        /// </summary>
        public const string PlanSystemMeteringPointPrefix = "000000";
        /// <summary>
        /// Präfix der Bestimmungsmerkmale der Systemzählpunkte auf Ebene der Bilanzanlagen.
        /// </summary>
        public const string PlantSystemMeteringPointPrefix = "100000";

        /// <summary>
        /// UpdateIdentification writes the member's position plus one as two digits, so
        /// SumOfFeedings becomes "01" and SumOfOutputs "08"; reordering or inserting members
        /// changes new identifications.
        /// </summary>
        public enum SystemMeteringPointType
        {
            SumOfFeedings,
            SumOfExternalFeedings,
            SumOfInternalFeedings,
            SumOfConsumptions,
            SumOfDifferences,
            SumOfInputs,
            Difference,
            SumOfOutputs
        }

        #endregion

        /// <summary>
        /// Used directly, this leaves an Unknown data source, Default condition and no
        /// identification; the other constructors chain here and then overwrite the data source
        /// type.
        /// </summary>
        public SystemMeteringPoint()
        {
            this.DataSourceType = Data.DataSourceType.Unknown;
            this.Condition = MeteringPointCondition.Default;
        }

        /// <summary>
        /// Needs the location's address chain down to the country short name and the zip; a null
        /// anywhere in it throws a NullReferenceException after the ids and name are already set.
        /// The project id comes from the location's parent. The type must be one that
        /// UpdateName(DistributionPlan) accepts, or the constructor throws.
        /// </summary>
        public SystemMeteringPoint(Location location, DistributionPlan distributionPlan, SystemMeteringPoint.SystemMeteringPointType meteringPointType)
            : this()
        {
            this.DataSourceType = Data.DataSourceType.SystemDistributionPlan;
            this.DistributionPlanID = distributionPlan.Guid;
            this.LocationID = location.Guid;
            this.ProjectID = location.ParentGuid;
            this.ObisGroupA = distributionPlan.ObisGroupA;
            this.MeteringPointType = meteringPointType;
            this.UpdateName(distributionPlan);
            this.UpdateIdentification(PlanSystemMeteringPointPrefix, location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
        }

        /// <summary>
        /// Takes the plan id from the plant's parent Guid and uses the plant prefix; the type must
        /// be one that UpdateName(DistributingPlant) accepts.
        /// </summary>
        public SystemMeteringPoint(Location location, DistributingPlant distributingPlant, SystemMeteringPoint.SystemMeteringPointType meteringPointType)
            : this()
        {
            this.DataSourceType = Data.DataSourceType.SystemDistributingPlant;
            this.DistributingPlantID = distributingPlant.Guid;
            this.DistributionPlanID = distributingPlant.ParentGuid;
            this.LocationID = location.Guid;
            this.ProjectID = location.ParentGuid;
            this.ObisGroupA = distributingPlant.ObisGroupA;
            this.MeteringPointType = meteringPointType;
            this.UpdateName(distributingPlant);
            this.UpdateIdentification(PlantSystemMeteringPointPrefix, location.Address.City.Region.Country.ShortName, location.Address.City.Zip);
        }

        public SystemMeteringPointType MeteringPointType { get; set; }

        public string Formula { get; set; }

        public string HumanReadableFormula { get; set; }

        public string CSharpFormula { get; set; }

        /// <summary>
        /// Always true, so callers can tell these points apart through the base type without a type
        /// check.
        /// </summary>
        public override bool IsSytemMeteringPoint()
        {
            return true;
        }

        /// <summary>
        /// Does nothing once an identification exists, so a point keeps its id across calls. Each
        /// part is cut to its first characters or zero-padded on the left to a fixed width:
        /// operator id 6, country 2, and zip 5 after trimming. Example: prefix "100000", country
        /// "DE", zip " 123 " and type Difference give "DE" + "100000" + "00123" + "VIRT" + "07"
        /// followed by 14 random characters, 33 characters in all.
        /// </summary>
        public void UpdateIdentification(string networkOperatorId, string countryShortName, string zip)
        {
            if (!String.IsNullOrEmpty(this.Identification))
            {
                return;
            }

            if (networkOperatorId.Length > 6)
            {
                networkOperatorId = networkOperatorId.Substring(0, 6);
            }
            else
            {
                while (networkOperatorId.Length < 6)
                {
                    networkOperatorId = "0" + networkOperatorId;
                }
            }

            if (countryShortName.Length > 2)
            {
                countryShortName = countryShortName.Substring(0, 2);
            }
            else
            {
                while (countryShortName.Length < 2)
                {
                    countryShortName = "0" + countryShortName;
                }
            }

            zip = zip.Trim();
            if (zip.Length > 5)
            {
                zip = zip.Substring(0, 5);
            }
            else
            {
                while (zip.Length < 5)
                {
                    zip = "0" + zip;
                }
            }

            // The random tail always uses the plan prefix length, so it is 14 characters for
            // either prefix; the argument passed in only fills the six-character slot.
            this.Identification = $"{countryShortName}{networkOperatorId}{zip}VIRT{$"{(int)this.MeteringPointType + 1:00}"}{CreateNewIdentification(PlanSystemMeteringPointPrefix)}";
        }

        /// <summary>
        /// Accepts only the five plan-level types; SumOfInputs, Difference and SumOfOutputs throw
        /// InvalidOperationException. Each resource pattern is formatted with the plan name as its
        /// only argument.
        /// </summary>
        public void UpdateName(DistributionPlan distributionPlan)
        {
            switch (this.MeteringPointType)
            {
                case SystemMeteringPoint.SystemMeteringPointType.SumOfFeedings:
                    this.Name = String.Format(Properties.Resources.SumOfFeedings_Pattern, distributionPlan.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings:
                    this.Name = String.Format(Properties.Resources.SumOfExternalFeedings_Pattern, distributionPlan.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings:
                    this.Name = String.Format(Properties.Resources.SumOfInternalFeedings_Pattern, distributionPlan.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions:
                    this.Name = String.Format(Properties.Resources.SumOfConsumptions_Pattern, distributionPlan.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfDifferences:
                    this.Name = String.Format(Properties.Resources.SumOfDifferences_Pattern, distributionPlan.Name);
                    break;
                default:
                    throw new InvalidOperationException($"Der Aufruf der Methode {nameof(SystemMeteringPoint)}.{nameof(SystemMeteringPoint.UpdateName)}({nameof(DistributionPlan)}) im aktuellen Zustand ungültig (this.MeteringPointType=={this.MeteringPointType})");
            }
        }

        /// <summary>
        /// Accepts the six plant-level types; SumOfFeedings and SumOfDifferences throw
        /// InvalidOperationException, which also makes the plant constructor fail for them.
        /// </summary>
        public void UpdateName(DistributingPlant distributingPlant)
        {
            switch (this.MeteringPointType)
            {
                case SystemMeteringPoint.SystemMeteringPointType.SumOfInputs:
                    this.Name = String.Format(Properties.Resources.SumOfInputs_Pattern, distributingPlant.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings:
                    this.Name = String.Format(Resources.SumOfExternalFeedings_Pattern, distributingPlant.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings:
                    this.Name = String.Format(Properties.Resources.SumOfInternalFeedings_Pattern, distributingPlant.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions:
                    this.Name = String.Format(Properties.Resources.SumOfConsumptions_Pattern, distributingPlant.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.Difference:
                    this.Name = String.Format(Properties.Resources.Difference_Pattern, distributingPlant.Name);
                    break;
                case SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs:
                    this.Name = String.Format(Properties.Resources.SumOfOutputs_Pattern, distributingPlant.Name);
                    break;
                default:
                    throw new InvalidOperationException($"Der Aufruf der Methode {nameof(SystemMeteringPoint)}.{nameof(SystemMeteringPoint.UpdateName)}({nameof(DistributingPlant)}) im aktuellen Zustand ungültig (this.MeteringPointType=={this.MeteringPointType})");
            }
        }

        #region Überschriebene Implementierungen

        public override Base.ObjectType ObjectType => Base.ObjectType.SystemMeteringPoint;

        #endregion
    }
}
