using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata {
    /// <summary>
    /// The root Metada Schema class that contains all Metadata Categories.  Call the static Deserialize() method to fetch the <see cref="Metadata"></see> 
    /// from an XML representation and the Seralize() method to get the XML from a Metadata object.
    /// <para>
    /// All sections of the metadata schema are optional.  You are free to pick and choose the sections you want to utilize,
    ///                                                     but it is recommended that you adopt schemas from the Data Services group or at least the beginning of such schemas.
    /// </para>
    /// </summary>
    [XmlRoot("Metadata")] [Serializable]
    [TypeConverter(typeof (MetadataConverter))]
    [Description("Image Metadata")]
    public sealed class MetadataQuantified : IMetadataQuantified, IMetadata {

        /// <summary>
        /// Core Rendario Metadata properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private CoreQuantified coreField;

        /// <summary>
        /// Custom name value pair descriptors that conform to the Data Services label types.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private LabelCollection labelsField;

        /// <summary>
        /// Properties of the overall instrument (system) and software used to obtain the result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private InstrumentQuantified instrumentField;

        /// <summary>
        /// General properties of the acquisition not related to a specific subsystem.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private AcquisitionQuantified acquisitionField;

        /// <summary>
        /// Properties of the optics subsystem in effect during acquisition.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private OpticsQuantified opticsField;

        /// <summary>
        /// Properties of the Energy Filter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private EnergyFilterSettingsQuantified energyFilterSettingsField;

        /// <summary>
        /// Stage position and hardware properties
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private StageSettingsQuantified stageSettingsField;

        /// <summary>
        /// Scan engine settings
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ScanSettingsQuantified scanSettingsField;

        /// <summary>
        /// Properties of the vacuum subsystem
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private VacuumPropertiesQuantified vacuumPropertiesField;

        /// <summary>
        /// Physical and analytical detector settings and grid voltages
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private DetectorCollection detectorsField;

        /// <summary>
        /// Gas injection system settings, including any mechanical position of each device
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private GasInjectionSystemCollection gasInjectionSystemsField;

        /// <summary>
        /// Properties of the resulting binary data such as an image
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private BinaryResultQuantified binaryResultField;

        /// <summary>
        /// Physical item or materials being imaged
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private SampleQuantified sampleField;

        /// <summary>
        /// Tracked properties (name value pairs) specific to an application that are not part of the Metadata standard.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private CustomPropertyCollectionCollection customPropertiesField;

        /// <summary>
        /// Arbitrary application-defined XML, written under CustomSectionGroup with one
        /// CustomSection element per entry.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private CustomSectionCollection customSectionsField;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataQuantified"/> class.
        /// </summary>
        public MetadataQuantified() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataQuantified"/> class.
        /// </summary>
        /// <param name="core"></param>
        public MetadataQuantified(CoreQuantified core) : this() {
            // Goes through the setter, so a null core leaves Core to be created on first read. No
            // handler can be attached yet, so the event reaches no one.
            Core = core;
        }

        /// <summary>
        ///  Core Rendario Metadata properties
        /// </summary>
        [Description("Core file properties.")]
        [Category("Metadata")]
        public CoreQuantified Core {
            // The getter never returns null, because reading a section creates an empty one. That
            // is why the single-section ShouldSerialize methods test the field instead of the
            // property.
            get { return coreField ?? (coreField = new CoreQuantified()); }
            set {
                // Assigning an equal value raises no PropertyChanged. Assigning null clears the
                // section and raises the event, and the next read creates a new empty section.
                // Every section property below behaves the same way.
                if (coreField != null && coreField.Equals(value)) return;
                coreField = value;
                OnPropertyChanged("Core");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Core if it contains no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCore() { return coreField != null && coreField.ShouldSerializeClass(); }

        [Category("Metadata")]
        [Description("Custom name value pair descriptors that conform to the Data Services label types.")]
        public LabelCollection Labels {
            // ShouldSerializeLabels reads this property, so the check itself creates an empty
            // collection when none exists. The helper then decides from the items whether it is
            // written.
            get { return labelsField ?? (labelsField = new LabelCollection()); }
            set {
                if ((labelsField != null) && labelsField.Equals(value)) return;
                labelsField = value;
                OnPropertyChanged("Labels");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Labels collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeLabels() { return ShouldSerializeHelpers.ShouldSerialize(Labels); }

        [Description("Properties of the overall instrument (system) and software used to obtain the result.")]
        [Category("Metadata")]
        public InstrumentQuantified Instrument {
            get { return instrumentField ?? (instrumentField = new InstrumentQuantified()); }
            set {
                if (instrumentField != null && instrumentField.Equals(value)) return;
                instrumentField = value;
                OnPropertyChanged("Instrument");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Instrument collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeInstrument() { return instrumentField != null && instrumentField.ShouldSerializeClass(); }

        [Description("General properties of the acquisition not related to a specific subsystem.")]
        [Category("Metadata")]
        public AcquisitionQuantified Acquisition {
            get { return acquisitionField ?? (acquisitionField = new AcquisitionQuantified()); }
            set {
                if (acquisitionField != null && acquisitionField.Equals(value)) return;
                acquisitionField = value;
                OnPropertyChanged("Acquisition");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Acquisition collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAcquisition() { return acquisitionField != null && acquisitionField.ShouldSerializeClass(); }

        [Description("Properties of the Optics subsystem in effect during acquisition.")]
        [Category("Metadata")]
        public OpticsQuantified Optics {
            get { return opticsField ?? (opticsField = new OpticsQuantified()); }
            set {
                if (opticsField != null && opticsField.Equals(value)) return;

                opticsField = value;
                OnPropertyChanged("Optics");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Optics collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeOptics() { return opticsField != null && opticsField.ShouldSerializeClass(); }

        [Description("Properties of the Energy Filter.")]
        [Category("Metadata")]
        public EnergyFilterSettingsQuantified EnergyFilterSettings {
            get { return energyFilterSettingsField ?? (energyFilterSettingsField = new EnergyFilterSettingsQuantified()); }
            set {
                if (energyFilterSettingsField != null && energyFilterSettingsField.Equals(value)) return;
                energyFilterSettingsField = value;
                OnPropertyChanged("EnergyFilterSettings");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the EnergyFilterSettings if it contains no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnergyFilterSettings() { return energyFilterSettingsField != null && energyFilterSettingsField.ShouldSerializeClass(); }

        [Description("Properties of the Stage position and hardware.")]
        [Category("Metadata")]
        public StageSettingsQuantified StageSettings {
            get { return stageSettingsField ?? (stageSettingsField = new StageSettingsQuantified()); }
            set {
                if (stageSettingsField != null && stageSettingsField.Equals(value)) return;

                stageSettingsField = value;
                OnPropertyChanged("StageSettings");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the StageSettings collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeStageSettings() { return stageSettingsField != null && stageSettingsField.ShouldSerializeClass(); }

        [Description("Settings of the Scan Engine.")]
        [Category("Metadata")]
        public ScanSettingsQuantified ScanSettings {
            get { return scanSettingsField ?? (scanSettingsField = new ScanSettingsQuantified()); }
            set {
                if (scanSettingsField != null && scanSettingsField.Equals(value)) return;

                scanSettingsField = value;
                OnPropertyChanged("ScanSettings");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the ScanSettings collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeScanSettings() { return scanSettingsField != null && scanSettingsField.ShouldSerializeClass(); }

        [Description("Properties of the vacuum subsystem.")]
        [Category("Metadata")]
        public VacuumPropertiesQuantified VacuumProperties {
            get { return vacuumPropertiesField ?? (vacuumPropertiesField = new VacuumPropertiesQuantified()); }
            set {
                if (vacuumPropertiesField != null && vacuumPropertiesField.Equals(value)) return;
                vacuumPropertiesField = value;
                OnPropertyChanged("VacuumProperties");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the VacuumPropertiesQuantified if it contains no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeVacuumProperties() { return vacuumPropertiesField != null && vacuumPropertiesField.ShouldSerializeClass(); }

        /// <summary>
        /// a collection of DetectorCollection objects.  One per active detector.
        /// </summary>
        [Description("Detector properties.  One set of properties per active Detector.")] [Category("Metadata")]
        [XmlArrayItem(typeof (ImagingDetectorQuantified), IsNullable = false, ElementName = "ImagingDetector")]
        [XmlArrayItem(typeof (AnalyticalDetectorQuantified), IsNullable = false, ElementName = "AnalyticalDetector")]
        [XmlArrayItem(typeof (ScanningDetectorQuantified), IsNullable = false, ElementName = "ScanningDetector")]
        public DetectorCollection Detectors {
            // Each detector is written under the element name of its listed XmlArrayItem type, and
            // on reading that name selects which type is created.
            get { return detectorsField ?? (detectorsField = new DetectorCollection()); }
            set {
                if (detectorsField != null && detectorsField.Equals(value)) return;
                detectorsField = value;
                OnPropertyChanged("Detectors");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Detectors collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDetectors() { return ShouldSerializeHelpers.ShouldSerialize(Detectors); }

        /// <summary>
        /// A Collection of GasInjectionSystems.
        /// </summary>
        [Description("Gas Injection System (GIS) properties.  One set of properties per active GIS port.")]
        [Category("Metadata")]
        public GasInjectionSystemCollection GasInjectionSystems {
            get { return gasInjectionSystemsField ?? (gasInjectionSystemsField = new GasInjectionSystemCollection()); }
            set {
                if (gasInjectionSystemsField != null && gasInjectionSystemsField.Equals(value)) return;

                gasInjectionSystemsField = value;
                OnPropertyChanged("GasInjectionSystems");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the GasInjectionSystemCollection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeGasInjectionSystems() { return ShouldSerializeHelpers.ShouldSerialize(GasInjectionSystems); }

        [Category("Metadata")]
        [Description("Properties related to the resulting binary data such as an image.")]
        public BinaryResultQuantified BinaryResult {
            get { return binaryResultField ?? (binaryResultField = new BinaryResultQuantified()); }
            set {
                if (binaryResultField != null && binaryResultField.Equals(value)) return;
                binaryResultField = value;
                OnPropertyChanged("BinaryResult");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the BinaryResult collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeBinaryResult() { return binaryResultField != null && binaryResultField.ShouldSerializeClass(); }

        [Description("The physical item or materials being imaged.")]
        [Category("Metadata")]
        public SampleQuantified Sample {
            get { return sampleField ?? (sampleField = new SampleQuantified()); }
            set {
                if (sampleField != null && sampleField.Equals(value)) return;
                sampleField = value;
                OnPropertyChanged("Sample");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the Sample if it contains no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSample() { return sampleField != null && sampleField.ShouldSerializeClass(); }

        /// <summary>
        /// Collection of collections of custom properties (name - value pairs).
        /// </summary>
        [XmlArray("CustomPropertyGroup")]
        [XmlArrayItem("CustomProperties")]
        [Description("Tracked properties (name value pairs) specific to an application that are not part of the Metadata standard.")]
        [Category("Metadata")]
        public CustomPropertyCollectionCollection CustomProperties {
            // Written under CustomPropertyGroup, with one CustomProperties element per inner
            // collection.
            get { return customPropertiesField ?? (customPropertiesField = new CustomPropertyCollectionCollection()); }
            set {
                if ((customPropertiesField != null) && customPropertiesField.Equals(value)) return;
                customPropertiesField = value;
                OnPropertyChanged("CustomProperties");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the CustomProperties collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomProperties() { return ShouldSerializeHelpers.ShouldSerialize(CustomProperties); }

        [XmlArray("CustomSectionGroup")]
        [XmlArrayItem("CustomSection")]
        [Category("Metadata")]
        [Description("Any Arbitrary application defined xml.")]
        public CustomSectionCollection CustomSections {
            get { return customSectionsField ?? (customSectionsField = new CustomSectionCollection()); }
            set {
                if ((customSectionsField != null) && customSectionsField.Equals(value)) return;
                customSectionsField = value;
                OnPropertyChanged("CustomSections");
            }
        }

        /// <summary>
        /// Signals XmlSerializer not to serialize the CustomSections collection if all of its children contain no properties.
        /// </summary>
        /// <returns>True - will be serialized.  False - will not serialize</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomSections() { return ShouldSerializeHelpers.ShouldSerialize(CustomSections); }

        //--IMetadataQuantified implementation

        IAcquisitionQuantified IMetadataQuantified.Acquisition {
            get { return Acquisition; }
            // `as` turns an implementation of the interface that is not an AcquisitionQuantified
            // into null, which clears the section instead of throwing. Every other interface
            // setter that uses `as` works the same way.
            set { Acquisition = value as AcquisitionQuantified; }
        }

        IEnergyFilterSettingsQuantified IMetadataQuantified.EnergyFilterSettings {
            get { return EnergyFilterSettings; }
            set { EnergyFilterSettings = value as EnergyFilterSettingsQuantified; }
        }

        IOpticsQuantified IMetadataQuantified.Optics {
            get { return Optics; }
            set { Optics = value as OpticsQuantified; }
        }

        IScanSettingsQuantified IMetadataQuantified.ScanSettings {
            get { return ScanSettings; }
            set { ScanSettings = value as ScanSettingsQuantified; }
        }

        IStageSettingsQuantified IMetadataQuantified.StageSettings {
            get { return StageSettings; }
            set { StageSettings = value as StageSettingsQuantified; }
        }

        IVacuumPropertiesQuantified IMetadataQuantified.VacuumProperties {
            get { return VacuumProperties; }
            set { VacuumProperties = value as VacuumPropertiesQuantified; }
        }

        IBinaryResultQuantified IMetadataQuantified.BinaryResult {
            get { return BinaryResult; }
            // A direct cast: a value of another IBinaryResultQuantified type throws
            // InvalidCastException here, unlike the setters that use `as`. Null passes through and
            // clears the section.
            set { BinaryResult = (BinaryResultQuantified) value; }
        }

        ICoreQuantified IMetadataQuantified.Core {
            get { return Core; }
            set { Core = (CoreQuantified) value; }
        }

        IDetectorCollectionQuantified IMetadataQuantified.Detectors {
            get { return Detectors; }
            set { Detectors = (DetectorCollection) value; }
        }

        IGasInjectionSystemCollectionQuantified IMetadataQuantified.GasInjectionSystems {
            get { return GasInjectionSystems; }
            set { GasInjectionSystems = (GasInjectionSystemCollection) value; }
        }

        IInstrumentQuantified IMetadataQuantified.Instrument {
            get { return Instrument; }
            set { Instrument = (InstrumentQuantified) value; }
        }

        ISampleQuantified IMetadataQuantified.Sample {
            get { return Sample; }
            set { Sample = (SampleQuantified) value; }
        }

        // Metadata interface implementation

        IAcquisition IMetadata.Acquisition {
            get { return Acquisition; }
            set { Acquisition = value as AcquisitionQuantified; }
        }

        IEnergyFilterSettings IMetadata.EnergyFilterSettings {
            get { return EnergyFilterSettings; }
            set { EnergyFilterSettings = value as EnergyFilterSettingsQuantified; }
        }

        IOptics IMetadata.Optics {
            get { return Optics; }
            set { Optics = value as OpticsQuantified; }
        }

        IScanSettings IMetadata.ScanSettings {
            get { return ScanSettings; }
            set { ScanSettings = value as ScanSettingsQuantified; }
        }

        IStageSettings IMetadata.StageSettings {
            get { return StageSettings; }
            set { StageSettings = value as StageSettingsQuantified; }
        }

        IVacuumProperties IMetadata.VacuumProperties {
            get { return VacuumProperties; }
            set { VacuumProperties = value as VacuumPropertiesQuantified; }
        }

        IBinaryResult IMetadata.BinaryResult {
            get { return BinaryResult; }
            set { BinaryResult = (BinaryResultQuantified) value; }
        }

        ICore IMetadata.Core {
            get { return Core; }
            set { Core = (CoreQuantified) value; }
        }

        IDetectorCollection IMetadata.Detectors {
            get { return Detectors; }
            set { Detectors = (DetectorCollection) value; }
        }

        IGasInjectionSystemCollection IMetadata.GasInjectionSystems {
            get { return GasInjectionSystems; }
            set { GasInjectionSystems = (GasInjectionSystemCollection) value; }
        }

        IInstrument IMetadata.Instrument {
            get { return Instrument; }
            set { Instrument = (InstrumentQuantified) value; }
        }

        ISample IMetadata.Sample {
            get { return Sample; }
            set { Sample = (SampleQuantified) value; }
        }
        

        #region INotifyPropertyChanged Members
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler first means a subscriber leaving between the null check and the call
        /// cannot cause a NullReferenceException.
        /// </summary>
        public void OnPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Serialization / Deserialization Methods

        public string Serialize() {
            StreamReader reader = null;
            MemoryStream memStream = null;

            try {
                memStream = serializeToStream();
                // StreamReader defaults to UTF-8 and skips a byte order mark, which matches what
                // XmlSerializer writes to a raw stream.
                reader = new StreamReader(memStream);
                return reader.ReadToEnd();
            }
            finally {
                // Disposing the reader also disposes the stream, and disposing the MemoryStream
                // again has no effect.
                if (reader != null) reader.Dispose();
                if (memStream != null) memStream.Dispose();
            }
        }

        /// <summary>
        /// Never throws. On failure it returns string.Empty with the exception set, so check the
        /// exception rather than the string.
        /// </summary>
        public string Serialize(out Exception exception) {
            var xml = string.Empty;
            exception = null;
            try {
                xml = Serialize();
            } catch (Exception ex) {
                exception = ex;
            }
            return xml;
        }

        //--Serialize property to make nice and fast
        static XmlSerializer _serializer;
        private static XmlSerializer serializer {
            get {
                // Built once and reused, because constructing an XmlSerializer for a type
                // generates serialization code, which is costly to repeat on every call.
                return _serializer ?? (_serializer = new XmlSerializer(typeof(MetadataQuantified)));
            }
        }

        private MemoryStream serializeToStream() {
            // add namespace declarations to output
            var namespaces = new XmlSerializerNamespaces();
            // Declaring the prefixes once on the root element saves repeating them on each element
            // that uses them.
            namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            namespaces.Add("nil", "http://schemas.metadata.example/Metadata/v1/2013/07");

            var memStream = new MemoryStream();
            serializer.Serialize(memStream, this, namespaces);
            // Rewinding lets callers read from the first byte. The caller owns the returned stream
            // and must dispose it.
            memStream.Seek(0, SeekOrigin.Begin);
            return memStream;
        }

        /// <summary>
        /// No exception escapes. On failure obj is null, the exception is handed back and false is
        /// returned.
        /// </summary>
        public static bool Deserialize(string xml, out MetadataQuantified obj, out Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex) {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out MetadataQuantified obj) {
            Exception exception;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// A null xml throws ArgumentNullException when the StringReader is created.
        /// </summary>
        public static MetadataQuantified Deserialize(string xml) {
            StringReader stringReader = null;
            try {
                stringReader = new StringReader(xml);
                // When reading from a TextReader, the parser ignores the encoding named in the XML
                // declaration, so text that is already decoded parses whatever that declaration
                // says. Malformed XML or an unexpected root element throws
                // InvalidOperationException from the serializer.
                return (MetadataQuantified)serializer.Deserialize(System.Xml.XmlReader.Create(stringReader));
            }
            finally {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        public bool SaveToFile(string fileName, out Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Serializing before opening the file means a serialization failure leaves any existing
        /// file untouched.
        /// </summary>
        public void SaveToFile(string fileName) {
            var xml = Serialize();
            // Encoding.Unicode writes UTF-16 with a byte order mark, and false overwrites an
            // existing file. The XML declaration keeps the encoding the serializer used for its
            // in-memory stream, so readers must go by the byte order mark, as LoadFromFile does.
            using (var writer = new StreamWriter(fileName, false, Encoding.Unicode)) {
                writer.WriteLine(xml);
                writer.Close();
            }
        }

        /// <summary>
        /// obj stays null whenever false is returned, whether the file could not be opened or its
        /// XML could not be deserialized.
        /// </summary>
        public static bool LoadFromFile(string fileName, out MetadataQuantified obj, out Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Lets callers that hold the interface type load directly. obj is null whenever false is
        /// returned.
        /// </summary>
        public static bool LoadFromFile(string fileName, out IMetadataQuantified obj, out Exception exception) {
            MetadataQuantified metadata;
            var result = LoadFromFile(fileName, out metadata, out exception);
            obj = metadata;
            return result;
        }

        public static bool LoadFromFile(string fileName, out MetadataQuantified obj) {
            Exception exception;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out IMetadataQuantified obj) {
            Exception exception;
            MetadataQuantified metadata;
            var result = LoadFromFile(fileName, out metadata, out exception);
            obj = metadata;
            return result;
        }
        
        public static MetadataQuantified LoadFromFile(string fileName) {
            FileStream fs = null;
            StreamReader streamReader = null;
            try {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // StreamReader detects the byte order mark, so UTF-16 files written by SaveToFile
                // and plain UTF-8 files both decode.
                streamReader = new StreamReader(fs);
                var xml = streamReader.ReadToEnd();
                // Closing before parsing releases the file while deserialization runs. The Dispose
                // calls below then only matter if reading throws, and a second Dispose has no
                // effect.
                streamReader.Close();
                fs.Close();

                return Deserialize(xml);
            }
            finally {
                if (fs != null) fs.Dispose();
                if (streamReader != null) streamReader.Dispose();
            }
        }
        #endregion

        #region Copy/Clone Methods
        /// <summary>
        /// Shallow: the clone shares every section object with this instance, so a change to a
        /// section shows in both. It also keeps the same PropertyChanged subscribers, which then
        /// receive the clone as sender.
        /// </summary>
        public IMetadataQuantified Clone() { return (MetadataQuantified)MemberwiseClone(); }

        [Obsolete]
        public IMetadataQuantified DeepCopy() { return Copy(); }

        public IMetadataQuantified Copy() {
            // The round trip through XML gives a copy that shares no section objects with this
            // one. Only what serializes carries over: sections whose ShouldSerialize method
            // returns false come back as new empty instances on first read, and PropertyChanged
            // subscribers are not copied.
            var newMetadata = Deserialize(Serialize());
            newMetadata.Core.Guid = System.Guid.NewGuid();
            return newMetadata;
        }
        #endregion

        #region Validation Methods
        /// <summary>
        /// The resource is looked up by exact, case-sensitive name in the assembly that defines
        /// IMetadata, not in this one. If the XSD is renamed or moved, the stream is null.
        /// </summary>
        private static readonly string XsdResourcePath = "Rendario.Common.Metadata.Interfaces.XSD.RendarioMetadata1.0.xsd";
        [ThreadStatic]
        private static StringBuilder ValidationErrors;

        /// <summary>
        /// Returns false for any exception, a validation failure included. Use the overload with
        /// the exception to learn the reason.
        /// </summary>
        public bool IsValid() { try { return validateAgainstXsd(this); } catch { return false; } }

        public bool IsValid(out Exception exception) {
            exception = null;
            try { return validateAgainstXsd(this); }
            catch (Exception ex) {
                exception = ex;
                return false;
            }
        }

        public static bool Validate(MetadataQuantified metadata) { try { return validateAgainstXsd(metadata); } catch { return false; } }

        public static bool Validate(MetadataQuantified metadata, out Exception exception) {
            exception = null;
            try { return validateAgainstXsd(metadata); }
            catch (Exception ex) {
                exception = ex;
                return false;
            }
        }


        private static bool validateAgainstXsd(MetadataQuantified metadata) {
            // Each thread has its own message buffer, and each call starts a new one, so messages
            // from an earlier or a concurrent run cannot fail this one.
            ValidationErrors = new StringBuilder();

             using (var xsdStream = Assembly.GetAssembly(typeof(IMetadata)).GetManifestResourceStream(XsdResourcePath))
            {

                var settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
                // ProcessSchemaLocation lets xsi:schemaLocation hints in the document bring in
                // schemas beside the embedded one. ProcessInlineSchema does the same for schemas
                // carried inside the XML.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                // With a handler attached, the reader passes each problem to it instead of
                // throwing at the first one, so all messages in the document are collected.
                settings.ValidationEventHandler += validationCallBack;

                // If the embedded resource is not found, no schema is added. The reader then
                // reports the unmatched content as warnings, which the callback records, so
                // validation fails rather than succeeds.
                if (xsdStream != null)
                {
                    // A null target namespace makes the schema set use the namespace the schema
                    // file declares.
                    settings.Schemas.Add(null, XmlReader.Create(xsdStream));
                }

                using (var ms = metadata.serializeToStream()) {
                    var reader = System.Xml.XmlReader.Create(ms, settings);

                    // The empty loop is deliberate. Validation only happens as the reader
                    // advances, so every node must be read for all callbacks to fire.
                    while (reader.Read())
                    {
                    }
                }
            }
            // Any recorded message, warning or error, becomes an XmlSchemaValidationException.
            // This method never returns false; it either returns true or throws.
            if (ValidationErrors.ToString() != string.Empty) {
                throw new XmlSchemaValidationException(ValidationErrors.ToString());
            }
            return true;

        }
        private static void validationCallBack(object sender, ValidationEventArgs args) {
            // Warnings count as failures too. With ReportValidationWarnings set, content that no
            // loaded schema covers is reported as a warning, so a missing or mismatched schema
            // makes validation throw instead of passing quietly.
            if (args.Severity == XmlSeverityType.Warning) {
                ValidationErrors.AppendLine("Error: Matching schema not found.  No validation occurred." + args.Message);
            }
            else {
                ValidationErrors.AppendLine("Validation error: " + args.Message);
            }
        }
        #endregion
    }
}
