/*
 * Text anchor positions with fixed values; Start is 0 and therefore the default of an unassigned
 * field.
 */
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum SvgTextAnchor
    {
        Start = 0,
        Middle = 1,
        End = 2
    }
}
