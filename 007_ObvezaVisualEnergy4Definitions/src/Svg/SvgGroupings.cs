using System;
using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.Svg
{
    /// <summary>
    /// The groupings of a symbol.
    /// </summary>
    [Serializable]
    public class SvgGroupings : List<SvgGrouping>
    {
    }
}
