/*
 * Lets a property grid show an ApertureCollection as one foldable row. The row text gives the item
 * count, and expanding the row lists one ApertureCollectionPropertyDescriptor per item. No source
 * type converts back into a collection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Converter to support foldable ApertureCollection
    /// </summary>
    /// <seealso cref="System.ComponentModel.ExpandableObjectConverter" />
    public class ApertureCollectionConverter : ExpandableObjectConverter
    {
        
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is accepted explicitly so that the branch in ConvertTo below is reached.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ApertureCollection)
            {
                ApertureCollection collection = (ApertureCollection)value;
                // For three items the row reads "Aperture Collection (3)". Any other value or
                // target type falls through to the base converter.
                return "Aperture Collection (" + collection.Count + ")";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <inheritdoc />
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
            // A null value yields no child rows. A non-null value that is not an
            // ApertureCollection throws InvalidCastException at the casts below.
            if (value == null) { return pds; }
            // Count is read when the rows are built, and each descriptor keeps the collection and
            // its own index, so three items give rows 0, 1 and 2.
            for (int i = 0; i < ((ApertureCollection)value).Count; i++)
            {
                pds.Add(new ApertureCollectionPropertyDescriptor((ApertureCollection)value, i));
            }
            return pds;
        }
    }
}
