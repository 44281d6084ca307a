/*
 * Location entity holding a name, postal code and administrative subdivisions, linked to a Region
 * either as an object or by Guid. The Region and RegionId setters keep the two consistent. Setting
 * Region copies its Guid, while setting RegionId drops a cached Region whose Guid no longer
 * matches. NameWithZip, DisplayText and ToString each combine name and zip in a different order
 * and format.
 */
using Obveza.VisualEnergy4.Definitions.Base;
using System;
using System.Globalization;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class City : NamedObjectBase
    {
        private Region region;
        private Guid _regionId = Guid.Empty;
        private String zip = "";
        private String district = "";

        /// <summary>
        /// Standardkonstruktor, der von Serializer verwendet wird.
        /// </summary>
        public City()
        {
        }

        public City(String name, Guid regionId) : base()
        {
            this.Name = name;
            this._regionId = regionId;
        }

        public City(Guid guid, String name, Guid regionId) : base() 
        {
            this.Guid = guid;
            this.Name = name;
            this._regionId = regionId;
        }

        public City(String name, Region region) : base()
        {
            this.Name = name;
            this.Region = region;
            // The Region setter has already derived this from the region, and a null region leaves
            // Guid.Empty.
            this._regionId = region != null ? region.Guid : Guid.Empty;
        }

        public City(Guid guid, String name, Region region) : base() 
        {
            this.Guid = guid;
            this.Name = name;
            this.Region = region;
            this._regionId = region != null ? region.Guid : Guid.Empty;
        }

        #region Properties

        public override ObjectType ObjectType
        {
            get { return Base.ObjectType.City; }
        }

        /// <summary>
        /// Die Guid der Region
        /// </summary>
        public Guid RegionId
        {
            get { return this._regionId; }
            set
            {
                this._regionId = value;
                // An empty id means no region, so the cached object is cleared and the mismatch
                // check below is skipped.
                if (this._regionId == Guid.Empty)
                {
                    this.region = null;
                    return;
                }
                // A cached Region is kept only when it matches the new id. For example, a region
                // with Guid A and a new value B clears it, while value A keeps it. With no cached
                // Region, only the id is stored and Region stays null.
                if (this.region != null && this.region.Guid != this._regionId)
                {
                    this.region = null;
                }
            }
        }

        public Region Region
        {
            get { return this.region; }
            set
            {
                this.region = value;
                // The id always follows the assigned object, and null maps to Guid.Empty.
                this._regionId = this.region == null ? Guid.Empty : this.region.Guid;
            }
        }

        public String Zip
        {
            get { return this.zip; }
            set { this.zip = value; }
        }

        /// <summary>
        /// Liefert Name und Zip.
        /// </summary>
        public String NameWithZip
        {
            get
            {
                // Name comes first with the untrimmed zip in parentheses, e.g. Name "Aachen" and
                // Zip "52062" give "Aachen (52062)".
                return String.Format("{0} ({1})", this.Name, this.zip);
            }
        }

        public String DepartmentFederation { get; set; }
        public String County { get; set; }
        public String GovernmentRegion { get; set; }
        public String Community { get; set; }
        public String District
        {
            get { return this.district; }
            set { this.district = value; }
        }

        /// <summary>
        /// Liefert Zip und Name als Anzeigetext.
        /// </summary>
        public String DisplayText
        {
            get
            {
                String txt = this.Name;
                // Trailing blanks are trimmed, so a padded or blank zip adds no prefix. For
                // example, Zip "12345  " with Name "X" gives "12345 X", and Zip "   " gives just
                // "X".
                if (!String.IsNullOrEmpty(this.Zip.TrimEnd()))
                {
                    txt = this.Zip.TrimEnd() + " " + txt;
                }
                return txt;
            }
        }

        #endregion
        public override string ToString()
        {
            // Uses the raw zip and always a separating space, so an empty zip yields a leading
            // space, unlike DisplayText.
            return String.Format(CultureInfo.CurrentCulture, "{0} {1}", this.zip, this.Name);
        }
    }
}
