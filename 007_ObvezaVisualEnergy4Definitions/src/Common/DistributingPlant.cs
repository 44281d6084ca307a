/*
 * Describes one distributing plant inside a distribution plan: its drawing data (paint sheets,
 * paint object references and an optional PNG image), descriptive fields, and six system metering
 * points for its inputs, feedings, outputs, difference and consumptions. Clone makes a deep copy
 * by writing the object to XML with XmlSerializer and reading it back, so only members the
 * serializer writes survive and the Guid is kept. Copy then calls ChangeAllGuids to give the plant
 * and its paint object references new ids. The image is stored as a byte array so it serializes
 * with the rest, and GetImage and SetImage convert between those bytes and a Bitmap.
 * DistributingPlantCollection is the list a DistributionPlan holds, and it carries its own id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using Obveza.Utility.DotNet;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.Definitions.Validation;

using System.Drawing;
using System.Drawing.Imaging;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.Utility.MeteringCode;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class DistributingPlant : NamedObjectBase
    {
        private string manufacturer = "";

        private Color color = Color.Black;
        private string location = "";

        /// <summary>
        /// Replaced as a whole by the setter; the XML round trip in Clone rebuilds it through that
        /// setter.
        /// </summary>
        private PaintSheetCollection paintSheets = new PaintSheetCollection();

        private PaintObjectReferenceCollection paintObjectReferences = new PaintObjectReferenceCollection();


        /// <summary>
        /// Set by DistributionPlan when it adds this plant, and again whenever the plan's Guid is
        /// set, so it follows the owning plan.
        /// </summary>
        private Guid parentGuid = Guid.Empty;

        private ObisGroupA obisGroupA = ObisGroupA.TotalConsumption;
        private DateTime dateChanged = DateTime.MinValue;
        private DateTime dateCreated = DateTime.MinValue;


        public DistributingPlant()
            : base()
        {

            this.ImageData = null;

        }


        /// <summary>
        /// Symbol size and page capacity come from SvgManager, so every plant shares one layout.
        /// </summary>
        internal static double SymbolWidth
        {
            get
            {
                return SvgManager.SymbolWidth;
            }
        }

        internal static double SymbolHeight
        {
            get
            {
                return SvgManager.SymbolHeight;
            }
        }

        internal static int PaintObjectsPerPage
        {
            get
            {
                return SvgManager.PaintObjectsPerPage;
            }
        }



        /// <summary>
        /// Gets and sets the object type
        /// </summary>
        public override ObjectType ObjectType
        {
            get { return Definitions.Base.ObjectType.DistributingPlant; }
        }











        public PaintSheetCollection PaintSheets
        {
            get { return paintSheets; }
            set { paintSheets = value; }
        }




        public PaintObjectReferenceCollection PaintObjectReferences
        {
            get
            {
                return paintObjectReferences; 
            }

            set
            {
                paintObjectReferences = value;

            }
        }








        /// <summary>
        /// Gets or sets the main officer
        /// </summary>
        public User Officer { get; set; }




        /// <summary>
        /// Gets or sets the Manufacturer
        /// </summary>
        public string Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; }
        }




        /// <summary>
        /// Gets or sets the Color
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }


        /// <summary>
        /// Gets or sets the Location
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }




        /// <summary>
        /// PNG bytes written by SetImage; null or empty means no image, and GetImage returns null
        /// for both.
        /// </summary>
        public byte[] ImageData { get; set; }







        /// <summary>
        /// Gets or sets the parentGuid
        /// </summary>
        public Guid ParentGuid
        {
            get { return parentGuid; }
            set { parentGuid = value; }
        }

        /// <summary>
        /// Gets or sets the OBIS A Parameter
        /// </summary>
        public ObisGroupA ObisGroupA
        {
            get { return obisGroupA; }
            set { obisGroupA = value; }
        }


        /// <summary>
        /// Stored as bytes, so each of Row and Column is limited to 0 to 255.
        /// </summary>
        public byte Row { get; set; }
        public byte Column { get; set; }




        /// <summary>
        /// Gets or sets the system metering point of all inputs
        /// </summary>
        public SystemMeteringPoint SumOfInputs { get; set; }

        /// <summary>
        /// Gets or sets the system metering point of all internal feedings
        /// </summary>
        public SystemMeteringPoint SumOfInternalFeedings { get; set; }

        /// <summary>
        /// Gets or sets the system metering point of all external feedings
        /// </summary>
        public SystemMeteringPoint SumOfExternalFeedings { get; set; }

        /// <summary>
        /// Gets or sets the system metering point of all outputs
        /// </summary>
        public SystemMeteringPoint SumOfOutputs { get; set; }

        /// <summary>
        /// Gets or sets the system metering point of difference
        /// </summary>
        public SystemMeteringPoint Difference { get; set; }

        /// <summary>
        /// Gets or sets the system metering point of all consumptions
        /// </summary>
        public SystemMeteringPoint SumOfConsumptions { get; set; }





        /// <summary>
        /// Gets or sets the Date Changed
        /// </summary>
        public DateTime DateChanged
        {
            get
            {
                return dateChanged;
            }
            set
            {
                dateChanged = value;
            }
        }

        /// <summary>
        /// Gets or sets the Date Created
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return dateCreated;
            }
            set
            {
                dateCreated = value;
            }
        }


        /// <summary>
        /// Kept apart from ParentGuid; nothing in this class sets or reads it.
        /// </summary>
        public Guid ParentFolderGuid { get; set; }


        /// <summary>
        /// The Guid survives the round trip, so the clone has the same id as the source; use Copy
        /// for new ids.
        /// </summary>
        public DistributingPlant Clone()
        {

            DistributingPlant clone = DistributingPlant.Deserialize(DistributingPlant.Serialize(this));
            // Color has no settable members for XmlSerializer to fill, so the round trip does not
            // carry it and it is copied over by hand.
            clone.Color = this.Color;
            return clone;

        }

        private static string Serialize(DistributingPlant item)
        {
            StringBuilder sb = new StringBuilder();


            // InvariantCulture makes any culture-dependent formatting during serialization the
            // same on every machine, so Deserialize reads back what was written.
            using (StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DistributingPlant));
                serializer.Serialize(sw, item);
            }

            return sb.ToString();


        }



        private static DistributingPlant Deserialize(string xml)
        {
            DistributingPlant item;

            XmlSerializer serializer = new XmlSerializer(typeof(DistributingPlant));

            using (StringReader sr = new StringReader(xml))
            {
                // Throws if the text is not a serialized DistributingPlant; Clone passes that
                // exception on to its caller.
                item = (DistributingPlant)serializer.Deserialize(sr);
            }


            return item;
        }

        /// <summary>
        /// Gives the plant a new Guid and has its paint object references renew theirs; ParentGuid
        /// is left as it is.
        /// </summary>
        internal void ChangeAllGuids()
        {
            this.Guid = Guid.NewGuid();
            this.PaintObjectReferences.ChangeAllGuids();


        }

        /// <summary>
        /// Clone first, then new ids, so the source object keeps all its own ids.
        /// </summary>
        public DistributingPlant Copy()
        {
            var copy = this.Clone();

            copy.ChangeAllGuids();

            return copy;
        }



        /// <summary>
        /// Collects the operations from each paint object reference's own validation into one
        /// summary; with no references the summary is built from an empty list.
        /// </summary>
        public ValidationSummary Validate(DataTypeCollection symbolLibDataTypes)
        {

            List<ValidationTask> validationTasks = new List<ValidationTask>();

            foreach (var item in this.PaintObjectReferences)
            {
                validationTasks.AddRange(item.Validate(symbolLibDataTypes).GetOperations());
            }

            return new ValidationSummary(validationTasks);

        }




        public System.Drawing.Image GetImage()
        {
            try
            {


                // Both a missing and an empty byte array mean no image, and an empty array would
                // make the Bitmap constructor throw.
                if (this.ImageData == null) return null;
                if (this.ImageData.Length == 0) return null;

                using (MemoryStream memoryStream = new MemoryStream(this.ImageData))
                {
                    // The bitmap is decoded while the stream is open and copied into an independent
                    // bitmap before the stream is disposed; callers own and should dispose the image.
                    using (System.Drawing.Bitmap source = new System.Drawing.Bitmap(memoryStream))
                    {
                        return new System.Drawing.Bitmap(source);
                    }

                }

            }
            catch (Exception)
            {
                // Bytes that do not decode as an image give null rather than an exception, the
                // same result as having no image.
                return null;
            }
        }

        public void SetImage(System.Drawing.Image image)
        {
            try
            {
                // A null image clears the stored bytes, so a later GetImage returns null.
                if (image == null)
                {
                    this.ImageData = null;
                    return;
                }

                using (var tmp = new MemoryStream())
                {
                    image.Save(tmp, ImageFormat.Png);
                    // Assigned only after Save succeeds; if encoding throws, the catch swallows it
                    // and the previous ImageData stays unchanged.
                    this.ImageData = tmp.ToArray();

                }

            }
            catch (Exception)
            {

            }
        }






        /// <summary>
        /// Replaces all six metering points with new ones, each built from the given location and
        /// this plant; existing points are discarded, not updated.
        /// </summary>
        public void CreateSystemMeteringPoints(Location parentLocation)
        {

            this.SumOfInputs = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.SumOfInputs);

            this.SumOfExternalFeedings = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.SumOfExternalFeedings);

            this.SumOfInternalFeedings = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.SumOfInternalFeedings);

            this.SumOfOutputs = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.SumOfOutputs);

            this.Difference = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.Difference);

            this.SumOfConsumptions = new SystemMeteringPoint(parentLocation, this, SystemMeteringPoint.SystemMeteringPointType.SumOfConsumptions);

        }




    }





    /// <summary>
    /// The list form of plants with its own id, which is created new for each instance and is not
    /// taken from its items.
    /// </summary>
    public class DistributingPlantCollection : List<DistributingPlant>, IObject
    {
        /// <summary>
        /// A fresh id is made on construction; if the collection goes through XmlSerializer, a
        /// written Guid value replaces it through the setter.
        /// </summary>
        private Guid guid = System.Guid.NewGuid();


        /// <summary>
        /// Gets / sets the collection´s type
        /// </summary>
        public Definitions.Base.ObjectType ObjectType
        {
            get
            {
                return Definitions.Base.ObjectType.DistributingPlants;
            }
        }

        /// <summary>
        /// Gets / sets the collection´s unique id
        /// </summary>
        public Guid Guid
        {
            get
            {
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// Renews the ids of every plant and its paint object references, but not the collection's
        /// own Guid.
        /// </summary>
        internal void ChangeAllGuids()
        {
            foreach (DistributingPlant distribution in this)
            {
                distribution.ChangeAllGuids();
            }

        }
    }






}
