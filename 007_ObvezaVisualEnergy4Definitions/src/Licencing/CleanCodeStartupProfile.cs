using System;

namespace Obveza.VisualEnergy4.Definitions.Licencing
{
    /// <summary>
    /// The product an assembly belongs to.
    /// </summary>
    public enum CleanCodeStartupProfile
    {
        VeProdukt
    }

    /// <summary>
    /// Marks the product an assembly belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class CleanCodeStartupProfileAttribute : Attribute
    {
        public CleanCodeStartupProfileAttribute(CleanCodeStartupProfile profile)
        {
            Profile = profile;
        }

        public CleanCodeStartupProfile Profile { get; }
    }
}
