/*
 * Electron and ion optics settings. Scalar values are nullable doubles; beam shift and tilt, image
 * shift, fields of view, steering and the stigmators are nullable pairs of doubles. Apertures is
 * the only nested collection, and IOpticsQuantified redeclares it. Because every value is
 * nullable, an implementation may leave any subset unset.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IOptics
    {
        /// <summary>
        /// Nested list of apertures; IOpticsQuantified hides it with a quantified collection
        /// through new.
        /// </summary>
        IApertureCollection Apertures { get; set; }
        double? AccelerationVoltage { get; set; }
        double? BeamConvergence { get; set; }
        double? BeamCurrent { get; set; }
        double? BeamCurrentSelected { get; set; }
        double? BeamDiameter { get; set; }
        System.Windows.Point? BeamShift { get; set; }
        System.Windows.Point? BeamTilt { get; set; }
        double? CameraLength { get; set; }
        double? DecelerationVoltage { get; set; }
        double? Defocus { get; set; }
        double? EmissionCurrent { get; set; }
        double? EucentricWorkingDistance { get; set; }
        double? ExtractorVoltage { get; set; }
        double? FibL1Voltage { get; set; }
        double? FibL2Voltage { get; set; }
        double? FibL0Voltage { get; set; }
        System.Windows.Point? FibSteering { get; set; }
        double? Focus { get; set; }
        System.Windows.Point? FullScanFieldOfView { get; set; }
        System.Windows.Point? ImageShift { get; set; }
        double? LastMeasuredScreenCurrent { get; set; }
        double? STEMFocus { get; set; }
        double? SamplePreTiltAngle { get; set; }
        System.Windows.Point? ScanFieldOfView { get; set; }
        double? ScreenCurrent { get; set; }
        double? SphericalAberration { get; set; }
        double? SpotSize { get; set; }
        double? WehneltBias { get; set; }
        double? WorkingDistance { get; set; }
        /// <summary>
        /// The four stigmator values, the three here and ObjectiveStigmatorRaw at the end, are all
        /// nullable X/Y pairs.
        /// </summary>
        System.Windows.Point? CondenserStigmatorRaw { get; set; }
        System.Windows.Point? DiffractionStigmatorRaw { get; set; }
        System.Windows.Point? GunStigmatorRaw { get; set; }
        /// <summary>
        /// The lens intensities that follow are independent nullable scalars, one for each lens.
        /// </summary>
        double? C2LensIntensity { get; set; }
        double? C3LensIntensity { get; set; }
        double? C1LensIntensity { get; set; }
        double? ObjectiveLensIntensity { get; set; }
        double? IntermediateLensIntensity { get; set; }
        double? DiffractionLensIntensity { get; set; }
        double? Projector1LensIntensity { get; set; }
        double? Projector2LensIntensity { get; set; }
        double? LorentzLensIntensity { get; set; }
        double? MiniCondenserLensIntensity { get; set; }
        System.Windows.Point? ObjectiveStigmatorRaw { get; set; }
    }
}
