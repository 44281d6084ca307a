/*
 * Names period lengths numbered upward by size, with Undefined as the zero default for unset
 * values.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis.Properties;

namespace Obveza.Utility.Obis
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverter(typeof(Resources))]
	public enum ObisIntervals
	{
		Undefined = 0,

		Hour = 1,

		Day = 2,

		Week = 3,

		Month = 4,

		Quarter = 5,

		Year = 6
	}
}
