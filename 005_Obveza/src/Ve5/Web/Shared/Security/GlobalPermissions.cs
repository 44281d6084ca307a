using System;

namespace Ve5.Web.Shared.Security
{
	[Flags]
	public enum GlobalPermissions : long
	{
		/// <summary>
		/// No Right
		/// </summary>
		None = 0,
		/// <summary>
		/// Bit 1 of a long flags enum. All covers the low 32 bits only.
		/// </summary>
		Administration = 1,

		/// <summary>
		/// All Rights
		/// </summary>
		All = UInt32.MaxValue
	}
}
