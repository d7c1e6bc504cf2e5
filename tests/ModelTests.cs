/*
 * Exercises the quantified metadata model. It checks what Clone shares and what Copy rebuilds. It
 * checks how the interface views (IMetadata, IOptics, IDetector and the others) turn plain
 * doubles, points and rectangles into stored quantities and back. It also checks when
 * PropertyChanged fires, which setters reject out-of-range values, and how detector collections
 * and gas injection systems are searched and labelled. Most tests start from
 * SampleMetadata.Full(), which builds a new filled tree on each call, so a test can change it
 * freely. Record hooks several sources into one list so that a test can assert the exact order of
 * notifications across objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;
using Xunit;
using WPoint = System.Windows.Point;

namespace Rendario.Common.Metadata.Tests
{
    public class ModelTests
    {
        // Implements the detector interface but is none of the library's detectors.
        private sealed class Foreign : IDetectorQuantified
        {
        }

        /// <summary>
        /// Adds one handler per source, and each handler appends the raised property name to one
        /// shared list. The returned list therefore keeps the order of notifications across all
        /// sources, and callers may attach more handlers that write to it. Handlers are never
        /// removed, so the list keeps growing while the sources live.
        /// </summary>
        private static List<string> Record(params INotifyPropertyChanged[] sources)
        {
            var names = new List<string>();
            foreach (var source in sources) source.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        /// <summary>
        /// Clone is shallow. The new MetadataQuantified holds the same section objects as the
        /// original, so a change made through clone.Optics shows up in m. Replacing a section on
        /// the clone rebinds only the clone's own reference.
        /// </summary>
        [Fact]
        public void CloneSharesSectionsAndSubscribers()
        {
            var m = SampleMetadata.Full();
            object sender = null;
            m.PropertyChanged += (s, e) => sender = s;
            var clone = (MetadataQuantified)m.Clone();
            // Kept before the clone's Optics is nulled, so the test can check that m still points
            // at the same object afterwards.
            var optics = m.Optics;
            Assert.NotSame(m, clone);
            Assert.Same(m.Detectors, clone.Detectors);
            clone.Optics.AccelerationVoltage = new Voltage(1);
            Assert.Equal(new Voltage(1), m.Optics.AccelerationVoltage);
            clone.Optics = null;
            // The handler was attached to m, yet it receives the clone as sender when clone.Optics
            // is set. The clone therefore carries m's PropertyChanged subscribers with it.
            Assert.Same(clone, sender);
            Assert.Same(optics, m.Optics);
        }

        /// <summary>
        /// Copy is deep. Each call gives Core a new non-empty Guid and leaves the source's CoreGuid
        /// untouched, and the copy takes none of the source's subscribers.
        /// </summary>
        [Fact]
        public void CopyIsIndependentWithTheSameValuesAndANewGuid()
        {
            var m = SampleMetadata.Full();
            var raised = false;
            m.PropertyChanged += (s, e) => raised = true;
            var copy = (MetadataQuantified)m.Copy();
            Assert.NotEqual(SampleMetadata.CoreGuid, copy.Core.Guid);
            Assert.NotEqual(Guid.Empty, copy.Core.Guid);
            Assert.NotEqual(copy.Core.Guid, ((MetadataQuantified)m.Copy()).Core.Guid);
            Assert.Equal(SampleMetadata.CoreGuid, m.Core.Guid);

            // Once the original Guid is put back, the two trees serialize identically, so the Guid
            // is the only value Copy changes.
            copy.Core.Guid = SampleMetadata.CoreGuid;
            Assert.Equal(m.Serialize(), copy.Serialize());
            // Nested items are independent: a gas type changed in the copy leaves the source's
            // first gas as Pt. Nulling the copy's Optics raises nothing on the handler attached to
            // m.
            copy.GasInjectionSystems[0].Gases[0].GasType = "C";
            copy.Optics = null;
            Assert.Equal("Pt", m.GasInjectionSystems[0].Gases[0].GasType);
            Assert.False(raised);
        }

        /// <summary>
        /// The same split holds one level down. Copy on a detector, aperture collection, gas
        /// collection or GIS rebuilds the nested parts, while Clone returns a new object that still
        /// shares them.
        /// </summary>
        [Fact]
        public void ItemCopiesKeepEveryValueAndOwnTheirPartsWhileClonesShare()
        {
            var m = SampleMetadata.Full();
            var d = m.Detectors;
            var imaging = (ImagingDetectorQuantified)d[0];
            var analytical = (AnalyticalDetectorQuantified)d[1];
            var copies = new[] { (DetectorQuantified)imaging.Copy(), (DetectorQuantified)analytical.Copy(), (DetectorQuantified)((ScanningDetectorQuantified)d[2]).Copy() };
            var clones = new[] { (DetectorQuantified)imaging.Clone(), (DetectorQuantified)analytical.Clone(), (DetectorQuantified)((ScanningDetectorQuantified)d[2]).Clone() };
            // The sample detectors carry Enabled values true, false, true, and Copy keeps the
            // explicit false rather than dropping it to null.
            Assert.Equal(new bool?[] { true, false, true }, copies.Select(c => c.Enabled));
            for (var i = 0; i < 3; i++)
            {
                SerializationTests.AssertSameValues(d[i], copies[i], "Detectors[" + i + "]");
                // Copy duplicates even the single Label inside a custom property group and the
                // XmlElement inside a custom section, not just the outer collections.
                Assert.NotSame(d[i].CustomProperties[0].Properties[0], copies[i].CustomProperties[0].Properties[0]);
                Assert.NotSame(d[i].CustomSections[0].Elements[0], copies[i].CustomSections[0].Elements[0]);
                Assert.NotSame(d[i], clones[i]);
                // A detector clone is a new object but holds the very same CustomProperties
                // collection.
                Assert.Same(d[i].CustomProperties, clones[i].CustomProperties);
            }
            // Shutter lists are rebuilt by Copy as well, so editing a copy's shutters cannot reach
            // the source.
            Assert.NotSame(imaging.Shutters, ((ImagingDetectorQuantified)copies[0]).Shutters);
            Assert.NotSame(analytical.Shutters, ((AnalyticalDetectorQuantified)copies[1]).Shutters);

            var apertures = m.Optics.Apertures;
            var apertureCopy = (ApertureCollection)apertures.Copy();
            var apertureClone = (ApertureCollection)apertures.Clone();
            // The cloned aperture collection holds the same aperture objects in the same slots.
            Assert.Same(apertures[1], apertureClone[1]);
            // Writing into the clone's slot 0 leaves the source's slot 0 unchanged, so the clone
            // is a separate list that holds shared items.
            apertureClone[0] = apertures[1];
            Assert.NotSame(apertures[1], apertures[0]);
            Assert.NotSame(apertures[1], apertureCopy[1]);
            SerializationTests.AssertSameValues(apertures, apertureCopy, "Apertures");

            var gis = m.GasInjectionSystems[0];
            var gisCopy = (GisQuantified)gis.Copy();
            var gasClone = (GasCollection)gis.Gases.Clone();
            Assert.Same(gis.Gases[1], gasClone[1]);
            // Gases follow the same pattern: the clone is a separate list of the same gas objects,
            // and Copy makes new gas objects.
            gasClone[0] = gis.Gases[1];
            Assert.NotSame(gis.Gases[1], gis.Gases[0]);
            Assert.NotSame(gis.Gases[1], ((GasCollection)gis.Gases.Copy())[1]);
            // Cloning the GIS shares its whole Gases collection, whereas copying the GIS rebuilds
            // each gas.
            Assert.Same(gis.Gases, ((GisQuantified)gis.Clone()).Gases);
            Assert.NotSame(gis.Gases[0], gisCopy.Gases[0]);
            SerializationTests.AssertSameValues(gis, gisCopy, "Gis");
        }

        [Fact]
        public void OpticsAndStageViewsReadNumbersStoreQuantitiesAndNullClears()
        {
            var m = SampleMetadata.Full();
            var optics = ((IMetadata)m).Optics;
            // Reads go through IMetadata, so the stored Voltage and PointRatioPlusMinus come back
            // as a double and a WPoint. Writes through the view wrap plain values back into Angle,
            // RatioPlusMinus, RatioExtended and Voltage.
            Assert.Equal(30000, optics.AccelerationVoltage);
            Assert.Equal(new WPoint(0.1, 0.2), optics.CondenserStigmatorRaw);
            optics.BeamTilt = new WPoint(0.3, 0.4);
            optics.GunStigmatorRaw = new WPoint(0.7, -0.7);
            optics.ObjectiveLensIntensity = 0.5;
            optics.DecelerationVoltage = 500;
            Assert.Equal(new Point<Angle>(new Angle(0.3), new Angle(0.4)), m.Optics.BeamTilt);
            Assert.Equal(new PointRatioPlusMinus(new RatioPlusMinus(0.7), new RatioPlusMinus(-0.7)), m.Optics.GunStigmatorRaw);
            Assert.Equal(new RatioExtended(0.5), m.Optics.ObjectiveLensIntensity);
            // LandingEnergy is derived rather than set: the sample's 30000 acceleration voltage
            // minus the 500 deceleration voltage just written gives 29500.
            Assert.Equal(new Voltage(29500), m.Optics.LandingEnergy);
            // Writing null through the view clears the stored quantity. With DecelerationVoltage
            // cleared, the derived LandingEnergy also reads null.
            optics.BeamTilt = optics.GunStigmatorRaw = null;
            optics.ObjectiveLensIntensity = optics.DecelerationVoltage = null;
            Assert.True(m.Optics.BeamTilt == null && m.Optics.GunStigmatorRaw == null && m.Optics.ObjectiveLensIntensity == null && m.Optics.LandingEnergy == null);
            Assert.Null(optics.DecelerationVoltage);

            var stage = ((IMetadata)m).StageSettings;
            var p = stage.StagePosition;
            // The stage values come back as the sample's numbers. A StagePosition written through
            // the view is stored as a StagePositionQuantified with each part wrapped in Length,
            // Angle or TiltQuantified.
            Assert.Equal(new[] { 1e-3, -2e-3, 5e-4, 0.5 }, new[] { p.X, p.Y, p.Z, p.Rotation });
            Assert.Equal(new Tilt(0.1, -0.2), p.Tilt);
            stage.StagePosition = new StagePosition(1, 2, 3, 0.25, new Tilt(0.3, -0.4));
            Assert.Equal(new StagePositionQuantified(new Length(1), new Length(2), new Length(3), new Angle(0.25), new TiltQuantified(new Angle(0.3), new Angle(-0.4))),
                         m.StageSettings.StagePosition);
            // A null tilt component stays null in the stored TiltQuantified rather than turning
            // into zero.
            stage.StagePosition = new StagePosition(1, 2, 3, 0.25, new Tilt(null, -0.4));
            Assert.Null(m.StageSettings.StagePosition.Tilt.Value.Alpha);
            // A default StagePosition is stored as an empty quantified position, not as null.
            stage.StagePosition = new StagePosition();
            Assert.True(m.StageSettings.StagePosition.IsEmpty);
        }

        [Fact]
        public void ScanDetectorAndVacuumViews()
        {
            var m = SampleMetadata.Full();
            var view = (IMetadata)m;
            Assert.Equal(new Rectangle(10, 20, 500, 400), view.ScanSettings.ScanArea);
            view.ScanSettings.ScanArea = new Rectangle(1, 2, 3, 4);
            Assert.Equal(new RectangleI { X = 1, Y = 2, Width = 3, Height = 4 }, m.ScanSettings.ScanArea);
            view.ScanSettings.ScanArea = null; // leaves an empty area, not none
            Assert.Equal(Rectangle.Empty, view.ScanSettings.ScanArea);

            var imaging = (IImagingDetector)view.Detectors[0];
            var analytical = (IAnalyticalDetector)view.Detectors[1];
            var scanning = (IScanningDetector)view.Detectors[2];
            // Stored PointUInt binning reads as a System.Drawing.Point, the pixel-size lengths
            // read as a WPoint, and the AngularRange reads as a nullable Range of doubles.
            Assert.Equal(new System.Drawing.Point(2, 2), imaging.Binning);
            Assert.Equal(new WPoint(1.4e-5, 1.5e-5), imaging.ScintillatorPixelSize);
            Assert.Equal(new System.Drawing.Point(4, 1), analytical.Binning);
            Assert.Equal(0.02, scanning.CollectionAngleRange.Value.Begin);
            imaging.Binning = new System.Drawing.Point(8, 4);
            scanning.CollectionAngleRange = new Range { Begin = 0.1, End = 0.2 };
            // Writes convert the other way: a Point becomes a PointUInt, and a Range becomes an
            // AngularRange of Angle values.
            Assert.Equal(new PointUInt(8, 4), ((ImagingDetectorQuantified)m.Detectors[0]).Binning);
            Assert.Equal(new AngularRange { Begin = new Angle(0.1), End = new Angle(0.2) }, ((ScanningDetectorQuantified)m.Detectors[2]).CollectionAngleRange);
            analytical.Binning = null;
            scanning.CollectionAngleRange = null;
            Assert.True(analytical.Binning == null && scanning.CollectionAngleRange == null);

            Assert.Equal(1e-4, view.VacuumProperties.SamplePressure);
            // Zero is a valid pressure and is stored as Pressure(0), unlike null, which clears the
            // value.
            view.VacuumProperties.IonColumnPressure = 0;
            Assert.Equal(new Pressure(0), m.VacuumProperties.IonColumnPressure);
            view.VacuumProperties.SamplePressure = null;
            Assert.Null(m.VacuumProperties.SamplePressure);

            // Unset quantities read as null through every view.
            IScanSettings scan = new ScanSettingsQuantified(new Size(512, 512), null);
            // Each constructor here leaves the listed quantity unset, so the check covers null
            // reads on the aperture, gas, GIS, scan settings and analytical detector views.
            Assert.All(new[] { ((IAperture)new ApertureQuantified()).Diameter, ((IGas)new GasQuantified("Xe")).CrucibleTemperature, ((IGis)new GisQuantified()).NeedleTemperature,
                               scan.DwellTime, scan.ScanRotation, ((IAnalyticalDetector)new AnalyticalDetectorQuantified()).AzimuthAngle }, value => Assert.Null(value));
        }

        /// <summary>
        /// Every assignment in the loop runs twice with equal values, yet each name appears only
        /// once. New but equal Voltage, ShutterCollection, PointUInt and StagePositionQuantified
        /// instances raise nothing on the second pass, so the setters compare by value.
        /// </summary>
        [Fact]
        public void PropertyChangedIsRaisedOncePerRealChange()
        {
            var m = new MetadataQuantified();
            var optics = m.Optics;
            var imaging = new ImagingDetectorQuantified();
            var names = Record(optics, imaging, m.StageSettings);
            var sections = new CustomSectionCollection();
            // m and m.Core feed the same list as the Record sources. Names from the metadata, its
            // core, the optics, the stage settings and the standalone detector therefore
            // interleave in call order.
            m.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            m.Core.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            for (var i = 0; i < 2; i++)
            {
                optics.AccelerationVoltage = new Voltage(5);
                optics.NominalMagnification = 100;
                optics.StigmatorRaw = new WPoint(0.1, 0.2);
                optics.OpticalMode = "Immersion";
                ((IOptics)optics).BeamCurrent = 1e-9;
                imaging.Shutters = new ShutterCollection { "A" };
                imaging.Binning = new PointUInt(2, 2);
                imaging.CustomSections = sections;
                m.StageSettings.StagePosition = new StagePositionQuantified(new Length(1), new Length(2), new Length(3));
                m.Core.Guid = SampleMetadata.CoreGuid;
                m.CustomSections = sections;
                // Assigning the section m already holds raises nothing, so Optics does not appear
                // until it is set to null after the loop.
                m.Optics = optics;
            }
            optics.AccelerationVoltage = new Voltage(6);
            m.Optics = null;
            // CustomSections is listed twice because imaging and m each raise it once. No section
            // change appears a second time under m's own handler, so m does not re-raise its
            // sections' notifications.
            Assert.Equal(new[]
                         {
                             "AccelerationVoltage", "NominalMagnification", "StigmatorRaw", "OpticalMode", "BeamCurrent", "Shutters", "Binning", "CustomSections",
                             "StagePosition", "Guid", "CustomSections", "AccelerationVoltage", "Optics"
                         }, names);
        }

        /// <summary>
        /// Setters validate before they store. A rejected value throws ArgumentOutOfRangeException
        /// with ParamName "value", keeps the old value and raises no PropertyChanged.
        /// </summary>
        [Fact]
        public void RangeRulesThrowArgumentOutOfRangeAndRaiseNothing()
        {
            // Boundary values pass: 0 and 100 for the normalized settings, 0 for magnification,
            // and the stigmator corners (-1, 3) and (1, -3).
            var optics = new OpticsQuantified { IlluminationIntensityNormalized = 0, NominalMagnification = 0, StigmatorRaw = new WPoint(-1, 3) };
            var detector = new ScanningDetectorQuantified { ContrastNormalized = 0, BrightnessNormalized = 100 };
            optics.IlluminationIntensityNormalized = 100;
            optics.StigmatorRaw = new WPoint(1, -3);
            // Recording starts after the valid boundary writes, so names holds only what comes
            // after.
            var names = Record(optics, detector);

            Assert.Equal("value", Assert.Throws<ArgumentOutOfRangeException>(() => optics.IlluminationIntensityNormalized = 100.1).ParamName);
            Assert.Throws<ArgumentOutOfRangeException>(() => optics.IlluminationIntensityNormalized = -0.1);
            Assert.Equal(100, optics.IlluminationIntensityNormalized);
            // The stigmator limits are ±1 on X and ±3 on Y, and stepping 0.01 past any edge
            // throws.
            foreach (var stigmator in new[] { new WPoint(1.01, 0), new WPoint(-1.01, 0), new WPoint(0, 3.01), new WPoint(0, -3.01) })
                Assert.Throws<ArgumentOutOfRangeException>(() => optics.StigmatorRaw = stigmator);
            Assert.Equal(new WPoint(1, -3), optics.StigmatorRaw);
            Assert.Throws<ArgumentOutOfRangeException>(() => optics.NominalMagnification = -1);
            Assert.Equal(0, optics.NominalMagnification);

            Assert.Throws<ArgumentOutOfRangeException>(() => detector.ContrastNormalized = 100.5);
            Assert.Throws<ArgumentOutOfRangeException>(() => detector.ContrastNormalized = -0.5);
            Assert.Throws<ArgumentOutOfRangeException>(() => detector.BrightnessNormalized = 100.01);
            Assert.Throws<ArgumentOutOfRangeException>(() => detector.BrightnessNormalized = -0.01);
            Assert.Equal(0, detector.ContrastNormalized);
            Assert.Equal(100, detector.BrightnessNormalized);
            Assert.Empty(names);

            // A chained assignment runs its setters right to left: ContrastNormalized is cleared
            // first, then NominalMagnification, then IlluminationIntensityNormalized. The expected
            // order mirrors this, and null passes every range check.
            optics.IlluminationIntensityNormalized = optics.NominalMagnification = detector.ContrastNormalized = null;
            optics.StigmatorRaw = null;
            Assert.Equal(new[] { "ContrastNormalized", "NominalMagnification", "IlluminationIntensityNormalized", "StigmatorRaw" }, names);
        }

        /// <summary>
        /// Inserting a scanning detector at index 0 pushes the sample detectors to indexes 1 to 3.
        /// The new detector is then the first scanning one, and the imaging and analytical
        /// detectors are found at 1 and 2. A collection that lacks a kind, or is empty, yields null
        /// instead of throwing.
        /// </summary>
        [Fact]
        public void GetFirstDetectorFindsTheFirstOfEachKindOrNull()
        {
            var d = SampleMetadata.Full().Detectors;
            var earlier = new ScanningDetectorQuantified();
            d.Insert(0, earlier);
            Assert.Same(earlier, d.GetFirstScanningDetector());
            Assert.Same(d[1], d.GetFirstImagingDetector());
            Assert.Same(d[2], d.GetFirstAnalyticalDetector());
            var none = new DetectorCollection { new ScanningDetectorQuantified() };
            Assert.Null(none.GetFirstImagingDetector());
            Assert.Null(none.GetFirstAnalyticalDetector());
            Assert.Null(new DetectorCollection().GetFirstScanningDetector());
        }

        /// <summary>
        /// Add, Insert, IndexOf, Contains, CopyTo, the indexer and Remove all act on the same
        /// DetectorCollection through its IList&lt;IDetector&gt; view. An IDetector that is not one
        /// of the library's detector classes throws InvalidCastException, even on the read-only
        /// Contains.
        /// </summary>
        [Fact]
        public void CollectionInterfaceViewWorksOnTheListAndRejectsForeignItems()
        {
            IList<IDetector> view = new DetectorCollection();
            IDetector first = new ImagingDetectorQuantified(), second = new ScanningDetectorQuantified();
            view.Add(first);
            view.Insert(0, second);
            Assert.Equal(new[] { second, first }, view);
            Assert.Equal(1, view.IndexOf(first));
            Assert.True(view.Contains(second));
            var array = new IDetector[3];
            // Copying at offset 1 into a three-slot array leaves slot 0 null.
            view.CopyTo(array, 1);
            Assert.Equal(new[] { null, second, first }, array);
            // After this write the list is [first, first]. Remove drops only the first match,
            // which leaves a single item.
            view[0] = first;
            Assert.Same(first, view[0]);
            Assert.True(view.Remove(first));
            Assert.Single(view);
            Assert.Throws<InvalidCastException>(() => view.Add(new Foreign()));
            Assert.Throws<InvalidCastException>(() => view.Contains(new Foreign()));
        }

        /// <summary>
        /// When PortNumber is unset, both the type converter and the property descriptor label a
        /// GIS as "GasInjectionSystem: " plus its PortName. With PortName also null, the suffix is
        /// dropped. The description lists PortName, NeedleState and the gas types, and leaves
        /// PortNumber out while it is unset.
        /// </summary>
        [Fact]
        public void GisWithoutPortNumberIsLabelledByNameOnly()
        {
            var gis = new GisQuantified { PortName = "Pt", NeedleState = NeedleState.Inserted, Gases = new GasCollection { new GasQuantified("Pt") } };
            var converter = TypeDescriptor.GetConverter(gis);
            var descriptor = new GasInjectionSystemCollectionPropertyDescriptor(new GasInjectionSystemCollection { gis }, 0);
            Assert.Null(gis.PortNumber);
            Assert.Equal("GasInjectionSystem: Pt", converter.ConvertToString(gis));
            Assert.Equal("GasInjectionSystem: Pt", descriptor.DisplayName);
            Assert.Equal("PortName: Pt, NeedleState: Inserted, GasType: Pt", descriptor.Description);
            gis.PortName = null;
            Assert.Equal("GasInjectionSystem", converter.ConvertToString(gis));
            Assert.Equal("GasInjectionSystem", descriptor.DisplayName);
            Assert.DoesNotContain("PortNumber", descriptor.Description);

            // A GIS built from a name and a needle state, with no port number, gets the same
            // name-only label and a description without PortNumber.
            var byName = new GisQuantified("W", NeedleState.Withdrawn); // PortNumber is int.MinValue
            Assert.Equal("GasInjectionSystem: W", converter.ConvertToString(byName));
            Assert.DoesNotContain("PortNumber", new GasInjectionSystemCollectionPropertyDescriptor(new GasInjectionSystemCollection { byName }, 0).Description);
        }
    }
}
