using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace StringResources
{
    /// <summary>
    /// Names an enum member by a text key such as "ALL_PAGES"; the key is shown as it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string key)
            : base(key)
        {
        }
    }

    /// <summary>
    /// Shows an enum member as its LocalizedDescription and reads that text back; members without one
    /// (and combinations of flags) convert as plain enum names.
    /// </summary>
    public class LocalizedEnumTypeConverter : EnumConverter
    {
        public LocalizedEnumTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    LocalizedDescriptionAttribute description = Description(field);
                    if (description != null && field.GetValue(null).Equals(value))
                        return description.Description;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    LocalizedDescriptionAttribute description = Description(field);
                    if (description != null && description.Description == (string)value)
                        return field.GetValue(null);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        private static LocalizedDescriptionAttribute Description(FieldInfo field)
        {
            return (LocalizedDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(LocalizedDescriptionAttribute));
        }
    }
}
