/*
 * Fill kinds numbered implicitly from None = 0 to Extended = 4; inserting a member renumbers those
 * after it.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgFillStyles
    {
        None,
        Color,
        Gradient,
        Pattern,
        Extended
    }
}
