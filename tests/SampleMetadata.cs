/*
 * Builds one MetadataQuantified with every section filled. That covers core, acquisition, optics
 * with two apertures, energy filter, stage, scan, vacuum, three detectors of different kinds, one
 * gas injection system with two gases, labels, custom properties and custom sections. Small
 * helpers build the repeated pieces: stigmator points, a one-group custom property collection
 * tagged by origin, and a custom section parsed from an XML string. The other tests index into
 * this tree by position and compare against its exact numbers, so changing an order or a value
 * here changes what they assert.
 */
using System;
using System.Drawing;
using System.Xml;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata.Tests
{
    /// <summary>
    /// Test data shared by the serialization, model and validation tests.
    /// </summary>
    public static class SampleMetadata
    {
        /// <summary>
        /// This fixed core Guid lets tests tell a source from a Copy, since Copy gives Core a new
        /// Guid.
        /// </summary>
        public static readonly Guid CoreGuid = new Guid("3f2504e0-4f89-11d3-9a0c-0305e82c3301");

        /// <summary>
        /// A MetadataQuantified with every section filled. Each call builds new objects.
        /// </summary>
        public static MetadataQuantified Full()
        {
            // The core is built first because the MetadataQuantified constructor takes it. The
            // other sections are assigned afterwards through settable properties.
            var metadata = new MetadataQuantified(new CoreQuantified(CoreGuid, new byte[] { 0x00, 0x1f, 0xa0, 0xff }, "Rendario Acquire", "2.1.0.7")
            {
                ParentGuid = new Guid("9a5e3c1d-2b4f-4c6a-8e7d-0f1a2b3c4d5e"), PrivateChecksum = new byte[] { 0xde, 0xad, 0xbe, 0xef },
                FileName = "grid_0042.tif", FileDatetime = new DateTime(2024, 3, 1, 12, 0, 5, DateTimeKind.Utc),
                UserID = "operator1", Comment = "Full sample", ApplicationComputerName = "MICROSCOPE-PC",
            });
            metadata.Acquisition = new AcquisitionQuantified(new DateTime(2024, 3, 1, 11, 59, 0, DateTimeKind.Utc), new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc))
            {
                AcquisitionID = new Guid("b1c2d3e4-f5a6-4b7c-8d9e-0a1b2c3d4e5f"), BeamType = BeamType.Electron, ColumnType = "CM200FEG", SourceType = SourceType.FEG,
            };

            // ModelTests reads this 30000 acceleration voltage and the fourth argument,
            // Stigmator(0.1, 0.2), back as CondenserStigmatorRaw. Every stigmator coordinate stays
            // within ±1, and IlluminationIntensityNormalized 40 lies inside the 0 to 100 range the
            // setter enforces. With a 1000 deceleration voltage, LandingEnergy reads 29000 until a
            // test changes either value.
            metadata.Optics = new OpticsQuantified(new Voltage(30000), new Point<Length>(new Length(1e-6), new Length(-2e-6)), new System.Windows.Point(0.25, -1.5),
                                                   Stigmator(0.1, 0.2), Stigmator(-0.3, 0.4), Stigmator(0.5, -0.6))
            {
                GunStigmatorRaw = Stigmator(0.05, -0.05), DecelerationVoltage = new Voltage(1000), ExtractorVoltage = new Voltage(4200),
                BeamCurrent = new Current(1.5e-10), EmissionCurrent = new Current(2e-6), SpotSize = new Length(3e-9), WorkingDistance = new Length(0.005),
                BeamConvergence = new Angle(0.01), BeamTilt = new Point<Angle>(new Angle(0.001), new Angle(-0.002)),
                ImageShift = new Point<Length>(new Length(5e-7), new Length(6e-7)), ScanFieldOfView = new Point<Length>(new Length(1e-4), new Length(7.5e-5)),
                FibSteering = new Point<Voltage>(new Voltage(1.5), new Voltage(-2.5)), GunShiftRaw = new System.Windows.Point(0.1, 0.2),
                C2LensIntensity = new RatioPlusMinus(0.75), ObjectiveLensIntensity = new RatioExtended(1.25), NominalMagnification = 25000,
                IlluminationIntensityNormalized = 40, SpotIndex = 3, GunLensSetting = 7.5, OperatingMode = OperatingMode.STEM, ProbeMode = ProbeMode.Nanoprobe,
                EFTEMOn = false, OpticalMode = "Immersion",
            };
            // The apertures are added to the collection of the optics object just assigned, so
            // this must come after the Optics assignment. The first aperture uses the longer
            // constructor with a mechanism type and a position, and the second uses the short one.
            metadata.Optics.Apertures.Add(new ApertureQuantified(1, "C2", ApertureType.Circular, new Length(5e-5), 2, ApertureMechanismType.Motorized,
                                                                 new Point<Length>(new Length(1e-6), new Length(2e-6))));
            metadata.Optics.Apertures.Add(new ApertureQuantified(2, "Objective", ApertureType.Rectangular, new Length(3e-5), 1));

            metadata.EnergyFilterSettings = new EnergyFilterSettingsQuantified
            {
                AccelerationVoltageOffset = new Voltage(12.5), DriftTubeVoltage = new Voltage(-3), EnergyShift = new Voltage(0.5), EnergySelectionSlitWidth = new Voltage(10),
                EnergySelectionSlitInserted = true, EntranceApertureDiameter = new Length(2.5e-3), EntranceApertureType = EntranceApertureType.Selectable,
            };
            metadata.StageSettings = new StageSettingsQuantified(new StagePositionQuantified(new Length(1e-3), new Length(-2e-3), new Length(5e-4), new Angle(0.5),
                                                                                             new TiltQuantified(new Angle(0.1), new Angle(-0.2))))
            {
                HolderType = "Double tilt", HolderTemperature = new Temperature(293.15), SampleLoader = "Autoloader",
            };
            metadata.ScanSettings = new ScanSettingsQuantified(new Size(1024, 768), new Angle(0.05))
            {
                DwellTime = new Time(1e-6), LineTime = new Time(1.2e-3), FrameTime = new Time(0.9), AcquisitionTime = new Time(1.8),
                ScanArea = new RectangleI { X = 10, Y = 20, Width = 500, Height = 400 }, MainsLockOn = true, LineIntegrationCount = 2, LineInterlacing = 3,
            };
            metadata.VacuumProperties = new VacuumPropertiesQuantified
            {
                SamplePressure = new Pressure(1e-4), VacuumMode = VacuumMode.HighVacuum, ElectronSourcePressure = new Pressure(1e-8), IonSourcePressure = new Pressure(2e-7),
                ElectronColumnPressure = new Pressure(3e-6), IonColumnPressure = new Pressure(4e-6), ProjectionChamberPressure = new Pressure(5e-5),
            };

            // Detector order matters: tests cast index 0 to imaging, 1 to analytical and 2 to
            // scanning. Each detector gets its own Properties and Sections result, so copy tests
            // can check that the first Label and the first element are duplicated.
            metadata.Detectors.Add(new ImagingDetectorQuantified("Ceta", "CMOS-16M", new PointUInt(2, 2), new RectangleI { Width = 2048, Height = 2048 }, new Time(0.5),
                                                                  new ShutterCollection { "PreSpecimen", "PostSpecimen" }, DarkGainCorrectionType.DarkGain)
            {
                Inserted = true, Enabled = true, ExposureMode = ExposureMode.Dual, Gain = new Magnitude(3), ExposureTime2 = new Time(0.25),
                PreExposureTime = new Time(0.1), PreExposurePauseTime = new Time(0.05), PostMagnification = 1.5,
                ScintillatorPixelSize = new Point<Length>(new Length(1.4e-5), new Length(1.5e-5)),
                CustomProperties = Properties("camera"), CustomSections = Sections("<Camera model=\"Ceta\"><Mode>Linear</Mode></Camera>"),
            });
            // Enabled false gives the detectors the sequence true, false, true that the copy test
            // expects. Binning (4, 1) is read back as a Point through IAnalyticalDetector.
            metadata.Detectors.Add(new AnalyticalDetectorQuantified("EDS", "SDD-100", new ElectronVolt(10))
            {
                Inserted = true, Enabled = false, CollectionAngle = new SolidAngle(0.7), AzimuthAngle = new Angle(0.8), ElevationAngle = new Angle(0.6),
                MixContribution = new RatioPlusMinus(0.5), PulseProcessTime = new Time(2e-6), RealTime = new Time(10), LiveTime = new Time(9.5),
                InputCountRate = new Frequency(50000), OutputCountRate = new Frequency(42000), Binning = new PointUInt(4, 1), ShutterState = ShutterState.Open,
                OffsetEnergy = new Voltage(-5), ElectronicsNoise = new ElectronVolt(45), Shutters = new ShutterCollection { "Detector" },
                CustomProperties = Properties("spectrometer"), CustomSections = Sections("<Spectrum channels=\"4096\"/>"),
            });
            // ContrastNormalized 45.5 and BrightnessNormalized 52 sit inside the 0 to 100 range,
            // and the angular range's 0.02 start is what the scanning view reads.
            metadata.Detectors.Add(new ScanningDetectorQuantified("ETD", "Everhart-Thornley", new Magnitude(12), new Voltage(-0.5))
            {
                Inserted = false, Enabled = true, MixContribution = new RatioPlusMinus(1), Signal = "SE", Segments = "+A+B-C-D", EnhancedGain = new Magnitude(2),
                GridVoltage = new Voltage(250), SuctionTubeVoltage = new Voltage(100), FrontEndVoltage = new Voltage(12), ConverterElectrodeVoltage = new Voltage(-150),
                ScintillatorVoltage = new Voltage(10000), ContrastNormalized = 45.5, BrightnessNormalized = 52,
                CollectionAngleRange = new AngularRange { Begin = new Angle(0.02), End = new Angle(0.1) },
                CustomProperties = Properties("scan"), CustomSections = Sections("<Segments><Segment>A</Segment><Segment>B</Segment></Segments>"),
            });

            // Gases[0] must stay "Pt", because the copy test changes a copy's first gas and
            // expects the source's to read "Pt".
            metadata.GasInjectionSystems.Add(new GisQuantified(2, "Pt", NeedleState.Inserted)
            {
                HeaterOn = true, GasFlowOn = false, NeedleTemperature = new Temperature(330),
                Gases = new GasCollection { new GasQuantified("Pt", new Temperature(320)), new GasQuantified("W", new Temperature(340)) },
                CustomProperties = Properties("gis"), CustomSections = Sections("<Valve open=\"false\"/>"),
            });
            metadata.Labels.Add(new Label { Name = "Project", Value = "Catalyst" });
            metadata.Labels.Add(new Label { Name = "Sample", Value = "Pt/C" });
            metadata.CustomProperties = Properties("application");
            metadata.CustomSections = Sections("<Recipe name=\"overnight\"><Step>1</Step><Step>2</Step></Recipe>");
            return metadata;
        }

        /// <summary>
        /// Wraps two doubles as RatioPlusMinus coordinates, the stored form that the IOptics
        /// stigmator views convert back into a WPoint.
        /// </summary>
        private static PointRatioPlusMinus Stigmator(double x, double y)
        {
            return new PointRatioPlusMinus(new RatioPlusMinus(x), new RatioPlusMinus(y));
        }

        /// <summary>
        /// Returns a new collection with one group whose two labels are prefixed with origin. Each
        /// owner therefore gets its own Label instances, and its entries can be told apart from the
        /// others'.
        /// </summary>
        private static CustomPropertyCollectionCollection Properties(string origin)
        {
            var group = new CustomPropertyCollection { Comment = "Read at acquisition", Origin = origin };
            group.Properties.Add(new Label { Name = origin + ".Mode", Value = "Auto" });
            group.Properties.Add(new Label { Name = origin + ".Level", Value = "3" });
            return new CustomPropertyCollectionCollection { group };
        }

        /// <summary>
        /// Parses the string into a new XmlDocument and keeps only its root element, so no two
        /// owners share an element. LoadXml throws XmlException if the string is not well-formed
        /// XML.
        /// </summary>
        private static CustomSectionCollection Sections(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return new CustomSectionCollection { new CustomSection { Elements = new[] { document.DocumentElement } } };
        }
    }
}
