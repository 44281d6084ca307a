/*
 * Describes a maintenance entry by its kind, a trigger period and a state data point, the last two
 * kept as free strings, and groups entries in a list that carries its own Guid and ObjectType.
 */
#nullable enable

using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common {
	/// <summary>
	/// Definition einer Instandhaltung
	/// </summary>
	[Serializable()]
	public class Maintenance : NamedObjectBase
	{
		public override ObjectType ObjectType
		{
			get { return ObjectType.Maintenance; }
		}

		/// <summary>
		/// New entries start as periodic with an empty trigger period and state data point, so
		/// neither string is null unless a caller assigns null.
		/// </summary>
		private MaintenanceType maintenanceType = MaintenanceType.Periodically;
		private string triggerPeriod = "";
		private string stateDataPoint = "";

		/// <summary>
		/// Typ der Instandhaltung
		/// </summary>
		public MaintenanceType MaintenanceType
		{
			get { return maintenanceType; }
			set { maintenanceType = value; }
		}
		/// <summary>
		/// Triggerzeiten
		/// </summary>
		public string TriggerPeriod
		{
			get { return triggerPeriod; }
			set { triggerPeriod = value; }
		}
		/// <summary>
		/// Status Datenpunkt
		/// </summary>
		public string StateDataPoint
		{
			get { return stateDataPoint; }
			set { stateDataPoint = value; }
		}
	}

	/// <summary>
	/// Auflistung
	/// </summary>
	public class MaintenanceCollection : List<Maintenance>, IObject
	{
		public MaintenanceCollection() : base()
		{
		}

		public ObjectType ObjectType
		{
			get { return ObjectType.Maintenances; }
		}

		/// <summary>
		/// Each collection gets a fresh Guid when created.
		/// </summary>
		private Guid guid = Guid.NewGuid();
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}
	}
}
