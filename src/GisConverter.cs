using System;
using System.ComponentModel;
using System.Globalization;

namespace Rendario.Common.Metadata
{
    ///<summary>
    ///Converts the <see cref="GisQuantified"/> to a string.
    ///</summary>
    public class GisConverter : ExpandableObjectConverter
    {
        ///<summary>
        ///Converts the <see cref="GisQuantified"/> to a string.
        ///</summary>
        ///<param name="context">Ignored.</param>
        ///<param name="destinationType">If this is <see cref="String"/> this method will proceed, otherwise the base method will be called.</param>
        ///<returns>True if the destination type is <see cref="String"/>, otherwise the base method is called.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is always reported as convertible, so the grid shows a one-line summary while
            // ExpandableObjectConverter still supplies the child properties.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        ///<summary>
        ///Converts a <see cref="GisQuantified"/> to a string.
        ///</summary>
        ///<param name="context">Ignored.</param>
        ///<param name="culture">Ignored.</param>
        ///<param name="value">If this is a <see cref="GisQuantified"/>, it is converted to a string, otherwise the base method is called.</param>
        ///<param name="destinationType">Ignored.</param>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Anything that is not a GisQuantified going to a string falls through to the base
            // conversion.
            if (destinationType == typeof(string) && value is GisQuantified)
            {
                var item = (GisQuantified)value;
                // Unlike the descriptor's DisplayName, the number comes first here, e.g.
                // "GasInjectionSystem: 2 : Pt". Null or int.MinValue means the number is unset.
                if (ShouldSerializeHelpers.ShouldSerialize(item.PortNumber))
                    return "GasInjectionSystem: " + item.PortNumber + (!string.IsNullOrEmpty(item.PortName) ? " : " + item.PortName : string.Empty);
                // Without a number, the name alone is shown, or just "GasInjectionSystem" when the
                // name is empty too.
                return string.IsNullOrEmpty(item.PortName) ? "GasInjectionSystem" : ("GasInjectionSystem: " + item.PortName);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
