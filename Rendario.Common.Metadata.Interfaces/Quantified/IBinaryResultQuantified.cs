/*
 * Quantified form of IBinaryResult, implemented by BinaryResultQuantified; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IBinaryResultQuantified : IBinaryResult
    {
    }
}
