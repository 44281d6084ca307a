/*
 * Describes one transformation for a metering point: a source and a target OBIS code, an Operator
 * with its Operand, and a UTC range, with the result carried in TransformedData. As a data
 * contract, request and result move between workflow steps. ID and Key both encode the operator
 * and operand, so the same codes with another operand count as a different transformation.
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
	public class DataTransformation
	{
		private readonly object syncRoot = new object();

		public DataTransformation()
		{
			// The defaults "*" and one hold only for instances made without arguments. The other
			// constructor chains here and then overwrites both.
			Operator = "*";
			Operand = decimal.One;
		}

		public DataTransformation(string meteringPointId, string meteringPointName, ObisCode sourceCode, ObisCode targetCode, DateTime startDateUtc, DateTime endDateUtc, string op, decimal operand) : this()
		{
			// The operand is formatted with the current culture, so 2.5 appears as "2.5" or "2,5"
			// depending on it. The same holds for Key.
			ID = $"TRANǁ{meteringPointId}ǁ{sourceCode.ShortName}ǁ{targetCode.ShortName}ǁ{op}ǁ{operand}";
			MeteringPointId = meteringPointId;
			MeteringPointName = meteringPointName;
			SourceObisCode = sourceCode;
			TargetObisCode = targetCode;
			StartDateUtc = startDateUtc;
			EndDateUtc = endDateUtc;
			Operator = op;
			Operand = operand;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public string MeteringPointName { get; set; }

		[DataMember] public ObisCode SourceObisCode { get; set; }
		[DataMember] public ObisCode TargetObisCode { get; set; }

		[DataMember] public string Operator { get; set; }
		[DataMember] public decimal Operand { get; set; }

		[DataMember] public DataTable TransformedData { get; set; }

		[DataMember] public DateTime StartDateUtc { get; set; }
		[DataMember] public DateTime EndDateUtc { get; set; }

		[DataMember] public Guid WorkflowInstanceID { get; set; }

		/// <summary>
		/// Key takes the start of the range but not its end. Two transformations that differ only
		/// in EndDateUtc therefore share a key.
		/// </summary>
		[IgnoreDataMember] public string Key => $"{MeteringPointId}ǁ{SourceObisCode.ToString("F")}ǁ{TargetObisCode.ToString("F")}ǁ{StartDateUtc.ToString("yyyy-MM-dd-HH-mm")}ǁ{Operator}ǁ{Operand}";

		public override string ToString()
		{
			return $"ID: {ID} MP: {MeteringPointId} SourceObisCode: {SourceObisCode} TargetObisCode: {TargetObisCode} Operator: {Operator} Operand: {Operand}";
		}
	}
}
