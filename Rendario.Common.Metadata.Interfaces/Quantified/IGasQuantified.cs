/*
 * Quantified form of IGas; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IGasQuantified : IGas
    {
    }
}
