/*
 * Adds an airport name to a runway reference point. The point can be built from raw coordinates or
 * by wrapping an existing SzRefPointRunway. GetRefPointRunway turns it back into a plain runway
 * point. Equality compares Data-category properties, which include AirportName.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

using sz.UI;
using sz.Utils;

namespace dorronor.AirshowPilot
{
	[Serializable]
	[DebuggerDisplay("Icao = {Icao}, Runway = {RunwayId}")]
	internal class SzRefPointExt : SzRefPointRunway
	{
		private string airportName;

		/// <summary>
		/// This overload takes an integer altitude in feet; the next one takes a double in meters.
		/// </summary>
		public SzRefPointExt(double pLatitude, double pLongitude, int pAltitudeInFt, double pHeading, string pAirportICAO, string	pRunwayID, string pAirportName)
			: base(pLatitude, pLongitude, pAltitudeInFt, pHeading, pAirportICAO, pRunwayID)
		{
			airportName = pAirportName;
		}

		public SzRefPointExt(double pLatitude, double pLongitude, double pAltitudeInMeters, double pHeading, string pAirportICAO, string pRunwayID, string pAirportName)
			: base(pLatitude, pLongitude, pAltitudeInMeters, pHeading, pAirportICAO, pRunwayID)
		{
			airportName = pAirportName;
		}

		public SzRefPointExt(SzRefPointRunway pRefPointBase, string pAirportName)
			: base(pRefPointBase.Latitude, pRefPointBase.Longitude, pRefPointBase.AltitudeInFt, pRefPointBase.Heading, pRefPointBase.Icao, pRefPointBase.RunwayId)
		{
			airportName = pAirportName;
		}

		[Category("Data")]
		public string AirportName
		{
			get { return airportName; }
		}

		/// <summary>
		/// A null argument is handed to the base comparison. Otherwise SzUtils.PropertiesEqual
		/// compares the two objects using the Data category.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) {
				return base.Equals(obj);
			}

			return SzUtils.PropertiesEqual(this, obj, CategoryAttribute.Data);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


		/// <summary>
		/// Builds a new plain runway point from this point's values and leaves out the airport
		/// name.
		/// </summary>
		public SzRefPointRunway GetRefPointRunway()
		{
			return new SzRefPointRunway(this.Latitude, this.Longitude, this.AltitudeInFt, this.Heading, this.Icao, this.RunwayId);
		}
	}
}
