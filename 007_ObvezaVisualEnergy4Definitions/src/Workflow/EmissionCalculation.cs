/*
 * Describes one emission calculation for a metering point: load-profile, consumption and emission
 * OBIS codes, a CO2 factor and a UTC range. The ConsumptionData and EmissionData tables are
 * attached to it as well. As a data contract it is serialised with its tables between workflow
 * steps. ID and Key identify it, and neither includes the consumption code or the factor.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;

namespace Obveza.VisualEnergy4.Definitions.Workflow
{
	[DataContract]
	public class EmissionCalculation
	{
		private readonly object syncRoot = new object();

		public EmissionCalculation()
		{
		}

		public EmissionCalculation(MeteringPointBase meteringPointBase, ObisCode loadProfileObisCode, ObisCode consumptionObisCode, ObisCode emissionObisCode, decimal co2Factor, DateTime startDateUtc, DateTime endDateUtc) : this()
		{
			// ID uses the point's Identification, while MeteringPointId stores its Guid as a
			// string, so ID and Key name the point differently.
			ID = "EMISǁ" + meteringPointBase.Identification + "ǁ" + loadProfileObisCode.ShortName + "ǁ" + emissionObisCode.ShortName;
			MeteringPointId = meteringPointBase.Guid.ToString();
			LoadProfileObisCode = loadProfileObisCode;
			ConsumptionObisCode = consumptionObisCode;
			EmissionObisCode = emissionObisCode;
			Co2Factor = co2Factor;
			StartDateUtc = startDateUtc;
			EndDateUtc = endDateUtc;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public ObisCode LoadProfileObisCode { get; set; }
		[DataMember] public ObisCode ConsumptionObisCode { get; set; }
		[DataMember] public ObisCode EmissionObisCode { get; set; }
		[DataMember] public decimal Co2Factor { get; set; }

		[DataMember] public DateTime StartDateUtc { get; set; }
		[DataMember] public DateTime EndDateUtc { get; set; }

		[DataMember] public DataTable ConsumptionData { get; set; }
		[DataMember] public DataTable EmissionData { get; set; }

		[DataMember] public Guid WorkflowInstanceID { get; set; }

		/// <summary>
		/// Key leaves out ConsumptionObisCode and Co2Factor, so calculations that differ only in
		/// those share a key. The range is formatted yyyy-MM-dd-HH-mm.
		/// </summary>
		[IgnoreDataMember] public string Key => MeteringPointId + "ǁ" + LoadProfileObisCode.ToString("F") + "ǁ" + EmissionObisCode.ToString("F") + "ǁ" + StartDateUtc.ToString("yyyy-MM-dd-HH-mm") + "ǁ" + EndDateUtc.ToString("yyyy-MM-dd-HH-mm");

		public override string ToString()
		{
			// The range is converted to local time for display only; the properties themselves are
			// unchanged.
			return string.Format("ID: {0} MP: {1} LoadProfileObisCode: {2} EmissionObisCode: {3} StartDate: {4} EndDate: {5}", ID, MeteringPointId, LoadProfileObisCode, EmissionObisCode, StartDateUtc.ToLocalTime().ToString("dd.MM.yyyy HH:mm"), EndDateUtc.ToLocalTime().ToString("dd.MM.yyyy HH:mm"));
		}
	}
}
