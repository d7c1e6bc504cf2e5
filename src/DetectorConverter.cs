using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Gives each of the three detector kinds a fixed label in property editors ("Imaging
    /// Detector", "Analytical Detector", "Scanning Detector"). The base converter still expands
    /// their members.
    /// </summary>
    public class DetectorConverter : ExpandableObjectConverter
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
            // The label names the kind of detector only; its name and type are in the row's
            // description (DetectorCollectionPropertyDescriptor). Any other value, or any other
            // target type, uses the base conversion.
            if (destinationType == typeof(string))
            {
                if (value is ImagingDetectorQuantified)
                    return "Imaging Detector";
                if (value is AnalyticalDetectorQuantified)
                    return "Analytical Detector";
                if (value is ScanningDetectorQuantified)
                    return "Scanning Detector";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
