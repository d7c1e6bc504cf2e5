/*
 * Tests that metadata objects survive the trip to XML text or to a file and back, both through the
 * overloads that report failure through a return value and exception and through those that throw.
 * The recursive AssertSameValues compares the original and reloaded object graphs. Each test
 * instance gets its own temporary folder, which Dispose deletes with everything in it. Other tests
 * check that unset values are left out of the XML, that hand-written XML is read, and that bad
 * input or a failed serialization reports its exception.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;
using Xunit;

namespace Rendario.Common.Metadata.Tests
{
    public class SerializationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so each test gets
        /// a fresh folder with a unique 32-hex-digit name.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rendario-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // Not listed among the Detectors' XmlArrayItem types, so serializing it fails.
        private class UnlistedDetector : DetectorQuantified
        {
        }

        // Compares model objects property by property, lists item by item and XML elements by their
        // markup, ignoring the whitespace the indented output adds inside custom elements.
        internal static void AssertSameValues(object expected, object actual, string path = "Metadata")
        {
            if (expected == null || actual == null)
            {
                Assert.True(expected == actual, path + ": " + (expected ?? "null") + " became " + (actual ?? "null"));
                return;
            }
            // The type check comes first, so a list or section coming back as another type fails
            // here rather than in a confusing member comparison.
            Assert.True(expected.GetType() == actual.GetType(), path + ": " + expected.GetType() + " became " + actual.GetType());
            if (expected is XmlElement)
            {
                // Re-parsing drops whitespace-only text nodes, so elements that differ only in
                // indentation give the same unformatted string.
                Func<object, string> markup = e => XElement.Parse(((XmlElement)e).OuterXml).ToString(SaveOptions.DisableFormatting);
                Assert.Equal(markup(expected), markup(actual));
            }
            else if (expected is IEnumerable && !(expected is string))
            {
                var e = ((IEnumerable)expected).Cast<object>().ToList();
                var a = ((IEnumerable)actual).Cast<object>().ToList();
                Assert.True(e.Count == a.Count, path + ": " + e.Count + " items became " + a.Count);
                // Each item's path gets its index, so a failure reads like
                // "Metadata.Detectors[1].DetectorName".
                for (var i = 0; i < e.Count; i++) AssertSameValues(e[i], a[i], path + "[" + i + "]");
            }
            else if (expected.GetType().Namespace == typeof(MetadataQuantified).Namespace && !expected.GetType().IsEnum)
            {
                // Only types from the model's own namespace are walked property by property.
                // Indexers are skipped because GetValue without index arguments cannot read them.
                foreach (var property in expected.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                    AssertSameValues(property.GetValue(expected), property.GetValue(actual), path + "." + property.Name);
            }
            else
            {
                // Everything else, such as strings, enums and quantities, falls back to
                // object.Equals, so it uses any Equals override the type has.
                Assert.True(Equals(expected, actual), path + ": " + expected + " became " + actual);
            }
        }

        [Fact]
        public void FullMetadataComesBackValueForValueThroughSerializeAndDeserialize()
        {
            Exception exception;
            var xml = SampleMetadata.Full().Serialize(out exception);
            Assert.Null(exception);
            var back = MetadataQuantified.Deserialize(xml);
            // The comparison is against a newly built sample, so it relies on Full returning equal
            // values on each call.
            AssertSameValues(SampleMetadata.Full(), back);
            // Serializing the reloaded object must reproduce the exact same text, not just equal
            // values.
            Assert.Equal(xml, back.Serialize());
        }

        [Fact]
        public void FullMetadataComesBackValueForValueThroughAFile()
        {
            var path = Path.Combine(folder, "full.xml");
            Exception exception;
            Assert.True(SampleMetadata.Full().SaveToFile(path, out exception));
            Assert.Null(exception);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(path).Take(2)); // UTF-16 with a byte order mark

            MetadataQuantified loaded;
            Assert.True(MetadataQuantified.LoadFromFile(path, out loaded, out exception));
            Assert.Null(exception);
            // The file round trip is checked by comparing serialized text rather than walking the
            // objects.
            Assert.Equal(SampleMetadata.Full().Serialize(), loaded.Serialize());
            IMetadataQuantified asInterface;
            // This overload takes only the interface-typed out parameter and reports no exception.
            Assert.True(MetadataQuantified.LoadFromFile(path, out asInterface));
            Assert.Equal(SampleMetadata.CoreGuid, ((MetadataQuantified)asInterface).Core.Guid);
        }

        [Fact]
        public void SaveOverwritesALongerFileAndLoadReadsUtf8()
        {
            var path = Path.Combine(folder, "overwrite.xml");
            SampleMetadata.Full().SaveToFile(path);
            var small = new MetadataQuantified();
            small.Core.FileName = "small.tif";
            // A short document is written over a longer one. Any leftover tail of the old file
            // would leave the XML malformed and make the load below fail.
            small.SaveToFile(path);
            var loaded = MetadataQuantified.LoadFromFile(path);
            Assert.Equal("small.tif", loaded.Core.FileName);
            // After a load, the Detectors list that was never filled must be empty, not null.
            Assert.Empty(loaded.Detectors);

            // File.WriteAllText writes UTF-8 without a byte order mark, so the non-ASCII file name
            // only comes back right if the declared encoding is used.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Metadata><Core><FileName>é.tif</FileName></Core></Metadata>");
            Assert.Equal("é.tif", MetadataQuantified.LoadFromFile(path).Core.FileName);
        }

        [Fact]
        public void UnsetValuesAreNotWritten()
        {
            var m = new MetadataQuantified();
            // Each assignment below is a value the serializer must treat as unset. Examples are
            // the empty Guid, whitespace-only text, an empty checksum, MinValue, NaN, the enum
            // value 99 that has no name, and points or positions whose parts are empty or null.
            m.Core.Guid = Guid.Empty;
            m.Core.Comment = "   ";
            m.Core.Md5Checksum = new byte[0];
            m.Acquisition.AcquisitionDatetime = DateTime.MinValue;
            m.Acquisition.AcquisitionStartDatetime = DateTime.MinValue;
            m.Optics.AccelerationVoltage = new Voltage();
            m.Optics.SpotIndex = int.MinValue;
            m.Optics.GunLensSetting = double.MinValue;
            m.Optics.GunShiftRaw = new System.Windows.Point(double.NaN, double.NaN);
            m.Optics.CondenserStigmatorRaw = new PointRatioPlusMinus(new RatioPlusMinus(), null);
            m.EnergyFilterSettings.EntranceApertureType = (EntranceApertureType)99;
            m.StageSettings.StagePosition = new StagePositionQuantified(new Length(), null, new Length());
            m.ScanSettings.ScanArea = new RectangleI();
            m.VacuumProperties.SamplePressure = new Pressure(double.NaN);
            // No value is set, so every section is left out and the root has no child elements.
            Assert.Empty(XDocument.Parse(m.Serialize()).Root.Elements());

            // Zero is a real value, and one real value is enough for its section to be written.
            m.Optics.SpotIndex = 0;
            m.Optics.GunLensSetting = 0;
            var optics = XDocument.Parse(m.Serialize()).Root.Elements().Single();
            Assert.Equal("Optics", optics.Name.LocalName);
            // The names are sorted, so the test does not depend on the order the elements are
            // written in.
            Assert.Equal(new[] { "GunLensSetting", "SpotIndex" }, optics.Elements().Select(e => e.Name.LocalName).OrderBy(n => n));
            // A null section is left out entirely, just like a section whose values are all unset.
            m.Optics = null;
            Assert.Empty(XDocument.Parse(m.Serialize()).Root.Elements());
        }

        [Fact]
        public void DeserializeReadsHandWrittenXml()
        {
            // The declaration names UTF-16, but text that is already decoded parses anyway.
            const string xml = "<?xml version=\"1.0\" encoding=\"utf-16\"?><Metadata xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                               + "<StageSettings><StagePosition><X>0.001</X><Tilt xsi:nil=\"true\" /></StagePosition></StageSettings>"
                               + "<Detectors><ScanningDetector><DetectorName>ETD</DetectorName></ScanningDetector><ImagingDetector /></Detectors>"
                               + "<CustomPropertyGroup><CustomProperties Origin=\"app\" /></CustomPropertyGroup></Metadata>";
            MetadataQuantified m;
            Exception exception;
            Assert.True(MetadataQuantified.Deserialize(xml, out m, out exception));
            Assert.Null(exception);
            Assert.Equal(new Length(0.001), m.StageSettings.StagePosition.X);
            // The xsi:nil element deserializes to null rather than to an empty length.
            Assert.Null(m.StageSettings.StagePosition.Tilt);
            // The element names inside Detectors choose the subclass, and document order is kept:
            // ScanningDetector first, then ImagingDetector.
            Assert.Equal("ETD", Assert.IsType<ScanningDetectorQuantified>(m.Detectors[0]).DetectorName);
            Assert.IsType<ImagingDetectorQuantified>(m.Detectors[1]);
            Assert.Equal("app", m.CustomProperties.Single().Origin);
        }

        [Theory]
        [InlineData("<Metadata><Core>", typeof(InvalidOperationException))]
        [InlineData(null, typeof(ArgumentNullException))]
        public void BadXmlGivesFalseNoObjectAndTheException(string xml, Type exceptionType)
        {
            MetadataQuantified m;
            Exception exception;
            Assert.False(MetadataQuantified.Deserialize(xml, out m, out exception));
            Assert.Null(m);
            Assert.IsType(exceptionType, exception);
            Assert.False(MetadataQuantified.Deserialize(xml, out m));
            Assert.Null(m);
            Assert.Throws(exceptionType, () => MetadataQuantified.Deserialize(xml));
        }

        [Fact]
        public void MissingOrMalformedFileGivesFalseAndNoObject()
        {
            var missing = Path.Combine(folder, "missing.xml");
            MetadataQuantified m;
            Exception exception;
            // A missing file is reported through the exception out parameter instead of being
            // thrown.
            Assert.False(MetadataQuantified.LoadFromFile(missing, out m, out exception));
            Assert.Null(m);
            Assert.IsType<FileNotFoundException>(exception);

            var malformed = Path.Combine(folder, "malformed.xml");
            File.WriteAllText(malformed, "<Metadata><Core>");
            Assert.False(MetadataQuantified.LoadFromFile(malformed, out m, out exception));
            Assert.Null(m);
            Assert.IsType<InvalidOperationException>(exception);
        }

        [Fact]
        public void FailedSerializationThrowsOrReportsAndLeavesAnExistingFileUntouched()
        {
            var m = SampleMetadata.Full();
            // Adding the unlisted detector makes serialization fail, even though the rest of the
            // sample serializes fine.
            m.Detectors.Add(new UnlistedDetector());
            Assert.Throws<InvalidOperationException>(() => m.Serialize());
            Exception exception;
            // When serialization fails, the reporting overload returns an empty string, not null.
            Assert.Equal(string.Empty, m.Serialize(out exception));
            Assert.IsType<InvalidOperationException>(exception);

            var path = Path.Combine(folder, "existing.xml");
            File.WriteAllText(path, "keep me");
            Assert.False(m.SaveToFile(path, out exception));
            Assert.IsType<InvalidOperationException>(exception);
            Assert.Throws<InvalidOperationException>(() => m.SaveToFile(path));
            // The file must still hold its old text after both failed saves, so a failed
            // serialization must not truncate or replace it.
            Assert.Equal("keep me", File.ReadAllText(path));
        }
    }
}
