/*
 * Quantified form of IAcquisition; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IAcquisitionQuantified : IAcquisition
    {
    }
}
