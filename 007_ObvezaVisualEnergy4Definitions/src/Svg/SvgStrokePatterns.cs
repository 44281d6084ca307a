/*
 * Dash styles for strokes with fixed values 0 to 5; Default is 0 and is what an unassigned field
 * holds.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgStrokePatterns
    {
        Default = 0,
        Dash = 1,
        DashDot = 2,
        DashDotDot = 3,
        DashDotDash = 4,
        Dot = 5
    }
}
