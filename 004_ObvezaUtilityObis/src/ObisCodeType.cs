using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis.Properties;

namespace Obveza.Utility.Obis
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverter(typeof(Resources))]
	public enum ObisCodeType
	{
		Unknown = 0,

		LoadProfile = 1,

		EnergyCounter = 2,

		EnergyFeed = 3,

		InstantValue = 4,

		CumulatedPeriodMax = 5,

		CumulatedDayMax = 6,

		SwitchAction = 7,

		ManufacturerSpecific1 = 8,

		ManufacturerSpecific2 = 9,

		Average = 10,

		/// <summary>
		/// Values from 128 upward follow the same numbering as B 128 and B 129 in CodeConstants;
		/// the gaps at 11 to 127 and 135 to 140 are unassigned.
		/// </summary>
		Savings = 128,

		SetValue = 129,

		Prediction = 130,

		WorkingDayMax = 131,

		HolidayMax = 132,

		WorkingDayMin = 133,

		HolidayMin = 134,

		WorkingDaySLP = 141,

		HolidaySLP = 142,

		Currency = 143,

		CurrencyPrediction = 144,

		CO2 = 145,

		CO2Prediction = 146
	}
}
