/*
 * Marker interface with no members; IMetadata exposes it as its Acquisition section.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IAcquisition
    {
    }
}
