/*
 * Checks schema validation of metadata. A full sample and a document with only a few sections must
 * pass, and a Core section without a Guid must fail. The instance IsValid and the static Validate
 * must both report an XmlSchemaValidationException that names the missing element.
 */
using System;
using System.Xml.Schema;
using Rendario.Common.Quantities;
using Xunit;

namespace Rendario.Common.Metadata.Tests
{
    public class ValidationTests
    {
        [Fact]
        public void FullAndFewSectionDocumentsAreValid()
        {
            Assert.True(SampleMetadata.Full().IsValid());

            var few = new MetadataQuantified(new CoreQuantified { Guid = Guid.NewGuid(), ApplicationSoftware = "App", ApplicationSoftwareVersion = "1.0.0.0" });
            few.Acquisition = new AcquisitionQuantified(new DateTime(2024, 3, 1, 11, 59, 0, DateTimeKind.Utc), new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc));
            // No tilt: the position is written with <Tilt xsi:nil="true"/>.
            few.StageSettings = new StageSettingsQuantified(new Length(1e-3), new Length(2e-3), new Length(0));
            few.GasInjectionSystems.Add(new GisQuantified { NeedleState = NeedleState.Withdrawn });
            Exception exception;
            // The validator's exception message becomes the assertion message, so a failure shows
            // which element broke the schema.
            Assert.True(few.IsValid(out exception), exception?.Message);
        }

        [Fact]
        public void CoreWithoutGuidIsInvalidAndTheExceptionNamesGuid()
        {
            var metadata = new MetadataQuantified();
            // Only the file name is set, so Core has no Guid, and the schema evidently requires
            // one.
            metadata.Core.FileName = "image.tif";

            Exception fromInstance, fromStatic;
            Assert.False(metadata.IsValid(out fromInstance));
            Assert.False(MetadataQuantified.Validate(metadata, out fromStatic));
            Assert.Contains("Guid", Assert.IsType<XmlSchemaValidationException>(fromInstance).Message);
            Assert.Contains("Guid", Assert.IsType<XmlSchemaValidationException>(fromStatic).Message);
        }
    }
}
