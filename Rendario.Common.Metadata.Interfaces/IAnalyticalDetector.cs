/*
 * Analytical detector settings extending IDetector; every value is nullable, so any may stay
 * unset, and Binning is a nullable integer pair, unlike the non-nullable Binning of
 * IImagingDetector.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IAnalyticalDetector : IDetector
    {
        double? AzimuthAngle { get; set; }
        System.Drawing.Point? Binning { get; set; }
        double? CollectionAngle { get; set; }
        double? Dispersion { get; set; }
        double? ElevationAngle { get; set; }
        double? InputCountRate { get; set; }
        double? LiveTime { get; set; }
        double? MixContribution { get; set; }
        double? OutputCountRate { get; set; }
        double? PulseProcessTime { get; set; }
        double? RealTime { get; set; }
        double? OffsetEnergy { get; set; }
        double? ElectronicsNoise { get; set; }
    }
}
