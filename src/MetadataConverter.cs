using System.ComponentModel;
using Rendario.Common.Metadata.Interfaces.Quantified;
using System;
using System.Globalization;

namespace Rendario.Common.Metadata
{
	/// <summary>
	///  Type converter that shows only the high level sections in the 
	///  property grid and allows the user to expand those sections to obtain
	///  the sub properties. For a little more flexiblity in the sort order and sub
	///  section properties see the <see cref="MetadataGridConverter"/> type converter.
	/// </summary>
	/// <seealso cref="MetadataGridConverter"/>
	public class MetadataConverter : ExpandableObjectConverter
	{
		/// <summary>  
		/// Determines if the converter can convert an object to the given destination type.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="destinationType">A <see cref="System.Type"/> that represents the type you want to convert to</param>
		/// <returns>True if this converter can perform the conversion to the the given destination type; otherwise false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// String is claimed for every value, but only MetadataQuantified gets the fixed label.
			// Other values are passed to the base converter.
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts a given value object to the specified type.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="culture">The culture into which <paramref name="value"/> will be converted.</param>
		/// <param name="value">The <see cref="System.Object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="System.Type"/> to convret <paramref name="value"/> to.</param>
		/// <returns>The converted object.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object
			value, Type destinationType)
		{
			// The collapsed row shows a constant label whatever the metadata contains, so the
			// sections themselves have to be expanded to see the values.
			if (destinationType == typeof(string) && value is MetadataQuantified)
			{
				return "MetadataQuantified";
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Gets a collection of properties for this type.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="value">Object to get properties for. </param>
		/// <param name="attributes">An collection of attributes that describe the properties. This parameter is not used (<b>null</b> is passed) in this converter.</param>
		/// <returns>A <see cref="System.ComponentModel.PropertyDescriptorCollection"/> containing the properties.</returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object
			value, Attribute[] attributes)
		{
			// Properties are taken from the value through the base converter, so a subclass's
			// extra sections also appear.
			PropertyDescriptorCollection pdc = 
				base.GetProperties(context, value, attributes);

			// The sections are shown in this fixed order. Names with no matching property are
			// skipped. Properties not named here come after the listed ones in default name order.
			return pdc.Sort(new[] {"Core", "Instrument", "Acquisition", "Optics", "EnergyFilterSettings", "StageSettings", "ScanSettings", "VacuumProperties",  "Detectors",  "GasInjectionSystems",   "BinaryResult",  "Sample",  "Labels" });
		}
	}
}
