/*
 * Redeclares all twelve IMetadata sections with new, using their quantified types. Callers that
 * hold an IMetadataQuantified get the quantified types, while callers that go through IMetadata
 * see the base section types. An implementer must supply both sets of properties, usually keeping
 * them on shared storage so the two views agree.
 */
namespace Rendario.Common.Metadata.Interfaces.Quantified
{
    public interface IMetadataQuantified : IMetadata
    {
        new IAcquisitionQuantified Acquisition { get; set; }
        new IEnergyFilterSettingsQuantified EnergyFilterSettings { get; set; }
        new IOpticsQuantified Optics { get; set; }
        new IScanSettingsQuantified ScanSettings { get; set; }
        new IStageSettingsQuantified StageSettings { get; set; }
        new IVacuumPropertiesQuantified VacuumProperties { get; set; }
        new IBinaryResultQuantified BinaryResult { get; set; }
        new ICoreQuantified Core { get; set; }
        new IDetectorCollectionQuantified Detectors { get; set; }
        new IGasInjectionSystemCollectionQuantified GasInjectionSystems { get; set; }
        new IInstrumentQuantified Instrument { get; set; }
        new ISampleQuantified Sample { get; set; }
    }
}
