/*
 * Marker interface with no members; IMetadata exposes it as Instrument.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IInstrument
    {
    }
}
