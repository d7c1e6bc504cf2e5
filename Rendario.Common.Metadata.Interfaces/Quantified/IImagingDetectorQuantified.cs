/*
 * Joins IImagingDetector with IDetectorQuantified; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IImagingDetectorQuantified : IImagingDetector, IDetectorQuantified
    {
    }
}
