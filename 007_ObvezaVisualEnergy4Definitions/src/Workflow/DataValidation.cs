/*
 * Wraps a DataTable of readings for one OBIS code and metering point that is to be validated. The
 * outcome is set in ValidatedData and the time of change in Changed. Its UTC bounds come from the
 * earliest and latest TimeStamp rows. They are computed eagerly in the constructor, and otherwise
 * lazily under a lock when StartDateUtc or EndDateUtc is first read. Key builds on those bounds.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;

namespace Obveza.VisualEnergy4.Definitions.Workflow
{
	[DataContract]
	public class DataValidation
	{
		private DateTime startDateUtc = DateTime.MinValue;
		private DateTime endDateUtc = DateTime.MinValue;
		/// <summary>
		/// Not readonly, because OnDeserializing replaces it.
		/// </summary>
		private object syncRoot = new object();

		public DataValidation()
		{
		}

		/// <summary>
		/// Data-contract deserialisation builds the object without running constructors or field
		/// initialisers, so without this syncRoot would be null and the locks in the date getters
		/// would throw. The date fields stay at their default, which equals DateTime.MinValue, so
		/// the lazy scan still runs.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			syncRoot = new object();
		}

		public DataValidation(string meteringPointId, string meteringPointName, DataTable sourceData, ObisCode targetCode) : this()
		{
			ID = "VALIǁ" + meteringPointId + "ǁ" + targetCode.ShortName;
			MeteringPointId = meteringPointId;
			MeteringPointName= meteringPointName;
			ObisCode = targetCode;
			SourceData = sourceData;
			// Bounds are computed right away. If sourceData is null or empty they stay MinValue,
			// and each getter retries the scan.
			GetDates();
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public ObisCode ObisCode { get; set; }

		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public string MeteringPointName { get; set; }

		[DataMember] public DataTable SourceData { get; set; }
		[DataMember] public DataTable ValidatedData { get; set; }

		[DataMember] public Guid WorkflowInstanceID { get; set; }

		[DataMember] public DateTime Changed { get; set; }

		[IgnoreDataMember] public DateTime StartDateUtc
		{
			get
			{
				lock (syncRoot)
				{
					// Once set, a cached date is kept even when SourceData is swapped later.
					if (startDateUtc != DateTime.MinValue)
						return startDateUtc;

					GetDates();
				}

				return startDateUtc;
			}
		}

		[IgnoreDataMember]
		public DateTime EndDateUtc
		{
			get
			{
				lock (syncRoot)
				{
					if(endDateUtc != DateTime.MinValue)
						return endDateUtc;

					GetDates();
				}

				return endDateUtc;
			}
		}

		[IgnoreDataMember] public string Key => MeteringPointId + "ǁ" + ObisCode.ToString("F") + "ǁ" + StartDateUtc.ToString("yyyy-MM-dd-HH-mm") + "ǁ" + EndDateUtc.ToString("yyyy-MM-dd-HH-mm");

		public override string ToString()
		{
			return string.Format("ID: {0} MP: {1} ObisCode: {2} SourceData.Rows.Count: {3}", ID, MeteringPointId, ObisCode, SourceData.Rows.Count);
		}

		private void GetDates()
		{
			if (SourceData != null && SourceData.Rows.Count > 0)
			{
				var dv = SourceData.DefaultView;
				// The ascending sort puts the earliest stamp first and the latest last. For
				// example, rows at t3, t1, t2 give start t1 and end t3.
				dv.Sort = "TimeStamp ASC";

				startDateUtc = (DateTime)dv[0]["TimeStamp"];
				endDateUtc = (DateTime)dv[dv.Count - 1]["TimeStamp"];
			}

		}
	}
}
