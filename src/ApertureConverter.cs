using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Converter to support foldable Aperture
    /// </summary>
    public class ApertureConverter : ExpandableObjectConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
        /// <param name="sourceType">A <see cref="T:System.Type" /> that represents the type you want to convert from. </param>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Nothing is parsed from text; edits go through the expanded child properties.
            return false;
        }

        /// <inheritdoc />
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
        /// <param name="destinationType">A <see cref="T:System.Type" /> that represents the type you wish to convert to. </param>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // A string conversion is what the collapsed row shows.
            return destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ApertureQuantified)
            {
                ApertureQuantified aperture = value as ApertureQuantified;
                // Only Type appears here, not Number or Name. A set Type prints its enum name,
                // e.g. "Aperture: " plus that name; an unset Type gives "Aperture".
                return aperture.Type == null ? "Aperture" : "Aperture: " + aperture.Type.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <inheritdoc />
        /// <summary>
        /// Returns a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> with the properties that are exposed for this data type, or null if there are no properties.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
        /// <param name="value">An <see cref="T:System.Object" /> that specifies the type of array for which to get properties. </param>
        /// <param name="attributes">An array of <see cref="T:System.Attribute" /> objects to use as a filter. This can be null. </param>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {

            // The base converter supplies the properties. Sort with a name list puts those names
            // first in the listed order and every other property after them, sorted by name. A
            // renamed or added property needs to be entered in this list to keep its place.
            PropertyDescriptorCollection propertyDescriptorCollection = base.GetProperties(context, value, attributes);
            return propertyDescriptorCollection.Sort(new string[]{
                "Number",
                "Name",
                "Type",
                "Diameter",
                "Index",
                "MechanismType",
                "PositionOffset"});
        }
    }
}
