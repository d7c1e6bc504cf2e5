namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="OpticsQuantified.IlluminationType"/>; typed text is still accepted.
    /// </summary>
    public class IlluminationTypeValuesConverter : ValuesConverter<IlluminationTypeValuesConverter>
    {
    }
}
