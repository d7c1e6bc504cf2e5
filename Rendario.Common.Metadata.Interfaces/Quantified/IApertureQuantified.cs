/*
 * Quantified form of IAperture; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IApertureQuantified : IAperture
    {
    }
}
