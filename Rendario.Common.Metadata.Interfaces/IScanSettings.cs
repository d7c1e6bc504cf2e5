/*
 * Scan timing and geometry: nullable times, a rotation, and a nullable integer rectangle for the
 * scan area.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IScanSettings
    {
        double? AcquisitionTime { get; set; }
        double? DwellTime { get; set; }
        double? FrameTime { get; set; }
        double? LineTime { get; set; }
        System.Drawing.Rectangle? ScanArea { get; set; }
        double? ScanRotation { get; set; }
    }
}
