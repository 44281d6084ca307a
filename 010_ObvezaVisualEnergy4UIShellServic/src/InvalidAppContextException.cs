/*
 * Exception type with only a parameterless constructor and no members.
 */
using System;

namespace Obveza.VisualEnergy4.UI.Shell.Services
{
	public class InvalidAppContextException : Exception
	{
		public InvalidAppContextException()
		{}

	}
}
