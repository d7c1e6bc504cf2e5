/*
 * Tests what a PropertyGrid gets for a MetadataQuantified: section order and row text from the
 * converters, one child row per collection item, rebuilding a row from edited child values, typed
 * text parsed into quantities and written to XML, the values offered by a values converter, date
 * and time conversion with its drop-down editor, and the detectors collection editor. Most tests
 * call converters and descriptors directly through Row, a context holding only the instance and
 * the descriptor. DropDown plays the grid's drop-down service by setting the picker and pressing a
 * key. One test shows a real PropertyGrid in a Form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Rendario.Common.Quantities;
using Xunit;

namespace Rendario.Common.Metadata.Tests
{
    /// <summary>What a PropertyGrid gets from the library's converters, descriptors and editors.</summary>
    public class GridTests
    {
        /// <summary>
        /// The expected top-level rows in order. The converter test checks this exact order, while
        /// the live grid test compares the same names as a set.
        /// </summary>
        private static readonly string[] SectionOrder = { "Core", "Instrument", "Acquisition", "Optics", "EnergyFilterSettings", "StageSettings", "ScanSettings",
                                                          "VacuumProperties", "Detectors", "GasInjectionSystems", "BinaryResult", "Sample", "Labels", "CustomProperties", "CustomSections" };

        /// <summary>
        /// Only the sections whose row text is checked. The collection labels carry the item count
        /// of SampleMetadata.Full(): three detectors give "Detectors Collection (3)".
        /// </summary>
        private static readonly Dictionary<string, string> SectionLabels = new Dictionary<string, string>
        {
            { "Core", "Core" }, { "Acquisition", "General Acquisition" }, { "Optics", "Optics" }, { "EnergyFilterSettings", "Energy Filter" },
            { "StageSettings", "Stage Settings" }, { "ScanSettings", "Scan Settings" }, { "VacuumProperties", "Vacuum Properties" },
            { "Detectors", "Detectors Collection (3)" }, { "GasInjectionSystems", "Gas Injection System Collection (1)" },
        };

        [Fact]
        public void SectionsComeInMetadataConverterOrderWithTheirLabels()
        {
            var metadata = SampleMetadata.Full();
            var converter = TypeDescriptor.GetConverter(metadata);
            // The root row's text is the type name.
            Assert.Equal("MetadataQuantified", converter.ConvertToString(metadata));

            // The listed sections first, then the unlisted ones by name.
            var sections = converter.GetProperties(null, metadata, new Attribute[] { BrowsableAttribute.Yes });
            // Only browsable properties are asked for, which is the filter a grid passes.
            Assert.Equal(SectionOrder, sections.Cast<PropertyDescriptor>().Select(p => p.Name));
            // Each section's text comes from its own converter, called with a Row context for that
            // section.
            foreach (var section in SectionLabels) { Assert.Equal(section.Value, Text(metadata, sections[section.Key])); }
        }

        [Fact]
        public void CollectionsGiveOneRowPerItemWithItsNameDescriptionAndLabel()
        {
            var metadata = SampleMetadata.Full();
            // Each expected row reads "display name | description | row text" for one item, in
            // list order.
            AssertRows(metadata, "Detectors", "Detectors Collection (3)",
                       "ImagingDetector | CMOS-16M: Ceta | Imaging Detector",
                       "AnalyticalDetector | SDD-100: EDS | Analytical Detector",
                       "ScanningDetector | Everhart-Thornley: ETD | Scanning Detector");
            // Nested collections work the same way when the owner is a section or a collection
            // item rather than the root.
            AssertRows(metadata.Optics, "Apertures", "Aperture Collection (2)",
                       "Aperture: 1 : C2 | Aperture: 1 : C2, Type: Circular | Aperture: Circular",
                       "Aperture: 2 : Objective | Aperture: 2 : Objective, Type: Rectangular | Aperture: Rectangular");
            AssertRows(metadata, "GasInjectionSystems", "Gas Injection System Collection (1)",
                       "GasInjectionSystem: Pt | PortName: Pt, PortNumber: 2, NeedleState: Inserted, GasType: Pt | GasInjectionSystem: 2 : Pt");
            AssertRows(metadata.GasInjectionSystems[0], "Gases", "Gas Collection (2)",
                       "Gas: Pt | GasType: Pt, CrucibleTemperature: 320 K | Gas: Pt (320 K)",
                       "Gas: W | GasType: W, CrucibleTemperature: 340 K | Gas: W (340 K)");
        }

        /// <summary>
        /// Finds the collection property on owner, checks its label, then asks that property's
        /// converter for one child descriptor per item. Each child is compared against the joined
        /// display name, description and text.
        /// </summary>
        private static void AssertRows(object owner, string property, string label, params string[] rows)
        {
            var descriptor = TypeDescriptor.GetProperties(owner)[property];
            var collection = (IList)descriptor.GetValue(owner);
            var context = new Row(owner, descriptor);
            // The converter gets the Row context, so it can see which property and owner the
            // collection belongs to.
            Assert.Equal(label, descriptor.Converter.ConvertToString(context, collection));

            var children = descriptor.Converter.GetProperties(context, collection, null).Cast<PropertyDescriptor>().ToList();
            // For example, the first detector row must read "ImagingDetector | CMOS-16M: Ceta |
            // Imaging Detector".
            Assert.Equal(rows, children.Select(c => c.DisplayName + " | " + c.Description + " | " + Text(collection, c)));
            // Each row is the live item, in list order.
            Assert.Equal(collection.Cast<object>(), children.Select(c => c.GetValue(collection)));
        }

        /// <summary>A grid whose row's converter creates instances rebuilds the row's value after a child edit.</summary>
        [Fact]
        public void ChildEditsRebuildTheRowsValueAndKeepTheOrder()
        {
            var metadata = SampleMetadata.Full();
            var gases = metadata.GasInjectionSystems[0].Gases;
            // A row for the gas at index 0, the same kind of child row the collection converter
            // gives.
            var gasRow = new GasCollectionPropertyDescriptor(gases, 0);
            var context = new Row(gases, gasRow);
            Assert.True(gasRow.Converter.GetCreateInstanceSupported(context));
            // CreateInstance builds a new gas from the edited child values, and SetValue puts it
            // back at index 0, so gases[0] then reads "Xe".
            gasRow.SetValue(gases, gasRow.Converter.CreateInstance(context, new Hashtable { { "GasType", "Xe" }, { "CrucibleTemperature", new Temperature(300) } }));
            Assert.Equal("Xe", gases[0].GasType);

            var detectors = metadata.Detectors;
            // Three detectors plus nine gives twelve. The rows are collected into a Hashtable
            // keyed by row name, which has no order, so CreateInstance must rebuild the list in
            // its original order.
            for (var i = 0; i < 9; i++) { detectors.Add(new ScanningDetectorQuantified()); }
            var descriptor = TypeDescriptor.GetProperties(metadata)["Detectors"];
            var rows = new Hashtable();
            foreach (PropertyDescriptor row in descriptor.Converter.GetProperties(new Row(metadata, descriptor), detectors, null)) { rows[row.Name] = row.GetValue(detectors); }
            // Assert.Equal compares the two collections item by item, so a reordered or missing
            // detector fails.
            Assert.Equal(detectors, (DetectorCollection)descriptor.Converter.CreateInstance(new Row(metadata, descriptor), rows));
        }

        [Fact]
        public void TypedTextBecomesThePropertysValueAndIsSerialized()
        {
            var metadata = SampleMetadata.Full();
            // "200000 V" parses to a Voltage whose Value is 200000.
            Assert.Equal(200000.0, Assert.IsType<Voltage>(Enter(metadata.Optics, "AccelerationVoltage", "200000 V")).Value);
            // A plain number on a ratio row gives the row's own ratio type.
            Assert.IsType<RatioExtended>(Enter(metadata.Optics, "ObjectiveLensIntensity", "1.5"));

            string xml = metadata.Serialize();
            // The XML holds the number alone, without the unit text.
            Assert.Contains("<AccelerationVoltage>200000</AccelerationVoltage>", xml);
            Assert.Contains("<ObjectiveLensIntensity>1.5</ObjectiveLensIntensity>", xml);

            // Empty text clears the quantity.
            Assert.Null(Enter(metadata.Optics, "AccelerationVoltage", " "));
            // A cleared quantity is null, so its element is left out of the XML.
            Assert.DoesNotContain("<AccelerationVoltage>", metadata.Serialize());
        }

        /// <summary>Types text into a row as the grid does; the row then shows that text.</summary>
        private static object Enter(object owner, string property, string text)
        {
            var descriptor = TypeDescriptor.GetProperties(owner)[property];
            var context = new Row(owner, descriptor);
            // Parsed with the invariant culture, so the number format does not depend on the
            // machine.
            object value = descriptor.Converter.ConvertFromString(context, CultureInfo.InvariantCulture, text);
            descriptor.SetValue(owner, value);
            // Converting back must give the trimmed text: after " " clears the value, the row
            // shows "".
            Assert.Equal(text.Trim(), descriptor.Converter.ConvertToString(context, CultureInfo.InvariantCulture, descriptor.GetValue(owner)));
            return value;
        }

        [Fact]
        public void ValuesRowsOfferTheApplicationsValuesAndStillAcceptTypedText()
        {
            // The converter comes from the GasType property's descriptor, which should be a
            // GasTypeValuesConverter.
            var converter = TypeDescriptor.GetProperties(typeof(GasQuantified))["GasType"].Converter;
            // With no values set there is no drop-down. This holds only while no other code has
            // left values on the shared static list.
            Assert.False(converter.GetStandardValuesSupported(null));

            var offered = new List<string> { "A", "B" };
            try
            {
                GasTypeValuesConverter.Values = offered;
                // Adding "C" after the assignment must not reach the converter, because the list
                // is copied, so only A and B are offered.
                offered.Add("C");
                Assert.True(converter.GetStandardValuesSupported(null));
                Assert.False(converter.GetStandardValuesExclusive(null));
                Assert.Equal(new[] { "A", "B" }, converter.GetStandardValues(null).Cast<string>());
                // Text that is not in the list still converts.
                Assert.Equal("typed", converter.ConvertFromString("typed"));
            }
            finally
            {
                // Values is static and shared by every GasType row, so it is cleared even when an
                // assertion fails.
                GasTypeValuesConverter.Values = null;
            }
        }

        [Fact]
        public void DateTimeRowsShowReadAndPickDatesKeepingTheKind()
        {
            var acquisition = SampleMetadata.Full().Acquisition;
            var properties = TypeDescriptor.GetProperties(acquisition);
            var end = new Row(acquisition, properties["AcquisitionDatetime"]);        // DateTime
            var start = new Row(acquisition, properties["AcquisitionStartDatetime"]); // DateTime?
            // The same editor and converter serve both properties; the context tells them apart.
            var editor = (UITypeEditor)end.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(end));
            Assert.IsType<DateTimePickerEditor>(start.PropertyDescriptor.GetEditor(typeof(UITypeEditor)));
            Assert.IsType<DateTimePickerConverter>(start.PropertyDescriptor.Converter);

            // Unset shows as empty text; empty text gives the property type's unset value.
            var converter = end.PropertyDescriptor.Converter;
            // An unset value shows as empty text: null for the DateTime? row and DateTime.MinValue
            // for the DateTime row.
            Assert.Equal(string.Empty, converter.ConvertToString(start, null));
            Assert.Equal(string.Empty, converter.ConvertToString(end, DateTime.MinValue));
            // Empty text converts back to each type's unset value, null or DateTime.MinValue.
            Assert.Null(converter.ConvertFromString(start, " "));
            Assert.Equal(DateTime.MinValue, converter.ConvertFromString(end, ""));

            // Text with seconds; typed text keeps the UTC kind of the value it replaces.
            var invariant = CultureInfo.InvariantCulture;
            // The invariant culture writes month/day/year with seconds, so this value is 1 March
            // 2024 at 12:00:00.
            Assert.Equal("03/01/2024 12:00:00", converter.ConvertToString(end, invariant, acquisition.AcquisitionDatetime));
            var typed = (DateTime)converter.ConvertFromString(end, invariant, "03/01/2024 12:30:15");
            Assert.Equal(new DateTime(2024, 3, 1, 12, 30, 15), typed);
            // The replaced value is UTC, so the parsed time is marked UTC as well.
            Assert.Equal(DateTimeKind.Utc, typed.Kind);
            // Text that names its zone keeps that instant, whatever the old value's kind.
            var zoned = (DateTime)converter.ConvertFromString(start, invariant, "2024-03-01T12:00:00Z");
            // "Z" names UTC, so the instant stays 12:00 and the kind is UTC even on the nullable
            // row.
            Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), zoned);
            Assert.Equal(DateTimeKind.Utc, zoned.Kind);

            // The drop-down: a pick keeps the old kind (Unspecified from unset); Escape keeps the old value.
            object utc = acquisition.AcquisitionDatetime;
            // DropDown sets the picker to Pick and presses Enter, so the edit returns Pick.
            var picked = (DateTime)editor.EditValue(end, new DropDown(Keys.Enter), utc);
            Assert.Equal(DropDown.Pick, picked);
            Assert.Equal(DateTimeKind.Utc, picked.Kind);
            // With no old value (null) there is no kind to keep, so the picked time is
            // Unspecified.
            Assert.Equal(DateTimeKind.Unspecified, ((DateTime)editor.EditValue(start, new DropDown(Keys.Enter), null)).Kind);
            // Escape returns the very same boxed object that was passed in.
            Assert.Same(utc, editor.EditValue(end, new DropDown(Keys.Escape), utc));
        }

        [Fact]
        public void DetectorsEditorOffersTheDetectorKindsAndCanCreateThem()
        {
            // The expected kinds, in the order the editor must offer them.
            var kinds = new[] { typeof(ImagingDetectorQuantified), typeof(AnalyticalDetectorQuantified), typeof(ScanningDetectorQuantified) };
            var editor = Assert.IsType<CustomCollectionEditor>(TypeDescriptor.GetProperties(typeof(MetadataQuantified))["Detectors"].GetEditor(typeof(UITypeEditor)));
            const BindingFlags Protected = BindingFlags.Instance | BindingFlags.NonPublic;
            // CreateNewItemTypes is protected on CollectionEditor, so it is reached through
            // reflection.
            var offered = (Type[])typeof(CollectionEditor).GetMethod("CreateNewItemTypes", Protected).Invoke(editor, null);
            Assert.Equal(kinds, offered);
            // The parameter types select the protected CreateInstance(Type) overload.
            var create = typeof(CollectionEditor).GetMethod("CreateInstance", Protected, null, new[] { typeof(Type) }, null);
            // Each offered type must come back as an instance of exactly that type.
            Assert.All(offered, kind => Assert.IsType(kind, create.Invoke(editor, new object[] { kind })));
        }

        [Fact]
        public void PropertyGridShowsTheSectionsAndOneRowPerGis()
        {
            var metadata = SampleMetadata.Full();
            using (var form = new Form { ShowInTaskbar = false })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                grid.SelectedObject = metadata;
                // Lets the form process its pending messages so the grid builds its rows before
                // they are read.
                Application.DoEvents();

                GridItem root = grid.SelectedGridItem;
                // Walks up from the selected item to the root to reach the whole tree.
                while (root.Parent != null) { root = root.Parent; }
                // All sections sit under a single category, "Metadata".
                var category = Assert.Single(root.GridItems.Cast<GridItem>());
                Assert.Equal("Metadata", category.Label);

                // Compared as a set: Mono's grid lists rows by name whatever the sort.
                var sections = category.GridItems.Cast<GridItem>().ToDictionary(item => item.Label);
                Assert.Equal(SectionOrder.OrderBy(name => name), sections.Keys.OrderBy(name => name));

                var gis = sections["GasInjectionSystems"];
                // Expanding the row makes the grid create its child rows.
                gis.Expanded = true;
                var row = Assert.Single(gis.GridItems.Cast<GridItem>());
                // The child row holds the live GasInjectionSystem from the list.
                Assert.Same(metadata.GasInjectionSystems[0], row.Value);
            }
        }

        /// <summary>The text a grid shows for a row's value.</summary>
        private static string Text(object owner, PropertyDescriptor descriptor) =>
            descriptor.Converter.ConvertToString(new Row(owner, descriptor), descriptor.GetValue(owner));

        /// <summary>The context a grid row gives its converter and editor.</summary>
        private sealed class Row : ITypeDescriptorContext
        {
            /// <summary>
            /// Gives converters and editors only the instance and the descriptor.
            /// </summary>
            public Row(object instance, PropertyDescriptor descriptor) { Instance = instance; PropertyDescriptor = descriptor; }
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            /// <summary>
            /// There is no container and no services, so any request for them gets null.
            /// </summary>
            public IContainer Container => null;
            public object GetService(Type serviceType) => null;
            /// <summary>
            /// Returning true lets the change go ahead.
            /// </summary>
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        /// <summary>The grid's drop-down service: the user sets the time field to Pick, then presses a key.</summary>
        private sealed class DropDown : IServiceProvider, IWindowsFormsEditorService
        {
            /// <summary>
            /// A fixed time that a successful pick must return.
            /// </summary>
            public static readonly DateTime Pick = new DateTime(2024, 5, 6, 7, 8, 9);
            private readonly Keys key;
            public DropDown(Keys key) { this.key = key; }
            /// <summary>
            /// Only the editor service is offered, and it is this object.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public void CloseDropDown() { }
            /// <summary>
            /// Any dialog counts as cancelled.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;

            public void DropDownControl(Control control)
            {
                // The drop-down control must contain exactly one DateTimePicker. Its value is set
                // the way a user would pick a date.
                control.Controls.OfType<DateTimePicker>().Single().Value = Pick;
                // ProcessDialogKey is not public, so it is called through reflection with the
                // stored key, Enter to accept or Escape to cancel.
                control.GetType().GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { key });
            }
        }
    }
}
