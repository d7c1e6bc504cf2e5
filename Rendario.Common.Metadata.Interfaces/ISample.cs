/*
 * Marker interface with no members; IMetadata exposes it as Sample.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface ISample
    {
    }
}
