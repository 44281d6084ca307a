/*
 * Selects one of five predefined linear gradients; each value is one less than the name's suffix,
 * so LinearGradient003 is 2.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgGradients
    {
        LinearGradient001 = 0,
        LinearGradient002 = 1,
        LinearGradient003 = 2,
        LinearGradient004 = 3,
        LinearGradient005 = 4
    }
}
