/*
 * Names ways to reduce a series of values to one.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.Utility.Obis.Properties;

namespace Obveza.Utility.Obis
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverter(typeof(Resources))]
	public enum AggregateFunction
	{
		/// <summary>
		/// Auto equals None at 0, so converting 0 back to a name cannot separate them.
		/// </summary>
		Auto = None,

		None = 0,

		Max = 1,

		Min = 2,

		Avg = 3,

		Sum = 4,

		Latest = 5,

		Undefined = 6,
	}
}
