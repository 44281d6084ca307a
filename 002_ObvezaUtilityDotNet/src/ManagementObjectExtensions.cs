/*
 * Checks whether a WMI ManagementObject has a property with the given name by scanning its
 * Properties with case-sensitive string equality.
 */
using System.Management;

namespace Obveza.Utility.DotNet
{
    public static class ManagementObjectExtensions
    {
        public static bool Contains(this ManagementObject mo, string propertyName)
        {
            foreach (PropertyData pData in mo.Properties)
            {
                if (propertyName.Equals(pData.Name))
                { return true; }
            }

            return false;
        }
    }
}
