/*
 * Packages a DataTable of readings to be stored under one OBIS code for a metering point. Its
 * start and end are not serialised. Instead they are worked out from the table's TimeStamp column
 * the first time either is read, under a lock, and then cached in private fields. Key depends on
 * them, so reading Key triggers that scan.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.Definitions.Workflow
{
	[DataContract]
	public class DataStoring
	{
		/// <summary>
		/// DateTime.MinValue marks a bound not yet derived. The getters also return it while
		/// SourceData is null or empty, and each read then rescans.
		/// </summary>
		private DateTime startDateUtc = DateTime.MinValue;
		private DateTime endDateUtc = DateTime.MinValue;
		private readonly object syncRoot = new object();

		public DataStoring()
		{
		}

		public DataStoring(string meteringPointId, string meteringPointName, ObisCode targetCode, DataTable sourceData) : this()
		{
			ID = "STORǁ" + meteringPointId + "ǁ" + targetCode.ShortName;
			MeteringPointId = meteringPointId;
			MeteringPointName = meteringPointName;
			ObisCode = targetCode;
			SourceData = sourceData;
		}

		[DataMember] public string ID { get; set; }
		[DataMember] public string MeteringPointId { get; set; }
		[DataMember] public string MeteringPointName { get; set; }
		[DataMember] public ObisCode ObisCode { get; set; }
		[DataMember] public DataTable SourceData { get; set; }
		[DataMember] public Boolean SkipMerging { get; set; }
		[DataMember] public Guid WorkflowInstanceID { get; set; }

		[IgnoreDataMember] public DateTime StartDateUtc
		{
			get
			{
				lock (syncRoot)
				{
					// A cached non-MinValue date is returned as is, even if SourceData has since
					// been replaced.
					if (startDateUtc != DateTime.MinValue)
						return startDateUtc;

					// One scan fills both bounds, so a later EndDateUtc read takes the cached
					// path.
					GetDates();
				}

				return startDateUtc;
			}
		}

		[IgnoreDataMember] public DateTime EndDateUtc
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

		[IgnoreDataMember]
		public string Key => MeteringPointId + "ǁ" + ObisCode.ToString("F") + "ǁ" + StartDateUtc.ToString("yyyy-MM-dd-HH-mm") + "ǁ" + EndDateUtc.ToString("yyyy-MM-dd-HH-mm");

		/// <summary>
		/// Not serialised, so it is empty after a round trip and must be set again.
		/// </summary>
		[IgnoreDataMember]
		public MeteringPointBase MeteringPointBase {get;set;}

		public override string ToString()
		{
			return string.Format("ID: {0} MP: {1} ObisCode: {2} SourceData.Rows.Count: {3}", ID, MeteringPointId, ObisCode, SourceData.Rows.Count);
		}

		private void GetDates()
		{
			// With rows stamped t2, t1, t3, the sort yields t1, t2, t3, so start becomes t1 and
			// end becomes t3. A null or empty table leaves both fields untouched.
			if (SourceData != null && SourceData.Rows.Count > 0)
			{
				var dv = SourceData.DefaultView;
				// Sorting the table's DefaultView changes the order every other user of that view
				// sees. The TimeStamp column must hold DateTime values for the casts below.
				dv.Sort = "TimeStamp ASC";

				startDateUtc = (DateTime)dv[0]["TimeStamp"];
				endDateUtc = (DateTime)dv[dv.Count - 1]["TimeStamp"];
			}

		}
	}
}
