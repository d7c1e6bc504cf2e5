/*
 * Joins IAnalyticalDetector with IDetectorQuantified; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IAnalyticalDetectorQuantified : IAnalyticalDetector, IDetectorQuantified
    {
    }
}
