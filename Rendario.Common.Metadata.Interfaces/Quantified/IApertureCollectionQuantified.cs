/*
 * Must be implemented both as a list of IAperture and as a list of IApertureQuantified, so an
 * implementer needs two indexers and two enumerators.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IApertureCollectionQuantified : IApertureCollection, System.Collections.Generic.IList<IApertureQuantified>
    {
    }
}
