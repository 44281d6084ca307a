/*
 * Defines a drawable potential with a decimal value and stroke and fill styling, a list of
 * distribution plans that can renew the Guids of the plans it holds, and a paint sheet with a
 * type, scale factor and background color. Each type reports a fixed ObjectType so callers can
 * tell them apart through the shared base types.
 */
#nullable enable

using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Common
{
	public class Potential : Definitions.Base.NamedObjectBase
	{
		/// <summary>
		/// Stroke defaults to opaque black, 1.8 wide; constructors with fewer arguments keep these
		/// defaults, and none of them sets either opacity.
		/// </summary>
		private System.Drawing.Color strokeColor = System.Drawing.Color.Black;
		private double strokeOpacity = 1;
		private double strokeWidth = 1.8;

		private System.Drawing.Color fillColor = System.Drawing.Color.Black;
		private double fillOpacity = 1;

		public Potential()
		{
			PotentialValue = 0.0M;
		}

		public Potential(string name)
		{
			PotentialValue = 0.0M;
			Name = name;
		}
		public Potential(string name, decimal value)
		{
			Name = name;
			PotentialValue = value;
		}
		public Potential(string name, decimal value, System.Drawing.Color strokeColor)
		{
			Name = name;
			PotentialValue = value;
			this.strokeColor = strokeColor;
		}
		public Potential(string name, decimal value, System.Drawing.Color strokeColor, double strokeWidth)
		{
			Name = name;
			PotentialValue = value;
			this.strokeColor = strokeColor;
			this.strokeWidth = strokeWidth;
		}
		public Potential(string name, decimal value, System.Drawing.Color strokeColor, double strokeWidth, System.Drawing.Color fillColor)
		{
			Name = name;
			PotentialValue = value;
			this.strokeColor = strokeColor;
			this.strokeWidth = strokeWidth;
			this.fillColor = fillColor;
		}

		public decimal PotentialValue
		{ get; set; }

		public override Base.ObjectType ObjectType
		{
			get { return Base.ObjectType.Potential; }
		}

		/// <summary>
		/// XmlSerializer skips this Color property; StrokeColorArgb carries it as one ARGB int
		/// instead, and reading sets it back through Color.FromArgb, so only the ARGB value
		/// survives, not a named color.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color StrokeColor
		{
			get { return strokeColor; }
			set { strokeColor = value; }
		}
		[System.Xml.Serialization.XmlElement("StrokeColorArgb")]
		public int StrokeColorArgb
		{
			get { return strokeColor.ToArgb(); }
			set { strokeColor = System.Drawing.Color.FromArgb(value); }
		}
		public double StrokeWidth
		{
			get { return strokeWidth; }
			set { strokeWidth = value; }
		}
		public double StrokeOpacity
		{
			get { return strokeOpacity; }
			set { strokeOpacity = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public System.Drawing.Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}
		/// <summary>
		/// Same ARGB round trip as StrokeColorArgb, applied to the fill color.
		/// </summary>
		[System.Xml.Serialization.XmlElement("FillColorArgb")]
		public int FillColorArgb
		{
			get { return fillColor.ToArgb(); }
			set { fillColor = System.Drawing.Color.FromArgb(value); }
		}
		public double FillOpacity
		{
			get { return fillOpacity; }
			set { fillOpacity = value; }
		}
	}

	/*
	 * Auflistung von Verteilungsplänen
	*/
    public class DistributionPlanCollection : List<DistributionPlan>, Definitions.Base.IObject
    {
        /// <summary>
        /// Each new collection starts with a fresh Guid; ChangeAllGuids renews only the plans
        /// inside, never this one.
        /// </summary>
        private Guid guid = Guid.NewGuid();

		public DistributionPlanCollection()
		{
		}

		public Definitions.Base.ObjectType ObjectType
		{
			get { return Base.ObjectType.DistributionPlans; }
		}

		public Guid Guid 
		{ 
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// Hands the renewal to each plan in list order; an empty collection does nothing.
		/// </summary>
		internal void ChangeAllGuids()
		{
			foreach (DistributionPlan file in this)
			{
				file.ChangeAllGuids();
			}
		}
	}

	/// <summary>
	/// Stellt ein Zeichenblatt dar
	/// </summary>
    public class PaintSheet : Definitions.Base.ObjectBase
    {
		/// <summary>
		/// Starts at the enum value 0.
		/// </summary>
		private PaintSheetType paintSheetType = 0;


        public PaintSheetType PaintSheetType
        {
			get { return paintSheetType; }
			set { paintSheetType = value; }
		}

		public decimal ScaleFactor 
		{
			get { return scaleFactor; }
			set { scaleFactor = value; }
		}

		/// <summary>
		/// A new sheet starts at scale 1.0 with a white background.
		/// </summary>
		private decimal scaleFactor = 1.0M;
		private System.Drawing.Color backColor = System.Drawing.Color.White;

		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public override Base.ObjectType ObjectType
		{
			get { return Base.ObjectType.PaintSheet; }
		}
	}
}
