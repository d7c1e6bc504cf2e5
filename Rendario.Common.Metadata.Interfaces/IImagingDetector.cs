/*
 * Imaging detector settings extending IDetector. Binning, ExposureTime and ReadoutArea are
 * non-nullable, so they always carry a value; the remaining values are nullable.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IImagingDetector : IDetector
    {
        System.Drawing.Point Binning { get; set; }
        double ExposureTime { get; set; }
        double? ExposureTime2 { get; set; }
        double? Gain { get; set; }
        double? PreExposureTime { get; set; }
        System.Drawing.Rectangle ReadoutArea { get; set; }
        double? PreExposurePauseTime { get; set; }
        System.Windows.Point? ScintillatorPixelSize { get; set; }
    }
}
