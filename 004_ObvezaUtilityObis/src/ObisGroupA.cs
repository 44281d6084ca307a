/*
 * Members without a value take the previous one plus one, so Cooling is 5, Nitrogen 18 and Other
 * 25; Electricity and Gas match CodeConstants GroupA.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis.Properties;

namespace Obveza.Utility.Obis
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverter(typeof(Resources))]
	public enum ObisGroupA
	{
		AbstractObject = 0,

		Electricity,

		HeatCost = 4,

		Cooling,

		Heat,

		Gas,

		ColdWater,

		HotWater,

		Oil = 16,

		AirPressure,

		Nitrogen,

		KeyFigures = 20,

		MbusMeter,

		SlaveMbus1,

		TotalConsumption,

		UTM,

		Other
	}
}
