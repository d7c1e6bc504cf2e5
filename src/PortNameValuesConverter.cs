namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="GisQuantified.PortName"/>; typed text is still accepted.
    /// </summary>
    public class PortNameValuesConverter : ValuesConverter<PortNameValuesConverter>
    {
    }
}
