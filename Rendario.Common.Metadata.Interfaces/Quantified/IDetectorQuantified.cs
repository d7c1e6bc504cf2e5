/*
 * Quantified form of IDetector; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IDetectorQuantified : IDetector
    {
    }
}
