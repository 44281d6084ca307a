/*
 * Holds a street and a city for an address, where the city is known as a loaded City object, as a
 * bare Guid, or both. The CityId and City setters keep the two in step: setting City copies its
 * Guid, or Guid.Empty for null, and setting CityId drops a loaded City whose Guid no longer
 * matches.
 */
#nullable enable

using System;
using System.Xml.Serialization;
using System.Globalization;

using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.Definitions.Common {
	/// <summary>
	/// Adressen
	/// </summary>
	[Serializable()]
	public sealed class Address : ObjectBase
	{
        private Guid _cityId = Guid.Empty;

        public override string ToString()
        {
            // A bare CityId with no City object attached still takes this branch, so only the
            // street is printed.
            if(city == null)
            {
                return String.Format(CultureInfo.CurrentCulture, "{0}", this.street);
            }

            return String.Format(CultureInfo.CurrentCulture, "{0}, {1}", this.street, this.city.ToString());
        }

        public Address() : base()
        { }
        public Address(string street, Guid cityId) : this()
        {
            this.CityId = cityId;
            this.street = street;
        }
        public Address(string street, City city) : this()
        {
            this.City = city;
            this.street = street;
        }
        public Address(Guid guid, string street, Guid cityId) : this()
        { this.Guid = guid;
            this.CityId = cityId;
            this.street = street;
        }
        public Address(Guid guid, string street, City city) : this()
        {
            this.Guid = guid;
            this.City = city;
            this.street = street;
        }

        private City? city = null;
		private string street = "";

        public override Base.ObjectType ObjectType
        {
            get { return ObjectType.Address; }
        }

        public String Street
        {
			get { return street; }
			set { street = value; }
		}

        public Guid ProjectId
        { get; set; }

        public Guid CityId
        {
            get { return _cityId; }
            set 
            { 
                this._cityId = value; 
                // Keeps the cached City only when it is the one this Guid names; a City with Guid
                // A followed by CityId set to B leaves City null and CityId B.
                if(city != null && city.Guid != this._cityId)
                {
                    city = null;
                }
            }
        }
        public City? City
        {
            get { return city; }
            set 
            { 
                this.city = value;
                this._cityId = this.city?.Guid ?? Guid.Empty;
            }
        }
	}
}
