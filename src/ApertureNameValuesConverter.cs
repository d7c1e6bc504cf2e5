namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="ApertureQuantified.Name"/>; typed text is still accepted.
    /// </summary>
    public class ApertureNameValuesConverter : ValuesConverter<ApertureNameValuesConverter>
    {
    }
}
