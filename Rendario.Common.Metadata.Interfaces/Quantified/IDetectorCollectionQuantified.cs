/*
 * Serves as both an IDetector list and an IDetectorQuantified list, so both list contracts must be
 * implemented.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IDetectorCollectionQuantified : IDetectorCollection, System.Collections.Generic.IList<IDetectorQuantified>
    {
    }
}
