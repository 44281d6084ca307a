/*
 * Enumerates symbol preview modes; the attributes route its conversion to text through
 * EnumStringResourceConverter, pointed at EnumResources.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
	[TypeConverter(typeof(EnumStringResourceConverter))]
	[EnumStringResourceConverterAttribute(typeof(EnumResources))]
	public enum SymbolPreviewType
	{
		/// <summary>
		/// An unassigned field of this type holds zero, so it reads as Default.
		/// </summary>
		Default = 0,
		ActiveElement = 1,
		ActiveGroup = 2,
		ActiveLayer = 3,
		PotentialView = 4,
	}
}
