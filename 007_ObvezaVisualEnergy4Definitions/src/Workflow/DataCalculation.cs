/*
 * Describes a formula-based calculation of one target OBIS code for a metering point over a UTC
 * range. Either constructor parses the formula with FormulaDetails into a list of
 * DataCalculationTerm entries, one per term, each with its code and metering point. The calculated
 * DataTable is attached later through CalculatedData. Being a data contract, the formula, terms
 * and result move together between workflow steps, while Key is derived on demand from point,
 * target and range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;

namespace Obveza.VisualEnergy4.Definitions.Workflow
{
	/// <summary>
	/// One operand of a parsed formula: the OBIS code text and the metering point it refers to.
	/// Both constructors fill only these two and leave Sign unset.
	/// </summary>
	[DataContract]
	public class DataCalculationTerm
	{
		[DataMember] public string Code { get; set; }
		[DataMember] public string Sign { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
	}

	[DataContract]
	public class DataCalculation
	{
		private readonly object syncRoot = new object();

		public DataCalculation()
		{
		}

		public DataCalculation(string meteringPointId, string meteringPointName, string formula, string code, DateTime startDateUtc, DateTime endDateUtc) : this()
		{
			var formulaDetails = new FormulaDetails(formula);
			// The target code is looked up from its text by ObisCode.FindCode. Its short name, not
			// the input text, goes into the ID.
			var targetCode = ObisCode.FindCode(code);
			ID = "CALCǁ" + meteringPointId + "ǁ" + targetCode.ShortName;
			MeteringPointId = meteringPointId;
			MeteringPointName = meteringPointName;
			Formula = formula;
			// Each parsed term becomes one DataCalculationTerm, in the order FormulaDetails yields
			// them.
			SourceTerms = formulaDetails.Terms.Select(x => new DataCalculationTerm {Code = x.GetObisCode(), MeteringPointId = x.GetMeteringPointId()}).ToList();
			TargetObisCode = targetCode;
			StartDateUtc = startDateUtc;
			EndDateUtc = endDateUtc;
		}

		public DataCalculation(SystemMeteringPoint systemMeteringPoint, ObisCode obisCode, DateTime startDateUtc, DateTime endDateUtc) : this()
		{
			// Every occurrence of the empty OBIS code's "F" text in the system point's formula is
			// replaced by the requested code's text. One formula template therefore serves each
			// target code, and the substituted formula is what gets parsed below.
			Formula = systemMeteringPoint.Formula.Replace(ObisCode.Empty.ToString("F"), obisCode.ToString("F"));

			var formulaDetails = new FormulaDetails(Formula);
			// This ID uses the system point's name, while MeteringPointId holds its Guid as a
			// string.
			ID = "CALCǁ" + systemMeteringPoint.Name + "ǁ" + obisCode.ShortName;
			MeteringPointId = systemMeteringPoint.Guid.ToString();
			MeteringPointName = systemMeteringPoint.Name;
			SourceTerms = formulaDetails.Terms.Select(x => new DataCalculationTerm {Code = x.GetObisCode(), MeteringPointId = x.GetMeteringPointId()}).ToList();
			TargetObisCode = obisCode;
			StartDateUtc = startDateUtc;
			EndDateUtc = endDateUtc;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public string MeteringPointName { get; set; }

		[DataMember(Name = "SourceTerms")] public List<DataCalculationTerm> SourceTerms { get; set; }
		[DataMember] public string Formula { get; set; }

		[DataMember] public ObisCode TargetObisCode { get; set; }

		[DataMember] public DateTime StartDateUtc { get; set; }
		[DataMember] public DateTime EndDateUtc { get; set; }

		[DataMember] public DataTable CalculatedData { get; set; }

		[DataMember] public Guid WorkflowInstanceID { get; set; }

		/// <summary>
		/// Key appends both range ends formatted yyyy-MM-dd-HH-mm. The same point and target over
		/// two ranges give two keys even though their ID is the same.
		/// </summary>
		[IgnoreDataMember] public string Key => MeteringPointId + "ǁ" + TargetObisCode.ToString("F") + "ǁ" + StartDateUtc.ToString("yyyy-MM-dd-HH-mm") + "ǁ" + EndDateUtc.ToString("yyyy-MM-dd-HH-mm");

		public override string ToString()
		{
			// Reads SourceTerms.Count, so the list must be set before calling. The range is shown
			// in local time, and the properties themselves are unchanged.
			return string.Format("ID: {0} MP: {1} #SourceTerms: {2} TargetObisCode: {3} StartDate: {4} EndDate: {5}", ID, MeteringPointId, SourceTerms.Count, TargetObisCode, StartDateUtc.ToLocalTime().ToString("dd.MM.yyyy HH:mm"), EndDateUtc.ToLocalTime().ToString("dd.MM.yyyy HH:mm"));
		}
	}
}
