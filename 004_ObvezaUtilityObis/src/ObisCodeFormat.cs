/*
 * Lists code text layouts, with Invalid as the zero default value.
 */
namespace Obveza.Utility.Obis
{
	public enum ObisCodeFormat
	{
		Invalid = 0,

		Short = 1,

		Medium = 2,

		Long = 3
	}
}
