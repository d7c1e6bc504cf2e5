namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="GasQuantified.GasType"/>; typed text is still accepted.
    /// </summary>
    public class GasTypeValuesConverter : ValuesConverter<GasTypeValuesConverter>
    {
    }
}
