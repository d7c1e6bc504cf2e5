namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="StageSettingsQuantified.HolderType"/>; typed text is still accepted.
    /// </summary>
    public class HolderTypeValuesConverter : ValuesConverter<HolderTypeValuesConverter>
    {
    }
}
