/*
 * Joins IScanningDetector with IDetectorQuantified; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IScanningDetectorQuantified : IScanningDetector, IDetectorQuantified
    {
    }
}
