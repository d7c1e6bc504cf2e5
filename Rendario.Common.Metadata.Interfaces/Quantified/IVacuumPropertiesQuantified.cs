/*
 * Quantified form of IVacuumProperties; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IVacuumPropertiesQuantified : IVacuumProperties
    {
    }
}
