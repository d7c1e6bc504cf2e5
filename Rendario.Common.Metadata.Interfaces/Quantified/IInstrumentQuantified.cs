/*
 * Quantified form of IInstrument; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IInstrumentQuantified : IInstrument
    {
    }
}
