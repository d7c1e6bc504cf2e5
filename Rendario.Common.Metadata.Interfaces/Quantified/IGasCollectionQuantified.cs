/*
 * Serves as both an IGas list and an IGasQuantified list.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IGasCollectionQuantified : IGasCollection, System.Collections.Generic.IList<IGasQuantified>
    {
    }
}
