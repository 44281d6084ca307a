/*
 * Models a drawing symbol as layers of SVG elements plus switches, groupings, an OBIS group,
 * validity flags and an optional PNG image. Persistence and copying both run through
 * XmlSerializer: Serialize writes the public serializable members, and Deserialize patches
 * font-style text and reads it back. Clone round-trips through the two, and Copy clones and then
 * assigns a new Guid. Members marked XmlIgnore (Selected, SymbolLibGroup, X, Y) are not written,
 * so they return at their defaults after any round trip. ArrowLeft and ArrowRight build ready-made
 * link symbols sized from SvgManager's symbol width and height.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.Utility.Obis;
using System.Drawing;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Name and Guid handling come from NamedObjectBase; every constructor passes both to the base.
    /// </summary>
    public class Symbol : NamedObjectBase
    {
        /// <summary>
        /// Backing field for SymbolLibGroup; it starts as Unseparable, the enum's zero value.
        /// </summary>
        SymbolLibGroup symbolLibGroup;

        /// <summary>
        /// Adds no layer, unlike the three-argument constructor. XmlSerializer builds instances
        /// through this constructor, so a deserialized symbol holds only the layers in the XML.
        /// ArrowLeft and ArrowRight likewise end up with exactly the one layer they add.
        /// </summary>
        public Symbol()
            : base(string.Empty, Guid.NewGuid())
        {
            Selected = false;
            ImageData = null;
            HasMaintenance = false;
            HasBmk = false;
            _symbolLibId = string.Empty;
        }
        /// <summary>
        /// Goes through the three-argument constructor with an empty name and a new Guid, so it
        /// gets the Standard layer.
        /// </summary>
        public Symbol(string symbolLibId)
            : this(string.Empty, Guid.NewGuid(), symbolLibId)
        {
        }
        public Symbol(string name, Guid guid, string symbolLibId)
            : base(name, guid)
        {
            Selected = false;
            ImageData = null;
            HasMaintenance = false;
            HasBmk = false;
            _symbolLibId = symbolLibId;
            // Every symbol made this way starts with one Default layer named Standard before
            // anything else is added.
            SymbolLayers.Add(new SymbolLayer() { Type = SymbolLayerType.Default, Name = "Standard" });

        }

        /// <summary>
        /// Builds a new symbol on every get, each with its own Guid, so two reads never return the
        /// same instance.
        /// </summary>
        public static Symbol ArrowLeft
        {
            get
            {
                Symbol symbol = new Symbol()
                {
                    Name = "Link, links",
                    Guid = Guid.NewGuid(),
                    ObisGroupA = 0,
                    SymbolLibGroup = SymbolLibGroup.Other,
                    SymbolLibId = "1-2-02-001"
                };

                SymbolLayer layer1 = new SymbolLayer(SymbolLayerType.Default);
                symbol.SymbolLayers.Add(layer1);

                // Filled triangle with its tip at x = 10 on the vertical centre and its base at x
                // = 20, spanning five units above and below. The numbers are formatted with the
                // current culture, since no format provider is passed.
                SvgPolygon polygon = new SvgPolygon(
                    string.Format("M 10.0,{0} " +
                                  "l 10.0,-5.0 " +
                                  "l 0.0,10.0 " +
                                  "z", SymbolHeight / 2));

                polygon.FillStyle = SvgFillStyles.Color;
                polygon.FillColor = Color.Blue;
                polygon.StrokeColor = Color.Blue;
                polygon.LineCap = SvgLineCaps.Square;
                polygon.LineJoin = SvgLineJoins.Miter;
                polygon.MiterLimit = 4.0;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                // Line from x = 20 to 30, then a five-unit gap, then a line of length SymbolWidth
                // - 35. It therefore ends at x = 35 + (SymbolWidth - 35) = SymbolWidth, the right
                // edge.
                polygon = new SvgPolygon(
                                string.Format("M 20.0,{0} " +
                                              "l 10.0,0.0 " +
                                              "m 5.0,0 " +
                                              "l {1},0",
                                              SymbolHeight / 2,
                                              SymbolWidth - 35));
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                // This path and the next are two parallel strokes at fixed coordinates, from (25,
                // 35) to (35, 25) and from (30, 35) to (40, 25).
                polygon = new SvgPolygon(
                                "M 25.0,35.0 " +
                                "l 10.0,-10.0");
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                polygon = new SvgPolygon(
                                "M 30.0,35.0 " +
                                "l 10.0,-10.0");
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                return symbol;
            }
        }

        /// <summary>
        /// Mirror of ArrowLeft: a new symbol on every get, with the arrowhead at the right edge
        /// instead of the left.
        /// </summary>
        public static Symbol ArrowRight
        {
            get
            {
                Symbol symbol = new Symbol()
                {
                    Name = "Link, rechts",
                    Guid = Guid.NewGuid(),
                    ObisGroupA = 0,
                    SymbolLibGroup = SymbolLibGroup.Other,
                    SymbolLibId = "1-2-02-002"
                };

                SymbolLayer layer1 = new SymbolLayer(SymbolLayerType.Default);
                symbol.SymbolLayers.Add(layer1);

                // Triangle tip at x = SymbolWidth - 10 on the vertical centre, with its base at
                // SymbolWidth - 20.
                SvgPolygon polygon = new SvgPolygon(
                    string.Format("M {0},{1} " +
                                  "l -10.0,-5.0 " +
                                  "l 0.0,10.0 " +
                                  "z",
                                  SymbolWidth - 10, SymbolHeight / 2));
                polygon.FillStyle = SvgFillStyles.Color;
                polygon.FillColor = Color.Blue;
                polygon.LineCap = SvgLineCaps.Square;
                polygon.LineJoin = SvgLineJoins.Miter;
                polygon.MiterLimit = 4.0;
                polygon.StrokeColor = Color.Blue;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                // Runs left from SymbolWidth - 20 by 10, skips 5 to SymbolWidth - 35, then draws
                // SymbolWidth - 35 further left, ending at x = 0.
                polygon = new SvgPolygon(
                                string.Format("M {0},{1} " +
                                              "l -10.0,0.0 " +
                                              "m -5.0,0 " +
                                              "l -{2},0",
                                              SymbolWidth - 20,
                                              SymbolHeight / 2,
                                              SymbolWidth - 35));
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                // The two strokes start at SymbolWidth - 35 and SymbolWidth - 40 but keep the same
                // up-right slant as in ArrowLeft.
                polygon = new SvgPolygon(
                                string.Format("M {0},35.0 " +
                                              "l 10.0,-10.0", SymbolWidth - 35));
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                polygon = new SvgPolygon(
                                string.Format("M {0},35.0 " +
                                              "l 10.0,-10.0", SymbolWidth - 40));
                polygon.FillStyle = SvgFillStyles.None;
                polygon.StrokeColor = Color.Black;
                polygon.StrokeWidth = 1.8;

                layer1.SvgElements.Add(polygon);

                return symbol;
            }
        }

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Symbol;
            }
        }

        /// <summary>
        /// Joins id and name; for ArrowLeft this gives "1-2-02-001 - Link, links".
        /// </summary>
        public string SymbolIndicator
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "{0} - {1}", SymbolLibId, Name);
            }
        }
        List<Guid> dataTypeGuids = new List<Guid>();
        public List<Guid> DataTypeGuids
        {
            get
            {
                return dataTypeGuids;
            }
            set
            {
                dataTypeGuids = value;
            }
        }
        bool fieldBIsValid = true;
        public bool FieldBIsValid
        {
            get
            {
                return fieldBIsValid;
            }
            set
            {
                fieldBIsValid = value;
            }
        }
        bool fieldCIsValid = true;
        public bool FieldCIsValid
        {
            get
            {
                return fieldCIsValid;
            }
            set
            {
                fieldCIsValid = value;
            }
        }
        bool fieldDIsValid = true;
        public bool FieldDIsValid
        {
            get
            {
                return fieldDIsValid;
            }
            set
            {
                fieldDIsValid = value;
            }
        }
        bool fieldEIsValid = true;
        public bool FieldEIsValid
        {
            get
            {
                return fieldEIsValid;
            }
            set
            {
                fieldEIsValid = value;
            }
        }
        bool fieldFIsValid = true;
        public bool FieldFIsValid
        {
            get
            {
                return fieldFIsValid;
            }
            set
            {
                fieldFIsValid = value;
            }
        }
        bool fieldGIsValid = true;
        public bool FieldGIsValid
        {
            get
            {
                return fieldGIsValid;
            }
            set
            {
                fieldGIsValid = value;
            }
        }
        bool fieldIIsValid = true;
        public bool FieldIIsValid
        {
            get
            {
                return fieldIIsValid;
            }
            set
            {
                fieldIIsValid = value;
            }
        }
        /// <summary>
        /// Each symbol starts with its own empty collections for groupings, switches and layers.
        /// The setters replace the instance without copying it.
        /// </summary>
        SvgGroupings groupings = new SvgGroupings();
        /// <summary>
        /// SVG Symbol id der Gruppierungen.
        /// </summary>
        /// <remarks>
        /// Beispiel: #Group1
        /// </remarks>
        public SvgGroupings Groupings
        {
            get
            {
                return groupings;
            }
            set
            {
                groupings = value;
            }
        }
        public bool HasBmk { get; set; }
        public bool HasMaintenance { get; set; }
        /// <summary>
        /// Raw image bytes: GetImage decodes them and SetImage fills them with PNG data.
        /// XmlSerializer writes a byte array as base64, so the image survives Clone.
        /// </summary>
        public byte[] ImageData { get; set; }
        /// <summary>
        /// Die OBIS-A Gruppe.
        /// </summary>
        ObisGroupA obisGroupA = ObisGroupA.Electricity;
        /// <summary>
        /// Defaults to Electricity through its backing field; ArrowLeft and ArrowRight set the
        /// enum's zero value instead.
        /// </summary>
        public ObisGroupA ObisGroupA
        {
            get
            {
                return obisGroupA;
            }
            set
            {
                obisGroupA = value;
            }
        }
        /// <summary>
        /// Starts at Guid.Empty until a caller sets it.
        /// </summary>
        Guid parent = Guid.Empty;
        public Guid Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        /// <summary>
        /// Not serialized: the constructors set it to false, and any clone or deserialized symbol
        /// comes back false.
        /// </summary>
        [XmlIgnore]
        public bool Selected { get; set; }
        SwitchCollection switches = new SwitchCollection();
        public SwitchCollection Switches
        {
            get
            {
                return switches;
            }
            set
            {
                switches = value;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// three-argument constructor adds its Standard layer.
        /// </summary>
        SymbolLayerCollection symbolLayers = new SymbolLayerCollection();
        /// <summary>
        /// Ebenen des Schaltsymbols
        /// </summary>
        public SymbolLayerCollection SymbolLayers
        {
            get
            {
                return symbolLayers;
            }
            set
            {
                symbolLayers = value;
            }
        }
        /// <summary>
        /// Not serialized, so Clone, Copy and Deserialize return Unseparable whatever was set here.
        /// </summary>
        [XmlIgnore]
        public SymbolLibGroup SymbolLibGroup
        {
            get
            {
                return symbolLibGroup;
            }
            set
            {
                symbolLibGroup = value;
            }
        }
        /// <summary>
        /// Written and read under the element name SymbolLibID rather than the property name;
        /// changing the attribute stops existing XML from mapping to this property.
        /// </summary>
        string _symbolLibId;
        /// <summary>
        /// Schaltsymbol Id des Schaltsymbols.
        /// </summary>
        /// <remarks>
        /// D. h. FNNL2003002.
        /// </remarks>
        [XmlElement("SymbolLibID")]
        public string SymbolLibId
        {
            get
            {
                return _symbolLibId;
            }
            set
            {
                _symbolLibId = value;
            }
        }
        /// <summary>
        /// Position is kept only in memory and resets to 0 after a round trip through XML.
        /// </summary>
        [XmlIgnore]
        public double X { get; set; }
        [XmlIgnore]
        public double Y { get; set; }

        /// <summary>
        /// Both sizes are read from SvgManager on every access, and the arrow symbols take their
        /// geometry from them.
        /// </summary>
        internal static double SymbolHeight
        {
            get
            {
                return Obveza.VisualEnergy4.Definitions.Svg.SvgManager.SymbolHeight;
            }
        }

        internal static double SymbolWidth
        {
            get
            {
                return Obveza.VisualEnergy4.Definitions.Svg.SvgManager.SymbolWidth;
            }
        }

        /// <summary>
        /// Before deserializing, rewrites the exact text Standard to Normal inside the
        /// ValueLabelFontStyle, ScaleLabelFontStyle and FontStyle elements. Only elements written
        /// exactly this way, with no attributes or spaces, are changed. A null string throws on the
        /// first Replace, and XML the serializer cannot read raises its exception to the caller.
        /// </summary>
        public static Symbol Deserialize(string xml)
        {
            xml = xml.Replace("<ValueLabelFontStyle>Standard</ValueLabelFontStyle>", 
                "<ValueLabelFontStyle>Normal</ValueLabelFontStyle>");
            xml = xml.Replace("<ScaleLabelFontStyle>Standard</ScaleLabelFontStyle>", 
                "<ScaleLabelFontStyle>Normal</ScaleLabelFontStyle>");
            xml = xml.Replace("<FontStyle>Standard</FontStyle>", 
                "<FontStyle>Normal</FontStyle>");
            
            Symbol symbol;
            
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Symbol));

            using (System.IO.StringReader stringReader = new System.IO.StringReader(xml))
            {
                symbol = serializer.Deserialize(stringReader) as Symbol;
            }

            return symbol;
        }

        /// <summary>
        /// Writes through a StringWriter using the invariant culture. Because the writer is
        /// string-based, the XML declaration names UTF-16 as the encoding.
        /// </summary>
        public static string Serialize(Symbol symbol)
        {
            StringBuilder stringBuilder = new StringBuilder();

            using (var stringWriter = new StringWriter(stringBuilder, System.Globalization.CultureInfo.InvariantCulture))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Symbol));
                serializer.Serialize(stringWriter, symbol);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Deep copy by XML round trip. The Guid and all serialized members are kept, while
        /// Selected, SymbolLibGroup, X and Y fall back to their defaults.
        /// </summary>
        public Symbol Clone()
        {
            return Symbol.Deserialize(Symbol.Serialize(this) );
        }

        public Symbol Copy()
        {
            Symbol symbol = Clone();
            // Only the symbol's own Guid is replaced here; nested objects keep whatever
            // identifiers the round trip gave them.
            symbol.Guid = Guid.NewGuid();

            return symbol;
        }

        public SymbolReference CreateReference()
        {
            return new SymbolReference(this);
        }

        /// <summary>
        /// Scans the layers in order and returns the first element whose Guid matches, or null when
        /// no layer holds one.
        /// </summary>
        public SvgElement FindSvgElement(System.Guid guid)
        {
            foreach (SymbolLayer layer in SymbolLayers)
            {
                SvgElement svgElement = layer.SvgElements.FirstOrDefault(
                    item =>
                    {
                        return item.Guid.Equals(guid);
                    });

                if (svgElement != null)
                {
                    return svgElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first switch with that Guid, or null.
        /// </summary>
        public Switch FindSwitch(System.Guid guid)
        {
            Switch switchItem = Switches.FirstOrDefault(
                item =>
                {
                    return item.Guid.Equals(guid);
                });

            return switchItem;
        }

        /// <summary>
        /// Returns null for missing or empty data, and also when decoding fails, since every
        /// exception is caught.
        /// </summary>
        public Image GetImage()
        {
            try
            {
                if (ImageData == null)
                {
                    return null;
                }

                if (ImageData.Length == 0)
                {
                    return null;
                }

                // The bitmap is decoded while the stream is open and copied, so the returned image
                // does not depend on the stream.
                using (MemoryStream stream = new MemoryStream(ImageData))
                using (Bitmap loaded = new Bitmap(stream))
                {
                    return new Bitmap(loaded);
                }

            }
            catch (Exception )
            {
            }

            return null;
        }

        /// <summary>
        /// A null image clears ImageData. Any other image is stored as PNG whatever its source
        /// format. If saving throws, the exception is swallowed and ImageData keeps its previous
        /// value.
        /// </summary>
        public void SetImage(System.Drawing.Image image)
        {
            try
            {
                if (image == null)
                {
                    ImageData = null;
                    return;
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    ImageData = stream.ToArray();
                }

            }
            catch (Exception )
            {
            }
        }
    }
}
