namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.Properties;
    using Obveza.VisualEnergy4.Definitions.Svg;

    /// <summary>
    /// Paintobject ist das Objekt mit allen für die Darstellung der Verteilung erforderlichen Informationen.
    /// </summary>
    [Serializable]
    public class PaintObject : NamedObjectBase
    {
        private const double DefaultRemarkFontSize = 10.0;

        private const double DefaultFieldNumberFontSize = 10.0;

        private SymbolReference symbolB;

        private SymbolReference symbolC;

        private SymbolReference symbolD;

        private SymbolReference symbolE;

        private SymbolReference symbolF;

        private SymbolReference symbolG;

        private PotentialAssociation potentialAssociation;

        private Obveza.Utility.Obis.ObisGroupA obisGroupA;

        private PaintObjectType type;

        private Guid parent = Guid.Empty;

        public PaintObject()
        {
            // A new object has no image.
            this.ImageData = null;

            // Field-number text sits one symbol height down; the remark text sits seven symbol
            // heights plus 15 down, below the symbol rows.
            this.SvgTextB = new SvgText(DefaultFieldNumberFontSize, PaintObject.SymbolHeight, "", DefaultRemarkFontSize);
            this.SvgTextI = new SvgText(DefaultRemarkFontSize, PaintObject.SymbolHeight * 7 + 15.0, "", DefaultRemarkFontSize);
        }

        /// <summary>
        /// Breite eines Symbols
        /// </summary>
        internal static Double SymbolWidth
        {
            get
            {
                return SvgManager.SymbolWidth;
            }
        }

        /// <summary>
        /// Höhe eines Symbols
        /// </summary>
        internal static Double SymbolHeight
        {
            get
            {
                return SvgManager.SymbolHeight;
            }
        }

        /// <summary>
        /// Legt den Objekttyp fest.
        /// </summary>
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.PaintObject;
            }
        }

        /// <summary>
        /// Gets or sets the field number of the paint object.
        /// </summary>
        public String FieldNumber
        {
            get
            {
                return this.SvgTextB.Text;
            }
            set
            {
                this.SvgTextB.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the remark of the paint object.
        /// </summary>
        public String Remark
        {
            get
            {
                return this.SvgTextI.Text;
            }
            set
            {
                this.SvgTextI.Text = value;
            }
        }

        /// <summary>
        /// Legt die ObisGruppeA des Paintobjekts fest.
        /// </summary>
        [Browsable(false)]
        public Obveza.Utility.Obis.ObisGroupA ObisGroupA
        {
            get { return this.obisGroupA; }
            set { this.obisGroupA = value; }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        /// Symbol B oberst Zeile
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolB
        {
            get { return this.symbolB; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolB = value;
            }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        /// Symbol C zweite Zeile von oben
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolC
        {
            get { return this.symbolC; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolC = value;
            }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        /// Symbol D dritte Zeile von oben
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolD
        {
            get { return this.symbolD; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolD = value;
            }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        ///  Symbol E vierte Zeile von oben
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolE
        {
            get { return this.symbolE; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolE = value;
            }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        /// Symbol F fünfte Zeile von oben
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolF
        {
            get { return this.symbolF; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolF = value;
            }
        }

        /// <summary>
        /// Ein Paintobject kann maximal 6-Symbole enthalten.
        /// Symbol B für Zeichen "Feldnummer" und Symbol I für Zeichen "Bemerkung" wird implizit definiert.
        /// Symbol G sechste Zeile von oben
        /// Symbol I untersten Zeile
        /// </summary>
        [Browsable(false)]
        public SymbolReference SymbolG
        {
            get { return this.symbolG; }
            set
            {
                if (value != null)
                {
                    if (value.ObisGroupA != this.obisGroupA &&
                        value.ObisGroupA != Obveza.Utility.Obis.ObisGroupA.AbstractObject)
                    {
                        throw new ArgumentException(String.Format(Resources.InvalidObisId_Pattern, this.Name, this.Guid, value.Name, value.Guid), "value");
                    }
                }
                this.symbolG = value;
            }
        }

        /// <summary>
        /// Legt die Potentialzuweisung des Paintobjekts fest.
        /// </summary>
        [Description("Hinweis für Darstellung in der Verteilung")]
        [Category("Verhalten")]
        public PotentialAssociation PotentialAssociation
        {
            get { return this.potentialAssociation; }
            set { this.potentialAssociation = value; }
        }

        [Browsable(false)]
        public SvgText SvgTextB { get; set; }

        [Browsable(false)]
        public SvgText SvgTextI { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Guid Parent
        {
            get { return this.parent; }

            set { this.parent = value; }
        }

        public PaintObjectType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// PNG bytes written by SetImage; null or empty means no image.
        /// </summary>
        public Byte[] ImageData { get; set; }

        public Boolean HasMeteringPoint { get; set; }

        /// <summary>
        /// Gibt die SymbolReferenzen zurück.
        /// </summary>
        /// <returns></returns>
        public SymbolReferenceCollection GetSymbolReferences()
        {
            var result = new SymbolReferenceCollection();
            if (this.SymbolB != null)
            {
                result.Add(this.SymbolB);
            }
            if (this.SymbolC != null)
            {
                result.Add(this.SymbolC);
            }
            if (this.SymbolD != null)
            {
                result.Add(this.SymbolD);
            }
            if (this.SymbolE != null)
            {
                result.Add(this.SymbolE);
            }
            if (this.SymbolF != null)
            {
                result.Add(this.SymbolF);
            }
            if (this.SymbolG != null)
            {
                result.Add(this.SymbolG);
            }
            return result;
        }

        /// <summary>
        /// Deep copy via an XML round trip that keeps the Guid and runs the symbol setters again,
        /// so the OBIS check runs again during deserialisation. Symbol Guids are also kept.
        /// </summary>
        public new PaintObject Clone()
        {
            return Deserialize(Serialize(this));
        }

        /// <summary>
        /// A clone with a new object Guid; symbol Guids are unchanged.
        /// </summary>
        public PaintObject Copy()
        {
            var result = this.Clone();
            result.Guid = Guid.NewGuid();
            return result;
        }

        private static String Serialize(PaintObject item)
        {
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb, CultureInfo.InvariantCulture))
            {
                var xs = new XmlSerializer(typeof(PaintObject));
                xs.Serialize(writer, item);
            }

            return sb.ToString();
        }

        private static PaintObject Deserialize(String xml)
        {
            var tc = new PaintObject();
            var xs = new XmlSerializer(typeof(PaintObject));
            using (var reader = new StringReader(xml))
            {
                tc = (PaintObject)xs.Deserialize(reader);
            }

            return tc;
        }

        public PaintObjectReference CreateReference()
        {
            return new PaintObjectReference(this);
        }

        /// <summary>
        /// Returns null for missing, empty or undecodable data. The Bitmap is decoded while the
        /// stream is open and copied, so the returned image does not depend on the stream.
        /// </summary>
        public Image GetImage()
        {
            try
            {
                if (this.ImageData == null)
                {
                    return null;
                }
                if (this.ImageData.Length == 0)
                {
                    return null;
                }

                using (var ms = new MemoryStream(this.ImageData))
                {
                    using (var loaded = new Bitmap(ms))
                    {
                        return new Bitmap(loaded);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Null clears the image. Any save failure is swallowed and leaves ImageData as it was.
        /// </summary>
        public void SetImage(Image image)
        {
            try
            {
                if (image == null)
                {
                    this.ImageData = null;
                    return;
                }
                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    this.ImageData = stream.ToArray();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
