/*
 * Serves as both an IGis list and an IGisQuantified list.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IGasInjectionSystemCollectionQuantified : IGasInjectionSystemCollection, System.Collections.Generic.IList<IGisQuantified>
    {
    }
}
