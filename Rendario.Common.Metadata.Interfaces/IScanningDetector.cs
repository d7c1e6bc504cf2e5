/*
 * Scanning detector settings as nullable doubles, plus a nullable Range for the collection angles.
 * AngularRange converts implicitly to that Range, and an unset angle there becomes NaN.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IScanningDetector : IDetector
    {
        double? ConverterElectrodeVoltage { get; set; }
        double? EnhancedGain { get; set; }
        double? FrontEndVoltage { get; set; }
        double? Gain { get; set; }
        double? GridVoltage { get; set; }
        double? MixContribution { get; set; }
        double? Offset { get; set; }
        double? ScintillatorVoltage { get; set; }
        double? SuctionTubeVoltage { get; set; }
        Range? CollectionAngleRange { get; set; }
    }
}
