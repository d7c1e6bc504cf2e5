/*
 * Root of the metadata tree, with twelve settable sections. Two of them, Detectors and
 * GasInjectionSystems, are lists; the others are single section objects. IMetadataQuantified
 * redeclares every section with its quantified type.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IMetadata
    {
        IAcquisition Acquisition { get; set; }
        IEnergyFilterSettings EnergyFilterSettings { get; set; }
        IOptics Optics { get; set; }
        IScanSettings ScanSettings { get; set; }
        IStageSettings StageSettings { get; set; }
        IVacuumProperties VacuumProperties { get; set; }
        IBinaryResult BinaryResult { get; set; }
        ICore Core { get; set; }
        IDetectorCollection Detectors { get; set; }
        IGasInjectionSystemCollection GasInjectionSystems { get; set; }
        IInstrument Instrument { get; set; }
        ISample Sample { get; set; }
    }
}
