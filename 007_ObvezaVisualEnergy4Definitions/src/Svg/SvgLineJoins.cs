/*
 * Corner join choices for lines; Miter is 0 and is therefore the default of an unassigned field.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgLineJoins
    {
        Miter = 0,
        Round = 1,
        Bevel = 2
    }
}
