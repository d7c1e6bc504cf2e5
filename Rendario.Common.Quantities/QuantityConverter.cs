using System;
using System.ComponentModel;
using System.Globalization;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Shows a quantity or ratio in a property grid as its number (with the unit), and turns typed
    /// text back into the property's own type. The text may end with the unit; empty text clears
    /// the property, and an unset value shows as empty text.
    /// </summary>
    public class QuantityConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null) return base.ConvertFrom(context, culture, value);
            text = text.Trim();
            if (text.Length == 0) return null;

            // The type to build is the property's; without one there is nothing to build.
            var type = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null;
            if (type == null || type.IsAbstract) throw new NotSupportedException("The quantity type to create is not known.");

            // Only the type's own unit may follow the number; any other text, a prefixed unit
            // such as "kV" included, fails to parse.
            var unset = Activator.CreateInstance(type) as Quantity;
            if (unset != null && text.EndsWith(unset.Unit, StringComparison.Ordinal)) text = text.Substring(0, text.Length - unset.Unit.Length);
            return Activator.CreateInstance(type, double.Parse(text.Trim(), NumberStyles.Float, culture ?? CultureInfo.CurrentCulture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                var quantity = value as Quantity;
                if (quantity != null) return double.IsNaN(quantity.Value) ? string.Empty : quantity.Value.ToString(culture ?? CultureInfo.CurrentCulture) + " " + quantity.Unit;
                var ratio = value as RatioBase;
                if (ratio != null) return double.IsNaN(ratio.Value) ? string.Empty : ratio.Value.ToString(culture ?? CultureInfo.CurrentCulture);
                if (value == null) return string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
