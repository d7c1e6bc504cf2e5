using System;
using System.ComponentModel;
using System.Globalization;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Shows a DateTime or DateTime? property in property editors as date and time with seconds,
    /// and reads typed text back. Null and DateTime.MinValue mean "unset" (see
    /// ShouldSerializeHelpers) and show as empty text; empty text gives null for a DateTime?
    /// property and DateTime.MinValue for a DateTime property. Used together with
    /// <see cref="DateTimePickerEditor"/>.
    /// </summary>
    public class DateTimePickerConverter : TypeConverter
    {
        /// <inheritdoc />
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <inheritdoc />
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null) { return base.ConvertFrom(context, culture, value); }

            text = text.Trim();
            if (text.Length == 0)
            {
                // A DateTime property can't hold null, so it gets its own unset value.
                Type propertyType = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null;
                return propertyType == typeof(DateTime) ? (object)DateTime.MinValue : null;
            }

            // Text that names its zone (e.g. "2024-03-01T12:00:00Z") keeps that instant. Text
            // without one takes the kind of the value being replaced, so a UTC time stays UTC when
            // it is written to XML.
            DateTime parsed = DateTime.Parse(text, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind);
            return parsed.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(parsed, GetCurrentKind(context)) : parsed;
        }

        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value == null) { return string.Empty; }
                if (value is DateTime)
                {
                    DateTime dateTime = (DateTime)value;
                    // "G" is the culture's short date and long time, e.g. "1/2/2024 10:15:30 AM".
                    return dateTime == DateTime.MinValue ? string.Empty : dateTime.ToString("G", culture ?? CultureInfo.CurrentCulture);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The kind of the value the property holds now; Unspecified when it is unset or can't be
        /// read (no context, or several objects selected at once).
        /// </summary>
        private static DateTimeKind GetCurrentKind(ITypeDescriptorContext context)
        {
            if (context == null || context.PropertyDescriptor == null || context.Instance == null || context.Instance is object[])
            {
                return DateTimeKind.Unspecified;
            }
            object current = context.PropertyDescriptor.GetValue(context.Instance);
            return current is DateTime && (DateTime)current != DateTime.MinValue ? ((DateTime)current).Kind : DateTimeKind.Unspecified;
        }
    }
}
