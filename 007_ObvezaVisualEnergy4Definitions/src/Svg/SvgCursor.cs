/*
 * Serializable cursor choices whose values are implicit after Auto = 0, so Pointer is 3 and
 * Progress is 16.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Obveza.Utility.DotNet;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    [TypeConverter(typeof(EnumStringResourceConverter))]
    [EnumStringResourceConverter(typeof(Properties.EnumResources))]
    [Serializable]
    public enum SvgCursor
    {
        /// <summary>
        /// Adding a member anywhere but the end would shift every later value.
        /// </summary>
        Auto = 0,
        Default,
        Corsshair,
        Pointer,
        Move,
        ResizeN,
        ResizeNe,
        ResizeE,
        ResizeSe,
        ResizeS,
        ResizeSw,
        ResizeW,
        ResizeNw,
        Text,
        Wait,
        Help,
        Progress
    }
}
