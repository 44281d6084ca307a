#nullable enable

using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Tabelle (Fahrplan)
    /// Columns :
    /// Datentyp:
    /// "timestamp", typeof(DateTime)
    /// "value", typeof(decimal)
	/// </summary>
	public class Timetable : NamedObjectBase
    {
		/// <summary>
		/// The table always starts with exactly two columns, timestamp (DateTime) and value
		/// (decimal). GetMinDate and GetMaxDate rely on the timestamp column.
		/// </summary>
		public Timetable() : base()
		{
			DataTable dataTable = new DataTable("timetable");
			dataTable.Locale = CultureInfo.CurrentCulture;
			dataTable.Columns.Add(new DataColumn("timestamp", typeof(DateTime)));
			dataTable.Columns.Add(new DataColumn("value", typeof(decimal)));

			this.Data = dataTable;
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Timetable; }
		}
		
		public DataTable Data 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Liefert den kleinsten Wert in der timestamp Spalte zurück
		/// </summary>
		/// <returns></returns>
		/// <exception cref="DataException"></exception>
		public DateTime GetMinDate()
		{
			if (Data.Rows.Count == 0)
			{
				throw new DataException("Der Fahrplan enthält keine Datensätze");
			}

			// Sorting DefaultView changes the view that other users of Data see; the rows
			// themselves are not reordered.
			DataView dataView = Data.DefaultView;
			dataView.Sort = "timestamp asc";

			return (DateTime)dataView[0]["timestamp"];
		}

		/// <summary>
		/// Liefert den größten Wert in der timestamp Spalte zurück
		/// </summary>
		/// <returns></returns>
		/// <exception cref="DataException"></exception>
		public DateTime GetMaxDate()
		{
			if (Data.Rows.Count == 0)
			{
				throw new DataException("Der Fahrplan enthält keine Datensätze");
			}

			// Ascending sort, so the last row of the view holds the largest timestamp.
			DataView dataView = Data.DefaultView;
			dataView.Sort = "timestamp asc";

			return (DateTime)dataView[dataView.Count - 1]["timestamp"];
		}
	}

	/// <summary>
	/// Auflistung von Tabellen (Fahrpläne)
	/// </summary>
	public class TimetableCollection : List<Timetable>, IObject
    {
        private Guid guid = Guid.NewGuid();

		public TimetableCollection()
		{
		}

		public ObjectType ObjectType
		{
			get { return ObjectType.Timetables; }
		}

		public Guid Guid 
		{ 
			get { return guid; }
			set { guid = value; }
		}
	}
}
