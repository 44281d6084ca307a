/*
 * Line end cap choices with fixed values, so stored numbers stay valid if members are reordered.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgLineCaps
    {
        Butt = 0,
        Round = 1,
        Square = 2
    }
}
