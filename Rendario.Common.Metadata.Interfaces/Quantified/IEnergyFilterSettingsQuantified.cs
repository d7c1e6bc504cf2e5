/*
 * Quantified form of IEnergyFilterSettings; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IEnergyFilterSettingsQuantified : IEnergyFilterSettings
    {
    }
}
