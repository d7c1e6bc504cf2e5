/*
 * One gas entry with a nullable crucible temperature.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IGas
    {
        double? CrucibleTemperature { get; set; }
    }
}
