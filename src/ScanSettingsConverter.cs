/*
 * Gives ScanSettingsQuantified, which names this converter in its TypeConverter attribute, an
 * expandable property-grid entry whose collapsed text is "Scan Settings". CanConvertTo reports
 * string as supported. Any other value or target type is passed to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    public class ScanSettingsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                 System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ScanSettingsQuantified)
            {
                return "Scan Settings";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
