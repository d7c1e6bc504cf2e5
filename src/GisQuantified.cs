namespace Rendario.Common.Metadata
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Rendario.Common.Metadata.Interfaces;
    using Rendario.Common.Metadata.Interfaces.Quantified;
    using Rendario.Common.Quantities;

    ///<summary>Gas Injection System (GIS) properties.</summary>
    [Serializable, XmlType("Gis"), Description("Gas Injection System (GIS) properties."), TypeConverter(typeof(GisConverter))]
    public class GisQuantified : INotifyPropertyChanged, IGisQuantified, IGis
    {
        #region Fields

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int? portNumberField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string portNameField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private bool? heaterOnField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private bool? gasFlowOnField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private NeedleState needleStateField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Temperature needleTemperatureField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private GasCollection gasesField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private CustomPropertyCollectionCollection customPropertiesField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private CustomSectionCollection customSectionsField;
        #endregion

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        public GisQuantified()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portNumber">Number identifying the port location at which the gas was injected.</param>
        /// <param name="portName">Name of the port at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        /// <param name="gasType">Type of gas injected. Ex. Nitrogen, Argon.</param>
        public GisQuantified(int portNumber, string portName, NeedleState needleState, string gasType) : this()
        {
            // The constructors given only a port name pass int.MinValue, so PortNumber holds that
            // value rather than null. The constructors given only a number pass String.Empty for
            // PortName.
            PortNumber = portNumber;
            PortName = portName;
            NeedleState = needleState;
            // A null or empty gasType leaves Gases unassigned. It then reads as an empty
            // collection through the lazy getter.
            if (!String.IsNullOrEmpty(gasType))
                Gases = new GasCollection { new GasQuantified(gasType) };
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portNumber">Number identifying the port location at which the gas was injected.</param>
        /// <param name="portName">Name of the port at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        public GisQuantified(int portNumber, string portName, NeedleState needleState) : this(portNumber, portName, needleState, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portNumber">Number identifying the port location at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        /// <param name="gasType">Type of gas injected. Ex. Nitrogen, Argon.</param>
        public GisQuantified(int portNumber, NeedleState needleState, string gasType) : this(portNumber, String.Empty, needleState, gasType)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portName">Name of the port at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        /// <param name="gasType">Type of gas injected. Ex. Nitrogen, Argon.</param>
        public GisQuantified(string portName, NeedleState needleState, string gasType) : this(int.MinValue, portName, needleState, gasType)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portNumber">Number identifying the port location at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        public GisQuantified(int portNumber, NeedleState needleState) : this(portNumber, string.Empty, needleState, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GisQuantified"/> class.</summary>
        /// <param name="portName">Name of the port at which the gas was injected.</param>
        /// <param name="needleState">Whether the needle of the TSA was Inserted or Withdrawn at that time.</param>
        public GisQuantified(string portName, NeedleState needleState) : this(int.MinValue, portName, needleState, null)
        {
        }

        #region Properties

        /// <summary>Ordinal number of GIS port. Optional if PortName supplied.</summary>
        ///<value>Use this element to define the numerical port ID on the GIS.</value>
        [Category("Required/Optional"), Description("Ordinal number of GIS port. Optional if PortName supplied.")]
        public int? PortNumber
        {
            get => this.portNumberField;
            set
            {
                // Lifted == on int? treats two nulls as equal and a null against a number as
                // unequal. Null to null is skipped, and any change to or from null raises
                // PortNumber.
                if (this.portNumberField == value) return;
                this.portNumberField = value;
                this.OnPropertyChanged("PortNumber");
            }
        }
        ///<value>Use this element to define the numerical port ID on the GIS.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePortNumber()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.PortNumber);
        }
        /// <summary>The configured GIS port name. Optional if PortNumber supplied.</summary>
        /// <value>Use this element when the port ID will be specified as a port name.</value>
        [Category("Required/Optional"), Description("The configured GIS port name. Optional if PortNumber supplied.")]
        [TypeConverter(typeof(PortNameValuesConverter))]
        public string PortName
        {
            get => this.portNameField;
            set
            {
                // While the field is null the comparison is skipped, so assigning null to a null
                // PortName still raises PortName. A non-null field is compared with string.Equals,
                // which is ordinal and case-sensitive.
                if (this.portNameField != null && this.portNameField.Equals(value)) return;
                this.portNameField = value;
                this.OnPropertyChanged("PortName");
            }
        }
        /// <value>Use this element when the port ID will be specified as a port name.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePortName()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.PortName);
        }

        /// <summary>Whether heater is on.</summary>
        /// <value>Use this element to specify whether the needle of the GIS was being heated.</value>
        [Category("Optional"), Description("Whether heater is on.")]
        public bool? HeaterOn
        {
            get => this.heaterOnField;
            set
            {
                // The early return needs the field to hold a value, so while HeaterOn is unset,
                // every assignment raises HeaterOn, even assigning null again.
                if (this.heaterOnField.HasValue && this.heaterOnField == value) return;
                this.heaterOnField = value;
                this.OnPropertyChanged("HeaterOn");
            }
        }

        /// <value>Use this element to specify whether the needle of the GIS was being heated.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeHeaterOn()
        {
            return ShouldSerializeHelpers.ShouldSerialize(HeaterOn);
        }
        /// <summary>Whether gas is flowing.</summary>
        /// <value>Use this element to specify whether gas selected was being injected into the vacuum system.</value>
        [Category("Optional"), Description("Whether gas is flowing.")]
        public bool? GasFlowOn
        {
            get => this.gasFlowOnField;
            set
            {
                // This follows the HeaterOn rule: while GasFlowOn is unset, every assignment,
                // including null, raises GasFlowOn.
                if (this.gasFlowOnField.HasValue && this.gasFlowOnField == value) return;
                this.gasFlowOnField = value;
                this.OnPropertyChanged("GasFlowOn");
            }
        }
        /// <value>Use this element to specify whether gas selected was being injected into the vacuum system.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeGasFlowOn()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.GasFlowOn);
        }

        /// <summary>The inserted state of the needle.</summary>
        /// <value>Use this element to specify whether the needle of the GIS was Inserted into the vacuum system or Withdrawn out of the vacuum system.</value>
        [Category("Required"), Description("The inserted state of the needle.")]
        public NeedleState NeedleState
        {
            get => this.needleStateField;
            set
            {
                // The static object.Equals boxes both enum values and compares them by value, so
                // assigning the current state raises no event.
                if (Equals(this.needleStateField, value)) return;
                this.needleStateField = value;
                this.OnPropertyChanged("NeedleState");
            }
        }
        /// <value>Use this element to specify whether the needle of the GIS was Inserted into the vacuum system or Withdrawn out of the vacuum system.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeNeedleState()
        {
            // The cast boxes NeedleState as Enum, and that decides which ShouldSerialize overload
            // is bound. Removing the cast could bind a different overload.
            return ShouldSerializeHelpers.ShouldSerialize((Enum)this.NeedleState);
        }
        /// <summary>Temperature of heated needle at time of execution start.</summary>
        /// <value>Use this element to specify the temperature of the GIS needle.</value>
        [Category("Optional"), Description("Temperature of heated needle at time of execution start.")]
        public Temperature NeedleTemperature
        {
            get => this.needleTemperatureField;
            set
            {
                // A null field always takes the new value and raises, even when the new value is
                // also null. Otherwise Temperature.Equals decides whether the value counts as
                // unchanged.
                if (this.needleTemperatureField != null && this.needleTemperatureField.Equals(value)) return;
                this.needleTemperatureField = value;
                this.OnPropertyChanged("NeedleTemperature");
            }
        }
        /// <value>Use this element to specify the temperature of the GIS needle.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeNeedleTemperature()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.NeedleTemperature);
        }

        /// <summary>Collection of Gas properties. One set per Gas type.</summary>
        /// <value>Use this element to specify the behaviors of the gas being injected.</value>
        [Category("Optional"), Description("Collection of Gas properties. One set per Gas type.")]
        public GasCollection Gases
        {
            // The getter never returns null. The first read creates and stores an empty collection
            // without raising PropertyChanged, so an assigned null lasts only until the next read.
            get => this.gasesField ?? (this.gasesField = new GasCollection());
            set
            {
                // Equality here is the collection's own Equals, so an equal but different
                // collection instance may be ignored without being stored.
                if (this.gasesField != null && this.gasesField.Equals(value)) return;
                this.gasesField = value;
                this.OnPropertyChanged("Gases");
            }
        }
        /// <value>Use this element to specify the behaviors of the gas being injected.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeGases()
        {
            // Reading Gases here creates the collection if it was unset, so a serialization check
            // alone allocates one.
            return ShouldSerializeHelpers.ShouldSerialize(this.Gases);
        }

        /// <summary>Tracked properties (name value pairs) specific to an application that are not part of the MetadataNet standard.</summary>
        /// <value>Use this element to a record additional name value pairs for purposes related to your applications needs that would otherwise be lost in transforming XML into an XML Object model.
        /// If you need to record an additional properties that are not defined in the Metadata.NET standard, they are best saved in this section.
        /// Each CustomProperties collection supports a Comment field and an Origin ID field.
        /// A Collection may be labeled identifying which component of a system they were captured by using the Origin field.
        /// Additionally a comment may be used to capture how or why the properties were obtained.
        /// This section is a first place to look for potentially new properties before suggesting any change or update to the core XML schema.</value>
        [Category("Optional"), Description("Tracked properties (name value pairs) specific to an application that are not part of the MetadataNet standard."), XmlArray(ElementName = "CustomPropertyGroup"), XmlArrayItem(ElementName = "CustomProperties")]
        public CustomPropertyCollectionCollection CustomProperties
        {
            // The lazy creation follows the same rule as Gases, so CustomProperties never reads as
            // null.
            get => this.customPropertiesField ?? (this.customPropertiesField = new CustomPropertyCollectionCollection());
            set
            {
                if (this.customPropertiesField != null && this.customPropertiesField.Equals(value)) return;
                this.customPropertiesField = value;
                this.OnPropertyChanged("CustomProperties");
            }
        }
        /// <value>Use this element to a record additional name value pairs for purposes related to your applications needs that would otherwise be lost in transforming XML into an XML Object model.
        /// If you need to record an additional properties that are not defined in the Metadata.NET standard, they are best saved in this section.
        /// Each CustomProperties collection supports a Comment field and an Origin ID field.
        /// A Collection may be labeled identifying which component of a system they were captured by using the Origin field.
        /// Additionally a comment may be used to capture how or why the properties were obtained.
        /// This section is a first place to look for potentially new properties before suggesting any change or update to the core XML schema.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCustomProperties()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.CustomProperties);
        }

        /// <summary>Any Arbitrary application defined xml.</summary>
        /// <value>Use this element to define a custom section.
        /// Care should be taken when defining the section to provide a unique section name to avoid element name clashes with pre and post processing.
        /// It is also suggested that care should be taken on the order of child nodes in the event that the ordered sequence is processed by XSLT to
        /// perform an update to the XML structure.</value>
        [Category("Optional"), Description("Any Arbitrary application defined xml."), XmlArray(ElementName = "CustomSectionGroup"), XmlArrayItem(ElementName = "CustomSection")]
        public CustomSectionCollection CustomSections
        {
            // CustomSections is created lazily like Gases and never reads as null.
            get => this.customSectionsField ?? (this.customSectionsField = new CustomSectionCollection());
            set
            {
                if (this.customSectionsField != null && this.customSectionsField.Equals(value)) return;
                this.customSectionsField = value;
                this.OnPropertyChanged("CustomSections");
            }
        }
        /// <value>Use this element to define a custom section.
        /// Care should be taken when defining the section to provide a unique section name to avoid element name clashes with pre and post processing.
        /// It is also suggested that care should be taken on the order of child nodes in the event that the ordered sequence is processed by XSLT to
        /// perform an update to the XML structure.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeCustomSections()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.CustomSections);
        }

        #region explicit interface properties
        //Explicit interface properties implemented for Quantified objects.
        double? IGis.NeedleTemperature { get => this.NeedleTemperature; set => this.NeedleTemperature = value.HasValue ? new Temperature((double)value) : null; }
        /// <summary>
        /// Both interface views use the one gasesField. The cast means a value that is not a
        /// GasCollection throws InvalidCastException, while null passes through and is replaced by
        /// an empty collection on the next read.
        /// </summary>
        IGasCollection IGis.Gases { get => this.Gases; set => this.Gases = (GasCollection)value; }
        IGasCollectionQuantified IGisQuantified.Gases { get => this.Gases; set => this.Gases = (GasCollection)value; }
        #endregion

        #endregion

        #region public methods

        /// <summary> Create a shallow copy of the object being cloned.  </summary>
        /// <returns>A shallow copy of the object defined in the Metadata.NET standard.</returns>
        public IGisQuantified Clone()
        {
            // MemberwiseClone copies fields only, so the clone shares the Gases, CustomProperties,
            // CustomSections and NeedleTemperature instances with this object. It also shares the
            // PropertyChanged delegate, so handlers attached to the original stay attached to the
            // clone.
            return (GisQuantified)this.MemberwiseClone();
        }

        /// <summary> Create a copy of the object being cloned.
        /// The useful distinction of copy versus clone is that clone can also be used to get a shallow copy of an object where copy is to return a deep copy.  </summary>
        /// <returns>A deep copy of the object defined in the Metadata.NET standard.</returns>
        public IGisQuantified Copy()
        {
            // This new instance has no subscribers when its initializer runs, so none of these
            // assignments reach a handler. The collections are copied, but NeedleTemperature is
            // assigned by reference and stays shared with the source. The getters never return
            // null, so the Copy calls always have a collection to work on.
            return new GisQuantified
            {
                PortNumber = this.PortNumber,
                PortName = this.PortName,
                HeaterOn = this.HeaterOn,
                GasFlowOn = this.GasFlowOn,
                NeedleState = this.NeedleState,
                NeedleTemperature = this.NeedleTemperature,
                Gases = (GasCollection)this.Gases.Copy(),
                CustomProperties = this.CustomProperties.Copy(),
                CustomSections = this.CustomSections.Copy()
            };
        }
        #endregion

        #region PropertyChanged Event

        /// <summary>Occurs when a property value changes. </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>raises the PropertyChange event</summary>
        /// <param name="propertyName">the name of the property that has changed</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional reads the delegate once. A handler removed on another thread
            // between the check and the call therefore cannot cause a null dereference.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region private methods
        /// <summary>collection method to check each public method whose name contains "ShouldSerialize".</summary>
        /// <returns>Flag indicating if the class should be serialized</returns>
        internal bool ShouldSerializeClass()
        {
            var methodInfos = this.GetType().GetMethods();
            var shouldSerializeMethods = from methodInfo in methodInfos
                              where methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != MethodBase.GetCurrentMethod().Name
                              select methodInfo;
            // Every public method of the runtime type whose name contains ShouldSerialize is
            // invoked with no arguments, including those added by derived classes. One that takes
            // parameters would make Invoke throw, and one not returning bool would fail the cast.
            // Any stops at the first true, so later checks are skipped. When every value is unset,
            // the result is false.
            return shouldSerializeMethods.Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }
        #endregion
    }
}
