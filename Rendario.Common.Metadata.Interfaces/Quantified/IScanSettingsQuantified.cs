/*
 * Quantified form of IScanSettings; it adds no members.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IScanSettingsQuantified : IScanSettings
    {
    }
}
