/*
 * Font weight steps 0 to 6; the XmlEnum attributes make XML serialization write upper-case names
 * such as "XS", while S, M and L keep their member names.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum SvgFontWeight
    {
        [XmlEnum(Name="XXS")]
        Xxs = 0,
        [XmlEnum(Name = "XS")]
        Xs = 1,
        S = 2,
        M = 3,
        L = 4,
        [XmlEnum(Name = "XL")]
        Xl = 5,
        [XmlEnum(Name = "XXL")]
        Xxl =6
    }
}
