namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="DetectorQuantified.DetectorName"/>; typed text is still accepted.
    /// </summary>
    public class DetectorNameValuesConverter : ValuesConverter<DetectorNameValuesConverter>
    {
    }
}
