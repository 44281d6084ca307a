/*
 * Models a region with a name, a short name and the country it belongs to, keeping the country
 * both as an object and as a GUID. The Country and CountryId setters keep the two in step. Setting
 * the object copies its GUID, and setting a GUID drops a country object that no longer matches it.
 * Constructors take either a country GUID, which leaves the object null, or a country object.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;

    using Obveza.VisualEnergy4.Definitions.Base;

    public class Region : NamedObjectBase
    {
        #region Fields

        private String shortName = "";

        private Guid _countryId = Guid.Empty;

        private Country country;

        #endregion

        #region Constructors

        public Region()
        {
        }

        public Region(String name, String shortName, Guid countryId)
        {
            this.Name = name;
            this.shortName = shortName;
            this._countryId = countryId;
        }

        public Region(Guid guid, String name, String shortName, Guid countryId)
        {
            this.Guid = guid;
            this.Name = name;
            this.shortName = shortName;
            this._countryId = countryId;
        }

        public Region(String name, String shortName, Country country)
        {
            this.Name = name;
            this.shortName = shortName;
            // Goes through the Country setter, which already sets the id from the country or to
            // Guid.Empty; the check below assigns the same value again.
            this.Country = country;

            if (country != null)
            {
                this._countryId = country.Guid;
            }
            else
            {
                this._countryId = Guid.Empty;
            }
        }

        public Region(Guid guid, String name, String shortName, Country country)
        {
            this.Guid = guid;
            this.Name = name;
            this.shortName = shortName;
            this.Country = country;

            if (country != null)
            {
                this._countryId = country.Guid;
            }
            else
            {
                this._countryId = Guid.Empty;
            }
        }

        #endregion Constructors

        #region Properties

        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Region;
            }
        }

        public String ShortName
        {
            get
            {
                return this.shortName;
            }
            set
            {
                this.shortName = value;
            }
        }

        public Guid CountryId
        {
            get
            {
                return this._countryId;
            }
            set
            {
                this._countryId = value;

                // An empty id clears the country object. A non-empty id clears it only if it
                // belongs to a different country, so a matching object is kept. Setting an id
                // never loads a country object.
                if (this._countryId == Guid.Empty)
                {
                    this.country = null;
                }
                else if (this.country != null && this.country.Guid != this._countryId)
                {
                    this.country = null;
                }
            }
        }

        public Country Country
        {
            get
            {
                return this.country;
            }
            set
            {
                this.country = value;

                // A null country resets the id to Guid.Empty; otherwise the id follows the
                // country's GUID.
                if (this.country == null)
                {
                    this._countryId = Guid.Empty;
                }
                else
                {
                    this._countryId = this.country.Guid;
                }
            }
        }

        /// <summary>
        /// Gets the name of the object.
        /// It is equal to the property "Name".
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this.Name;
            }
        }

        #endregion Properties
    }
}
