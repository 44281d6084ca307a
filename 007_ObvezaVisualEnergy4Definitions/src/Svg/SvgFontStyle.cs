/*
 * Font styles with fixed values 0 to 2, displayed through the resource-based converter.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum SvgFontStyle
    {
        Normal = 0,
        Italic = 1,
        Oblique = 2
    }
}
