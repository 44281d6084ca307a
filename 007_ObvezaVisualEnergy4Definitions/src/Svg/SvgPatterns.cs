/*
 * Selects one of six predefined fill patterns; values run from 0 to 5, one below each name's
 * suffix, so Pattern006 is 5.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgPatterns
    {
        Pattern001 = 0,
        Pattern002 = 1,
        Pattern003 = 2,
        Pattern004 = 3,
        Pattern005 = 4,
        Pattern006 = 5
    }
}
