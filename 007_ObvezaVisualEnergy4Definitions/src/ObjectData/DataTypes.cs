/*
 * Names the value types an object data item can hold, with fixed numbers 0 to 7 so reordering
 * members keeps their values.
 */
using System;
using System.ComponentModel;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    public enum DataTypes
    {
        String = 0,
        Int = 1,
        DateTime = 2,
        Double = 3,
        Bool = 4,
        Decimal = 5,
        Guid = 6,
        NText = 7
    }
}
