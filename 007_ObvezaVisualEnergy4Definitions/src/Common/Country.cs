/*
 * Country entity carrying a short name, an optional coat-of-arms image stored as bytes, allowed
 * period lengths per OBIS group A and a regex for metering point IDs. Every constructor funnels
 * into the (name, guid) constructor, which sets the defaults; the parameterless one uses an empty
 * name and a fresh Guid. GetImage and SetImage convert between ImageData and a System.Drawing
 * image, returning null or keeping the old data when conversion fails.
 */
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class Country : NamedObjectBase
    {
        /// <summary>
        /// Anchored at both ends: exactly 33 characters, each a letter, digit or underscore.
        /// </summary>
        public const String DefaultRegexMeteringpointid = @"^[_a-zA-Z0-9]{33}$";

        #region Constructors

        public Country() : this(String.Empty, Guid.NewGuid()) {}

        public Country(String name, Guid guid) : base(name, guid)
        {
            this.ImageData = null;
            this.PeriodLengths = new Dictionary<ObisGroupA, byte>();
            // New countries get the 33-character default pattern until another one is assigned.
            this.RegExMeteringPointID = DefaultRegexMeteringpointid;
        }

        public Country(String name, String shortName) : this(name, Guid.NewGuid())
        {
            this.ShortName = shortName;
        }

        public Country(Guid guid, String name, String shortName) : this(name, guid)
        {
            this.ShortName = shortName;
        }

        #endregion

        #region Properties

        public override ObjectType ObjectType
        {
            get { return Base.ObjectType.Country; }
        }

        public String ShortName { get; set; } 

        public String DisplayText => this.Name;

        /// <summary>
        /// BLOB für das Landeswappen
        /// </summary>
        public Byte[] ImageData { get; set; }

        /// <summary>
        /// Die zu erlaubenden Periodelängen für die ObisGruppen
        /// </summary>
        public Dictionary<ObisGroupA, Byte> PeriodLengths { get; set; }

        /// <summary>
        /// Der RegEx-Ausdruck, der MeteringPointID-Werte aus diesem Land validiert.
        /// </summary>
        public String RegExMeteringPointID { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Rekonstruiert aus dem Byte-Array des Images ein Image.
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image GetImage()
        {
            try
            {
                // Null and empty data both mean no image.
                if (this.ImageData == null)
                    return null;

                if (this.ImageData.Length == 0)
                    return null;

                // The decoded bitmap is copied into a new Bitmap before the stream is disposed,
                // because a Bitmap built from a stream depends on that stream; the copy does not.
                using (var ms = new MemoryStream(this.ImageData))
                using (var bitmap = new Bitmap(ms))
                {
                    return new Bitmap(bitmap);
                }
            }
            catch (Exception)
            {
                // Bytes that cannot be decoded yield null instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// Codiert das Image in ein Byte-Array für den Abspeicherung.
        /// </summary>
        /// <param name="image"></param>
        public void SetImage(Image image)
        {
            try
            {
                // Null clears the stored image.
                if (image == null)
                {
                    ImageData = null;
                    return;
                }

                using (var ms = new MemoryStream())
                {
                    // Always re-encoded as PNG, whatever the source format was.
                    image.Save(ms, ImageFormat.Png);
                    // Assigned only after a successful save, so a failing Save leaves the previous
                    // ImageData in place and the exception is swallowed.
                    this.ImageData = ms.ToArray();
                }
            }
            catch { }
        }

        #endregion
    }
}
