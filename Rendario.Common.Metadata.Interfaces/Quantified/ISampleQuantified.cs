/*
 * Quantified form of ISample; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface ISampleQuantified : ISample
    {
    }
}
