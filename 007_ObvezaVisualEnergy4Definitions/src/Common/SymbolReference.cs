/*
 * Places a library symbol on a distribution plan as a SymbolReference: a copy of the symbol's data
 * under a new Guid, with the source symbol's Guid kept in SymbolGuid, plus per-placement data such
 * as Bmk, Maintenance, default references and online data sources. The copying constructor creates
 * one empty EbusMasterOnlineDataSource per dynamic SVG element and per switch, each pointing back
 * at this reference's Guid, and the Guid setter keeps those back-pointers in step whenever the
 * Guid changes. Clone works by an XML round trip, ChangeAllGuids renews identities, and Validate
 * checks that the required per-placement data is present. SymbolReferenceCollection adds lookup by
 * Guid, deep cloning and bulk Guid renewal.
 */
#nullable enable

using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Web;

using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions.OnlineData;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Validation;

namespace Obveza.VisualEnergy4.Definitions.Common
{
	/// <summary>
	/// Symbolreferenz für die Auflistung DistributionPlan.SymbolReferences
	/// </summary>
	public sealed class SymbolReference : Symbol
	{
        /// <summary>
        /// Guid of the library symbol this reference was made from; Guid.Empty for an instance
        /// built by the parameterless constructor until it is set.
        /// </summary>
        private Guid symbolGuid = Guid.Empty;

        /// <summary>
        /// Leaves all four per-placement members null, which is why the Guid setter and
        /// ChangeAllGuids check OnlineDataSources for null.
        /// </summary>
        internal SymbolReference()
        {
            this.OnlineDataSources = null;

            this.DefaultReferences = null;

            this.Bmk = null;
            this.Maintenance = null;
        }

        /// <summary>
        /// Gives the reference a new Guid of its own while copying the symbol's name and library
        /// id, and keeps the source symbol's Guid in symbolGuid.
        /// </summary>
        internal SymbolReference(Symbol symbol) : base(symbol.Name, Guid.NewGuid(), symbol.SymbolLibId)
        {
            this.Bmk = null;
            this.Maintenance = null;

            this.symbolGuid = symbol.Guid;

            this.FieldBIsValid = symbol.FieldBIsValid;
            this.FieldCIsValid = symbol.FieldCIsValid;
            this.FieldDIsValid = symbol.FieldDIsValid;
            this.FieldEIsValid = symbol.FieldEIsValid;
            this.FieldFIsValid = symbol.FieldFIsValid;
            this.FieldGIsValid = symbol.FieldGIsValid;
            this.FieldIIsValid = symbol.FieldIIsValid;

            this.Groupings = symbol.Groupings;

            this.HasBmk = symbol.HasBmk;
            this.HasMaintenance = symbol.HasMaintenance;

            this.ObisGroupA = symbol.ObisGroupA;

            this.Switches = symbol.Switches;
            this.SymbolLayers = symbol.SymbolLayers; 

            this.SymbolLibGroup = symbol.SymbolLibGroup;

            this.X = symbol.X;
            this.Y = symbol.Y;

            // Default references start empty; the data type Guids are appended one by one as new
            // Guid values parsed from their string form.
            this.DefaultReferences = new DefaultReferenceCollection();
            foreach (Guid guid in symbol.DataTypeGuids)
            {
                base.DataTypeGuids.Add(new Guid(guid.ToString()));
            }

            // The sources are made after the base constructor has set the new Guid, so
            // SymbolReferenceID gets this reference's Guid, not the symbol's; ItemID stays empty
            // and RegisteredServerGuid stays Guid.Empty. A symbol with two layers holding one and
            // two dynamic elements, plus three switches, yields six sources, element ones first.
            this.OnlineDataSources = new OnlineDataSourceCollection();
            foreach (SymbolLayer symbolLayer in symbol.SymbolLayers)
            {
                foreach (SvgElement svgElement in symbolLayer.SvgElements)
                {
                    if (svgElement.IsDynamic)
                    {
                        EbusMasterOnlineDataSource onlineDataSource = new EbusMasterOnlineDataSource();
                        onlineDataSource.TargetType = ObjectType.SvgElement;
                        onlineDataSource.SymbolReferenceID = this.Guid;
                        onlineDataSource.TargetID = svgElement.Guid;
                        onlineDataSource.ItemID = "";
                        onlineDataSource.RegisteredServerGuid = Guid.Empty;

                        OnlineDataSources.Add(onlineDataSource);
                    }
                }
            }
            foreach (Switch switchItem in symbol.Switches)
            {
                EbusMasterOnlineDataSource onlineDataSource = new EbusMasterOnlineDataSource();
                onlineDataSource.TargetType = ObjectType.Switch;
                onlineDataSource.SymbolReferenceID = this.Guid;
                onlineDataSource.TargetID = switchItem.Guid;
                onlineDataSource.ItemID = "";
                onlineDataSource.RegisteredServerGuid = Guid.Empty;

                OnlineDataSources.Add(onlineDataSource);
            }
        }

        /// <summary>
        /// Setting the Guid rewrites SymbolReferenceID on every online data source so they keep
        /// pointing at this reference; while OnlineDataSources is still null, only the base Guid
        /// changes.
        /// </summary>
        public override Guid Guid 
        {
            get { return base.Guid; }
            set
            {
                base.Guid = value;
                if (this.OnlineDataSources == null)
                {
                    return;
                }
                foreach (OnlineDataSource onlineDataSource in this.OnlineDataSources)
                {
                    onlineDataSource.SymbolReferenceID = base.Guid;
                }
            }

        }
        public override ObjectType ObjectType
		{
			get { return ObjectType.SymbolReference; }
		}

        public Guid SymbolGuid
        {
			get { return symbolGuid; }
			set { symbolGuid = value; }
		}

		public Maintenance? Maintenance
		{ get; set; }

		public string? Bmk
		{ get; set; }

		public DefaultReferenceCollection? DefaultReferences
		{ get; set; }

		public OnlineDataSourceCollection? OnlineDataSources
		{ get; set; }

		/// <summary>
		/// Deep copies by serializing to an XML string and reading it back, so the copy holds only
		/// what XmlSerializer writes and reads for this type.
		/// </summary>
		public SymbolReference Clone()
		{
			return SymbolReference.Deserialize(SymbolReference.Serialize(this));
		}

		private static string Serialize(
			SymbolReference item)
		{
			StringBuilder sb = new StringBuilder();
			using (StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SymbolReference));
				serializer.Serialize(sw, item);
			}

			return sb.ToString();
		}
		private static SymbolReference Deserialize(
			string xml)
		{
			// The instance made here is replaced by the one the serializer returns.
			SymbolReference merged = new SymbolReference();

			XmlSerializer serializer = new XmlSerializer(typeof(SymbolReference));
			using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
			{
				merged = (SymbolReference)serializer.Deserialize(stringReader);
			}
			return merged;
		}

		/// <summary>
		/// Renews the reference's own Guid, each symbol layer's Guid and each online data source's
		/// Guid; SymbolGuid, the default references and Maintenance keep theirs.
		/// </summary>
		internal void ChangeAllGuids()
		{
			// Going through the Guid property also updates SymbolReferenceID on every online data
			// source before those sources get new Guids of their own below.
			this.Guid = Guid.NewGuid();

			foreach (SymbolLayer layer in SymbolLayers)
			{
				layer.Guid = Guid.NewGuid();
			}

			// A reference without online data sources stops after the layers.
			if(this.OnlineDataSources == null)
			{
				return;
			}
			foreach (OnlineDataSource onlineDataSource in this.OnlineDataSources)
			{
				onlineDataSource.Guid = Guid.NewGuid();
			}
		}

		/// <summary>
		/// Builds one ValidationTask per check in a fixed order: the Bmk check if HasBmk, the
		/// maintenance check if HasMaintenance, then one per data type Guid, each marked Error or
		/// Success, and wraps them in a ValidationSummary. HasBmk true with an empty Bmk,
		/// HasMaintenance false, and two data type Guids of which only one has a default reference
		/// gives three tasks: Error, Error, Success.
		/// </summary>
		public Definitions.Validation.ValidationSummary Validate(Definitions.ObjectData.DataTypeCollection symbolLibDataTypes)
		{
			List<ValidationTask> validationTasks = new List<ValidationTask>();

			if (this.HasBmk == true)
			{
				// An empty string counts as unset just like null.
				if(String.IsNullOrEmpty(this.Bmk))
                {
					ValidationTask task = new ValidationTask("Betriebsmittelkennzeichen", ValidationResults.Error, "Das Betriebsmittelkennzeichen muss festgelegt werden", this.Name);
					validationTasks.Add(task);
				}
                else
                {
					ValidationTask task = new ValidationTask("Betriebsmittelkennzeichen", ValidationResults.Success, "Das Betriebsmittelkennzeichen ist definiert", this.Name);
					validationTasks.Add(task);
				}
			}

			if (this.HasMaintenance == true)
			{
				if(this.Maintenance == null )
                {
					ValidationTask task = new ValidationTask("Instandhaltung", ValidationResults.Error, "Die Instandhaltung muss festgelegt werden", this.Name);
					validationTasks.Add(task);
				}
                else
                {
					ValidationTask task = new ValidationTask("Instandhaltung", ValidationResults.Success, "Die Instandhaltung ist definiert", this.Name);
					validationTasks.Add(task);
				}
			}

			foreach(Guid dataTypeGuid in this.DataTypeGuids)
            {
				// The library data type only supplies the name in the message; when the lookup
				// yields null, the Guid is still checked and the message simply omits the name.
				var dataType = symbolLibDataTypes.Find(dataTypeGuid);

				DefaultReference? defaultReference = null;
				// Takes the first default reference whose DataTypeGuid matches; later matches are
				// ignored.
				foreach(DefaultReference dRef in this.DefaultReferences)
                {
					if(dRef.DataTypeGuid.Equals(dataTypeGuid) == true)
                    { 
                    defaultReference = dRef;
						break;
					}
				}

				if (defaultReference == null)
				{
                    string message = "";
                    if (dataType != null)
                    {
                        message = $"Datenvorgabe ({dataType.Name}) muss festgelegt werden";
                    }
                    else
                    {
                        message = "Datenvorgabe muss festgelegt werden";
					}

					ValidationTask task = new ValidationTask("Datenvorgabe", ValidationResults.Error, message, this.Name);
					validationTasks.Add(task);
				}
                else
                {
                    string message = "";
                    if (dataType != null)
                    {
                        message = $"Datenvorgabe ({dataType.Name}) ist festgelegt";
                    }
                    else
                    {
                        message = "Datenvorgabe ist festgelegt";
                    }
                    ValidationTask task = new ValidationTask("Datenvorgabe", ValidationResults.Success, message, this.Name);
					validationTasks.Add(task);
				}
			}
			return new ValidationSummary(validationTasks);
		}
	}

	/// <summary>
	/// Auflistung von SymbolReferenzen für die Auflistung DistributionPlan.SymbolReferences
	/// </summary>
	public class SymbolReferenceCollection : List<SymbolReference>, IObject
	{
        /// <summary>
        /// Each collection starts with a fresh Guid, which Clone copies to the clone.
        /// </summary>
        private Guid guid = Guid.NewGuid();

		public Guid Guid 
		{
			get { return guid; }
			set { guid = value; }
		}

        public ObjectType ObjectType
		{
			get { return ObjectType.SymbolReferenceCollection; }
		}


        /// <summary>
        /// The search Guid is kept in a per-thread static field because ObjectHasGuid is a static
        /// predicate. It is shared by every collection instance on one thread.
        /// </summary>
        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;
		/// <summary>
		/// Null entries never match, so the search passes over them.
		/// </summary>
		private static bool ObjectHasGuid(SymbolReference match) 
		{
			if (match == null)
			{
				return false;
			}

			return match.Guid.Equals(guidToFind);
		}

		/// <summary>
		/// Returns the first reference whose own Guid equals the argument, or null; the library
		/// symbol's Guid in SymbolGuid is not compared.
		/// </summary>
		public SymbolReference? Find(Guid guid)
		{
			guidToFind = guid;
			return base.Find(ObjectHasGuid);
		}

		public bool Exists(Guid guid)
		{
			guidToFind = guid;
			return base.Exists(ObjectHasGuid);
		}

		/// <summary>
		/// The clone carries the same collection Guid and, in the same order, a copy of each
		/// reference made by SymbolReference.Clone; ChangeAllGuids renews the elements' Guids but
		/// never the collection's.
		/// </summary>
		public SymbolReferenceCollection Clone()
		{
			SymbolReferenceCollection clone = new SymbolReferenceCollection();
			clone.Guid = this.Guid;

			foreach(SymbolReference symbolRef in this)
			{
				clone.Add(symbolRef.Clone());
			}
			return clone;
		}
		internal void ChangeAllGuids()
		{
			foreach (SymbolReference symbolReference in this)
			{
				symbolReference.ChangeAllGuids();
			}
		}
	}
}
