/*
 * Quantified form of IStageSettings; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IStageSettingsQuantified : IStageSettings
    {
    }
}
