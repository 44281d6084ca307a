/*
 * Holds one request to create alternate data for a metering point from an energy-counter OBIS code
 * and a load-profile OBIS code. It also carries a scaling factor, a UTC range and the resulting
 * DataTable. As a data contract, the whole request travels between workflow steps, where ID and
 * Key identify it.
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
	public class AlternateDataCreation
	{
		private readonly object syncRoot = new object();

		public AlternateDataCreation()
		{
			// Start takes Constants.SqlSmallDateTime.MaxValue and end takes its MinValue. The
			// other constructor chains here, so every instance starts with these bounds until a
			// caller assigns real ones.
			StartDateUtc = Constants.SqlSmallDateTime.MaxValue;
			EndDateUtc = Constants.SqlSmallDateTime.MinValue;
		}

		public AlternateDataCreation(string meteringPointId, ObisCode energyCounterObisCode, ObisCode loadProfileObisCode) : this()
		{
			// The ID is "Aǁ" followed by the metering point and the two codes' short names, joined
			// by ǁ. For point "MP1" it reads "AǁMP1ǁ<energy short name>ǁ<profile short name>".
			ID = "Aǁ" + meteringPointId + "ǁ" + energyCounterObisCode.ShortName + "ǁ" + loadProfileObisCode.ShortName;
			MeteringPointId = meteringPointId;
			EnergyCounterObisCode = energyCounterObisCode;
			LoadProfileObisCode = loadProfileObisCode;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public ObisCode EnergyCounterObisCode { get; set; }
		[DataMember] public ObisCode LoadProfileObisCode { get; set; }
		[DataMember] public DataTable AlternateData { get; set; }
		[DataMember] public Guid WorkflowInstanceID { get; set; }
		[DataMember] public DateTime StartDateUtc { get; set; }
		[DataMember] public DateTime EndDateUtc { get; set; }
		[DataMember] public decimal ScalingFactor { get; set; }

		/// <summary>
		/// Unlike ID, Key has no prefix, uses each code's "F" text and carries no dates. Two
		/// requests for the same point and codes therefore share a key whatever their range.
		/// </summary>
		[IgnoreDataMember] public string Key => MeteringPointId + "ǁ" + EnergyCounterObisCode.ToString("F") + "ǁ" + LoadProfileObisCode.ToString("F");

		public override string ToString()
		{
			return $"ID: {ID} MP: {MeteringPointId} #SourceTerms: EnergyCounterObisCode: {EnergyCounterObisCode} LoadProfileObisCode: {LoadProfileObisCode} Factor: {ScalingFactor:F3}";
		}
	}
}
