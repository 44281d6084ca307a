using System.Collections.Generic;

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Die <see cref="DefaultReference"/>s eines Symbols.
    /// </summary>
    public class DefaultReferenceCollection : List<DefaultReference>
    {
    }
}
