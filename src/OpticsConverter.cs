/*
 * Lets a property grid show an OpticsQuantified value as an expandable entry with the fixed label
 * "Optics". CanConvertTo reports string as supported. Any other value, or any target type other
 * than string, is passed to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Rendario.Common.Metadata
{
    public class OpticsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if(destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is OpticsQuantified)
            {
                return "Optics";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
