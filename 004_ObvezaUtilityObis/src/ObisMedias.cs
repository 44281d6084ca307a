/*
 * Stored as a byte; implicit members count up from the last explicit one, so Cold is 5 and
 * Nitrogen 18, matching ObisGroupA up to there.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis.Properties;

namespace Obveza.Utility.Obis
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverter(typeof(Resources))]
	public enum ObisMedias : byte
	{
		Abstract,

		Electricity,

		HeatingCost = 4,

		Cold,

		Heating,

		Gas,

		ColdWater,

		WarmWater,

		Oil = 16,

		PressedAir,

		Nitrogen
	}
}
