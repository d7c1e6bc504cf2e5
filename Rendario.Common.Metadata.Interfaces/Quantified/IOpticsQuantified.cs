/*
 * Quantified form of IOptics; it hides Apertures with the quantified collection.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IOpticsQuantified : IOptics
    {
        new IApertureCollectionQuantified Apertures { get; set; }
    }
}
