/*
 * Two text decoration choices, Standard 0 and Underline 1; they are not flags, so they cannot be
 * combined.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum SvgTextDecoration
    {
        Standard = 0,
        Underline = 1
    }
}
