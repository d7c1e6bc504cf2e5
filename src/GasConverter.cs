using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Rendario.Common.Metadata.Interfaces.Quantified;
using System.Collections;

namespace Rendario.Common.Metadata
{
	/// <summary>
	/// Converter that handles the Gas element of a GasQuantified instance, made up of the
	/// gas type and the crucible temperature. This Converter does not support Conversion from
	/// a string since this class could not be provided a single string without loosing any information.
	/// </summary>
	public class GasConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Gets a value indicating whether this converter can convert an object in the
		/// given source type to the native type of the converter.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="destinationType">Describes an instance <see cref="System.Type"/> containing information about the Type being converted.</param>
		/// <returns><b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Advertising InstanceDescriptor lets designer serialization rebuild a GasQuantified
			// through its two-argument constructor instead of setting properties one by one.
			return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the object to the type of this converter.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="culture">The culture into which <paramref name="value"/> will be converted.</param>
		/// <param name="value">The <see cref="System.Object"/> to convert to the type of this converter.</param>
		/// <param name="destinationType">Describes an instance <see cref="System.Type"/> containing information about the Type being converted.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="destinationType"/> is null.</exception>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo
			culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}

			// Only GasQuantified values get the custom string and constructor forms; anything
			// else, including null, falls through to the base converter.
			GasQuantified gas = value as GasQuantified;

			if ( gas != null )
			{
				if (destinationType == typeof(string))
				{
					// A missing or NaN crucible temperature counts as unset, so the grid shows
					// only the gas, for example "Gas: Ar" with no bracketed part.
					if (gas.CrucibleTemperature != null && !double.IsNaN((double) gas.CrucibleTemperature))
					{
						return string.Format("Gas: {0} ({1})", gas.GasType, gas.CrucibleTemperature);
					}

					return string.Format("Gas: {0}", gas.GasType);

				}

				if (destinationType == typeof(InstanceDescriptor))
				{
					// The constructor is looked up by exact parameter types (string, Temperature).
					// If that signature changes, the lookup returns null and the base converter is
					// used.
					ConstructorInfo ci = typeof(GasQuantified).GetConstructor(new Type[] { typeof(string), typeof(Quantities.Temperature) });

					if (ci != null)
					{
						// The arguments must follow the constructor's parameter order: gas type
						// first, then crucible temperature.
						return new InstanceDescriptor(ci, new IComparable[] { gas.GasType, gas.CrucibleTemperature });
					}
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Determines if the given type is convertable into a GasQuantified
		/// </summary>
		/// <param name="context">Context for the conversion</param>
		/// <param name="sourceType">Type attepmting to convert</param>
		/// <returns>False</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// No type is accepted, so the grid cannot parse a typed string. Edits go through the
			// expanded child properties and CreateInstance.
			return false;
		}

		/// <summary>
		/// Converts the given value to the type of this converter.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <param name="propertyValues">A dictionary of new property values.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="propertyValues"/> is null.</exception>
		/// <returns>An <see cref="System.Object"/> representing the given value, or null if the object cannot be created.</returns>
		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			if (propertyValues == null)
			{
				throw new ArgumentNullException("propertyValues");
			}

			// These keys must match the property names listed in GetProperties. A value of the
			// wrong type makes the cast below throw.
			object gasType = propertyValues["GasType"];
			object crucibleTemperature = propertyValues["CrucibleTemperature"];

			return new GasQuantified((string)gasType, (Quantities.Temperature) crucibleTemperature );
		}

		/// <summary>
		/// Gets a value indicating whether changing a value on this object requires a call
		/// to <see cref="ExpandableObjectConverter.CreateInstance"/> to create a new value.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <returns>true if changing a property on this object requires a call to <see cref="ExpandableObjectConverter.CreateInstance"/>; otherwise <b>false</b>.</returns>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			// Without a context this is false. It is also false when the object being edited is
			// itself a GasQuantified. Otherwise each child edit makes the grid call CreateInstance
			// to build a new value.
			return context != null && !(context.Instance is GasQuantified);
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
			// Descriptors come from the GasQuantified type, not from the value, so every instance
			// shows the same property set, filtered by the supplied attributes.
			PropertyDescriptorCollection pdc =
					TypeDescriptor.GetProperties(typeof(GasQuantified), attributes);

			// The gas type is listed before the crucible temperature. Any further properties
			// follow in default name order.
			return pdc.Sort(new[] {"GasType",  "CrucibleTemperature"});
		}

		/// <summary>
		/// Determines if this object supports properties.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that
		/// provides a format context.</param>
		/// <returns>True, since this object supports properties.</returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

	}
}
