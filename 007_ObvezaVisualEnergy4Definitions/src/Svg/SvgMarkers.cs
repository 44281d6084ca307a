/*
 * Line marker shapes with fixed values 0 to 10; None is 0, so a field of this type left unassigned
 * selects no marker.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgMarkers
    {
        None = 0,
        ArrowLeft = 1,
        ArrowRight = 2,
        ArrowUp = 3,
        ArrowDown = 4,
        Star = 5,
        Diamond = 6,
        CircleSmall = 7,
        CircleMedium = 8,
        CircleLarge = 9,
        Connector = 10
    }
}
