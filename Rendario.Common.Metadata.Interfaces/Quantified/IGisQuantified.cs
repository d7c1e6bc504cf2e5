/*
 * Quantified form of IGis; it hides Gases with the quantified gas collection.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IGisQuantified : IGis
    {
        new IGasCollectionQuantified Gases { get; set; }
    }
}
