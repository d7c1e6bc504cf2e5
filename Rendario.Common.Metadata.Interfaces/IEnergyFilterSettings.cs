/*
 * Energy filter settings as five nullable doubles: voltages, a slit width, an energy shift and an
 * aperture diameter, each of which may stay unset.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IEnergyFilterSettings
    {
        double? AccelerationVoltageOffset { get; set; }
        double? DriftTubeVoltage { get; set; }
        double? EnergySelectionSlitWidth { get; set; }
        double? EnergyShift { get; set; }
        double? EntranceApertureDiameter { get; set; }
    }
}
