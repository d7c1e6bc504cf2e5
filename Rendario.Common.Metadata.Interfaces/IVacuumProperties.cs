/*
 * Six nullable pressures, one each for the columns, the sources, the projection chamber and the
 * sample.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IVacuumProperties
    {
        double? ElectronColumnPressure { get; set; }
        double? ElectronSourcePressure { get; set; }
        double? IonColumnPressure { get; set; }
        double? IonSourcePressure { get; set; }
        double? ProjectionChamberPressure { get; set; }
        double? SamplePressure { get; set; }
    }
}
