namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Provides name, display name and description of array items shown in a property grid.
    /// </summary>
    public interface IPropertyGridArrayDescriptor
    {
        /// <summary>
        /// Each method receives the array item being shown and returns its text.
        /// </summary>
        string GetPropertyName(object propertyObject);

        string GetPropertyDisplayName(object propertyObject);

        string GetPropertyDescription(object propertyObject);
    }
}
