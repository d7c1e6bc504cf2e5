using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Gives CoreQuantified the fixed label "Core" in property editors. The base converter still
    /// expands its members.
    /// </summary>
    public class CoreConverter : ExpandableObjectConverter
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
            // Only CoreQuantified values get the label. Other values and other target types use
            // the base conversion.
            if (destinationType == typeof(string) && value is CoreQuantified)
            {
                return "Core";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
