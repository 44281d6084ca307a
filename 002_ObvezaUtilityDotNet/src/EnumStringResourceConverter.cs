using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Shows enum values with the texts of the resource class that the enum's
    /// EnumStringResourceConverterAttribute names. The key of a value is
    /// "&lt;EnumName or enum type name&gt;_&lt;member&gt;"; a value without a key shows its name.
    /// </summary>
    public class EnumStringResourceConverter : EnumConverter
    {
        public EnumStringResourceConverter(Type type)
            : base(type)
        {
        }

        public static string GetString(Enum value)
        {
            return GetString(value, null);
        }

        public static string GetString(Enum value, CultureInfo ci)
        {
            Type enumType = value.GetType();
            string name = value.ToString();
            EnumStringResourceConverterAttribute attribute = (EnumStringResourceConverterAttribute)Attribute.GetCustomAttribute(enumType, typeof(EnumStringResourceConverterAttribute));
            if (attribute == null || attribute.ResourceType == null)
                return name;
            ResourceManager manager = (ResourceManager)attribute.ResourceType.InvokeMember("ResourceManager",
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetProperty, null, null, new object[] { });
            // Keys match the member names but for case (ResizeNE for ResizeNe).
            manager.IgnoreCase = true;
            string text = manager.GetString((attribute.EnumName ?? enumType.Name) + "_" + name, ci);
            return text ?? name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
                return GetString((Enum)value, culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (Enum item in Enum.GetValues(EnumType))
                {
                    if (GetString(item, culture) == (string)value)
                        return item;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
