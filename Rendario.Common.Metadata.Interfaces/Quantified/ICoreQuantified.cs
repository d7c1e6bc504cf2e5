/*
 * Quantified form of ICore; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface ICoreQuantified : ICore
    {
    }
}
