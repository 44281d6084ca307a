/*
 * Places a paint object in a drawing as a reference. It is a PaintObject subclass that copies the
 * template's texts, OBIS group, potential association, type and metering flag. It also gets cloned
 * symbols with fresh GUIDs and keeps the template's id in PaintObjectGuid. On top of that it holds
 * link data (linked item, distributing plant, connector type, potentials, ordinal, metering point)
 * and an extra SymbolI. Clone deep-copies by an XML round trip, ChangeAllGuids renews the identity
 * of the reference and its symbols, and Validate reports link and metering-point checks as a
 * ValidationSummary.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;

    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.ObjectData;
    using Obveza.VisualEnergy4.Definitions.Properties;
    using Obveza.VisualEnergy4.Definitions.Validation;

    /// <summary>
    /// Paintobject, die die Referenz der dargestellten PaintObject auf
    /// die eigentliche Liste enthält.
    /// </summary>
    [Serializable]
    public class PaintObjectReference : PaintObject
    {
        private ConnectorType connectorType;

        private Guid paintObjectGuid = Guid.Empty;

        private Guid linkedItemGuid = Guid.Empty;

        private Guid distributingPlantGuid = Guid.Empty;

        /// <summary>
        /// Creates an empty instance of the <see cref="PaintObjectReference"/> class.
        /// </summary>
        internal PaintObjectReference()
        {
        }

        /// <summary>
        /// Creates a new instance of any <see cref="PaintObjectReference"/> based on the given <paramref name="paintObject"/>.
        /// </summary>
        /// <param name="paintObject">The template.</param>
        internal PaintObjectReference(PaintObject paintObject)
        {
            // Keeps the template's GUID so the reference can be traced back to the paint object it
            // was made from.
            this.paintObjectGuid = paintObject.Guid;
            this.FieldNumber = paintObject.FieldNumber;
            this.Remark = paintObject.Remark;
            // The reference starts without a name even though the template's texts are copied.
            this.Name = String.Empty;
            // Must be set before the symbols below: each SymbolB to SymbolG setter throws
            // ArgumentException when a symbol's OBIS group A differs from this object's and is not
            // AbstractObject.
            this.ObisGroupA = paintObject.ObisGroupA;
            this.PotentialAssociation = paintObject.PotentialAssociation;
            this.Type = paintObject.Type;

            if (paintObject.SymbolB != null)
            {
                // Each symbol is cloned and then given new GUIDs, so the reference shares no
                // symbol instances or identities with its template; a null symbol on the template
                // stays null here.
                this.SymbolB = (SymbolReference)paintObject.SymbolB.Clone();
                this.SymbolB.ChangeAllGuids();
            }

            if (paintObject.SymbolC != null)
            {
                this.SymbolC = (SymbolReference)paintObject.SymbolC.Clone();
                this.SymbolC.ChangeAllGuids();
            }

            if (paintObject.SymbolD != null)
            {
                this.SymbolD = (SymbolReference)paintObject.SymbolD.Clone();
                this.SymbolD.ChangeAllGuids();
            }

            if (paintObject.SymbolE != null)
            {
                this.SymbolE = (SymbolReference)paintObject.SymbolE.Clone();
                this.SymbolE.ChangeAllGuids();
            }

            if (paintObject.SymbolF != null)
            {
                this.SymbolF = (SymbolReference)paintObject.SymbolF.Clone();
                this.SymbolF.ChangeAllGuids();
            }

            if (paintObject.SymbolG != null)
            {
                this.SymbolG = (SymbolReference)paintObject.SymbolG.Clone();
                this.SymbolG.ChangeAllGuids();
            }

            // Only output objects get a preset connector type; all other types keep the enum's
            // default value until it is set.
            if (this.Type == PaintObjectType.Output)
            {
                this.ConnectorType = ConnectorType.Consumption;
            }

            // ImageData is not copied, so the reference keeps the null image set by the base
            // constructor.
            this.HasMeteringPoint = paintObject.HasMeteringPoint;
        }

        /// <summary>
        /// Gets the type of the ds object.
        /// </summary>
        /// <value>The type of the ds object.</value>
        public override ObjectType ObjectType
        {
            get { return ObjectType.PaintObjectReference; }
        }

        /// <summary>
        /// Manche Paintobject haben die Bedeutung eines Potentials der durch ihren Namen repräsentiert wird.
        /// </summary>
        public Potential PotentialA { get; set; }

        public Potential PotentialB { get; set; }

        public Int32 Ordinal { get; set; }

        public Guid PaintObjectGuid
        {
            get { return this.paintObjectGuid; }
            set { this.paintObjectGuid = value; }
        }

        public Guid LinkedItemGuid
        {
            get { return this.linkedItemGuid; }
            set { this.linkedItemGuid = value; }
        }

        public SymbolReference SymbolI { get; set; }

        public ConnectorType ConnectorType
        {
            get { return this.connectorType; }
            set { this.connectorType = value; }
        }

        public Guid DistributingPlantGuid
        {
            get { return this.distributingPlantGuid; }
            set { this.distributingPlantGuid = value; }
        }

        public MeteringPoint MeteringPoint { get; set; }

        /// <summary>
        /// Deep copy made by writing to XML and reading it back; only what XmlSerializer writes,
        /// the public read/write members, survives the round trip.
        /// </summary>
        public new PaintObjectReference Clone()
        {
            return Deserialize(Serialize(this));
        }

        private static String Serialize(PaintObjectReference item)
        {
            var sb = new System.Text.StringBuilder();
            using (var writer = new System.IO.StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture))
            {
                var xs = new System.Xml.Serialization.XmlSerializer(typeof(PaintObjectReference));
                xs.Serialize(writer, item);
            }

            return sb.ToString();
        }

        private static PaintObjectReference Deserialize(String xml)
        {
            var tc = new PaintObjectReference();
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(PaintObjectReference));
            using (var reader = new System.IO.StringReader(xml))
            {
                tc = (PaintObjectReference)xs.Deserialize(reader);
            }

            return tc;
        }

        /// <summary>
        /// Change all guids of this object.
        /// </summary>
        internal void ChangeAllGuids()
        {
            // Renews this object's GUID and, through the derived GetSymbolReferences, the GUIDs of
            // all non-null symbols including SymbolI; PaintObjectGuid and LinkedItemGuid stay
            // unchanged.
            this.Guid = Guid.NewGuid();
            this.GetSymbolReferences().ChangeAllGuids();
        }

        /// <summary>
        /// Hides the base method, so a call through a PaintObject-typed variable returns only B to
        /// G without SymbolI. The order is B, C, D, E, F, G, then I, with null slots skipped.
        /// </summary>
        public new SymbolReferenceCollection GetSymbolReferences()
        {
            var result = new SymbolReferenceCollection();
            result.AddRange(base.GetSymbolReferences());

            if (this.SymbolI != null)
            {
                result.Add(this.SymbolI);
            }
            return result;
        }

        /// <summary>
        /// Adds one task per check that applies; when none applies, the summary is built from an
        /// empty list.
        /// </summary>
        public new ValidationSummary Validate(DataTypeCollection symbolLibDataTypes)
        {
            var validationTasks = new System.Collections.Generic.List<ValidationTask>();
            switch (this.Type)
            {
                // Input and output objects are checked for a link only when their connector type
                // is Distribution; other types and connector types add no link task.
                case PaintObjectType.Input:
                case PaintObjectType.Output:
                    if (this.ConnectorType == ConnectorType.Distribution)
                    {
                        // Guid.Empty means no link and is reported as an error; any other value
                        // counts as set.
                        if (this.LinkedItemGuid == Guid.Empty)
                        {
                            var validationTask = new ValidationTask(Resources.LinkOfPaintobject, ValidationResults.Error,
                                                                    Resources.LinkMustBeSet, this.Name);
                            validationTasks.Add(validationTask);
                        }
                        else
                        {
                            var validationTask = new ValidationTask(Resources.LinkOfPaintobject, ValidationResults.Success,
                                                                    Resources.LinkIsSet, this.Name);
                            validationTasks.Add(validationTask);
                        }
                    }

                    break;
            }

            // Runs only when the flag is set, and then needs a MeteringPoint object: null gives an
            // error, anything else a success.
            if (HasMeteringPoint)
            {
                if (MeteringPoint == null)
                {
                    var validationTask = new ValidationTask(Resources.ValidityOfMeteringPoint, ValidationResults.Error,
                                                     Resources.ThereIsNoDefaultMeteringPointDefined, this.Name);
                    validationTasks.Add(validationTask);
                }
                else
                {
                    var validationTask = new ValidationTask(Resources.ValidityOfMeteringPoint, ValidationResults.Success,
                                                     Resources.MeteringPointsAreValid, this.Name);
                    validationTasks.Add(validationTask);
                }
            }

            return new ValidationSummary(validationTasks);
        }
    }
}
