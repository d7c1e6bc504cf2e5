namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Offers the values set in <see cref="ValuesConverter{TConverter}.Values"/> for
    /// <see cref="ScanningDetectorQuantified.Signal"/>; typed text is still accepted.
    /// </summary>
    public class SignalValuesConverter : ValuesConverter<SignalValuesConverter>
    {
    }
}
