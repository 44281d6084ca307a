/*
 * Carries one compression request for a metering point: a source and a target OBIS code, an
 * AggregationInterval, an AggregateFunction, a Factor, a UTC range, and the Culture and TimeZoneId
 * to go with them. The result comes back in CompressedData. As a data contract, request and result
 * are serialised together between workflow steps. ID names the operation without its range, while
 * Key adds the range.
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
	public class DataCompression
	{
		private readonly object syncRoot = new object();

		public DataCompression()
		{
			// Factor defaults to one for instances built without arguments; the full constructor
			// chains here and then overwrites it.
			Factor = Decimal.One;
		}

		public DataCompression(string meteringPointId, string culture, string timeZoneId, ObisCode sourceCode, ObisCode targetCode, DateTime startDateUtc, DateTime endDateUtc, AggregationInterval aggregationInterval, AggregateFunction aggregateFunction, decimal factor) : this()
		{
			// The enums are formatted by their ToString, normally the member name. The ID leaves
			// out the range, the factor, the culture and the time zone.
			ID = $"COMPǁ{meteringPointId}ǁ{sourceCode.ShortName}ǁ{targetCode.ShortName}ǁ{aggregationInterval}ǁ{aggregateFunction}";
			MeteringPointId = meteringPointId;
			SourceObisCode = sourceCode;
			TargetObisCode = targetCode;
			StartDateUtc = startDateUtc;
			EndDateUtc = endDateUtc;
			AggregationInterval = aggregationInterval;
			AggregateFunction = aggregateFunction;
			Factor = factor;
			Culture = culture;
			TimeZoneId = timeZoneId;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }

		[DataMember] public ObisCode SourceObisCode { get; set; }
		[DataMember] public ObisCode TargetObisCode { get; set; }

		[DataMember] public AggregateFunction AggregateFunction { get; set; }
		[DataMember] public AggregationInterval AggregationInterval { get; set; }
		[DataMember] public decimal Factor { get; set; }

		[DataMember] public String TimeZoneId { get; set; }
		[DataMember] public String Culture { get; set; }
		[DataMember] public DataTable CompressedData { get; set; }

		[DataMember] public Guid WorkflowInstanceID { get; set; }
		[DataMember] public DateTime StartDateUtc { get; set; }
		[DataMember] public DateTime EndDateUtc { get; set;}

		/// <summary>
		/// Key uses each code's "F" text and both range ends formatted yyyy-MM-dd-HH-mm. Only
		/// requests with equal point, codes, interval, function and range share a key; Factor,
		/// Culture and TimeZoneId play no part.
		/// </summary>
		[IgnoreDataMember] public string Key => $"{MeteringPointId}ǁ{SourceObisCode.ToString("F")}ǁ{TargetObisCode.ToString("F")}ǁ{AggregationInterval}ǁ{AggregateFunction}ǁ{StartDateUtc.ToString("yyyy-MM-dd-HH-mm")}ǁ{EndDateUtc.ToString("yyyy-MM-dd-HH-mm")}";

		public override string ToString()
		{
			return $"ID: {ID} MP: {MeteringPointId} SourceObisCode: {SourceObisCode} TargetObisCode: {TargetObisCode}";
		}
	}
}
