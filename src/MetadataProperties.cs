using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    #region Acquisition

    /// <summary>
    ///     Metadata related to the overall acquisition.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof (AcquisitionConverter))]
    [XmlType(TypeName = "Acquisition")]
    [Description("General properties of the acquisition not related to a specific subsystem.")]
    public class AcquisitionQuantified : INotifyPropertyChanged,
                                         IAcquisitionQuantified
    {
        /// <summary>
        /// Optional values use nullable fields so unset can be told apart from a real value;
        /// AcquisitionDatetime is the only non-nullable one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] private DateTime? acquisitionStartDatetimeField;

        [EditorBrowsable(EditorBrowsableState.Never)] private DateTime acquisitionDatetimeField;

        [EditorBrowsable(EditorBrowsableState.Never)] private Guid? acquisitionIDField;

        [EditorBrowsable(EditorBrowsableState.Never)] private BeamType? beamTypeField;

        [EditorBrowsable(EditorBrowsableState.Never)] private string columnTypeField;

        [EditorBrowsable(EditorBrowsableState.Never)] private SourceType? sourceTypeField;

        /// <summary>
        ///     Metadata related to the overall acquisition.
        /// </summary>
        public AcquisitionQuantified()
        {
        }

        /// <summary>
        ///     Metadata related to the overall acquisition.
        /// </summary>
        public AcquisitionQuantified(DateTime acquisitionStartDatetime, DateTime acquisitionDatetime)
        {
            // No subscriber can be attached yet, so these assignments only store values, unless a
            // derived class overrides OnPropertyChanged.
            AcquisitionDatetime = acquisitionDatetime;
            AcquisitionStartDatetime = acquisitionStartDatetime;
        }

        /// <summary>
        ///     Metadata related to the overall acquisition.
        /// </summary>
        public AcquisitionQuantified(DateTime acquisitionDatetime)
        {
            // Leaves AcquisitionStartDatetime null.
            AcquisitionDatetime = acquisitionDatetime;
        }

        #region general
        /// <summary>
        ///     The UTC time the Acquisition begins.
        /// </summary>
        [Editor(typeof (DateTimePickerEditor), typeof (System.Drawing.Design.UITypeEditor))]
        [Category("Required")]
        [Description("The UTC time when the acquisition is started.")]
        [TypeConverter(typeof (DateTimePickerConverter))]
        public DateTime? AcquisitionStartDatetime
        {
            get { return acquisitionStartDatetimeField; }
            set
            {
                // Nullable Equals treats two nulls as equal, so assigning null to an unset value
                // raises no event.
                if (acquisitionStartDatetimeField.Equals(value))
                    return;

                // Store before notifying so handlers that read the property see the new value.
                acquisitionStartDatetimeField = value;
                // The string must match the property name exactly, since binding listeners use it
                // to find what to refresh.
                OnPropertyChanged("AcquisitionStartDatetime");
            }
        }

        /// <summary>
        /// Hidden from IntelliSense but kept public for XmlSerializer; virtual so a derived class
        /// can change what gets written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAcquisitionStartDatetime()
        {
            // XmlSerializer and the property grid find this by the name ShouldSerialize plus the
            // property name, so it has to be renamed together with the property.
            return ShouldSerializeHelpers.ShouldSerialize(AcquisitionStartDatetime);
        }

        /// <summary>
        ///     Time when result was acquired.  Should be closest time also to when all the acquisition properties were read from
        ///     the system.
        ///     This is the Time the Acquisition completes.
        /// </summary>
        [Editor(typeof (DateTimePickerEditor), typeof (System.Drawing.Design.UITypeEditor))]
        [Description(
            "Time when result was acquired. Should be closest time also to when all the acquisition properties were read from the system.  This is the Time the Acquisition completes."
            )]
        [TypeConverter(typeof (DateTimePickerConverter))]
        [Category("Required")]
        public DateTime AcquisitionDatetime
        {
            get { return acquisitionDatetimeField; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind, so a value differing only in
                // Kind raises no event. A new instance holds default(DateTime), so assigning that
                // raises nothing either.
                if (acquisitionDatetimeField.Equals(value))
                    return;

                acquisitionDatetimeField = value;
                OnPropertyChanged("AcquisitionDatetime");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAcquisitionDatetime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(AcquisitionDatetime);
        }

        /// <summary>
        ///     Optional ID of the acquisition event which may have captured more than one result.
        ///     Multiple results with the same AcquisitionID can be assumed to have been "hardware synced" during
        ///     capture.
        /// </summary>
        [Description(
            "Identifier of the acquisition event which may have captured more than one result. Multiple results with the same AcquisitionID can be assumed to have been \"hardware synced\" during capture."
            )]
        [Category("Optional")]
        public Guid? AcquisitionID
        {
            get { return acquisitionIDField; }
            set
            {
                // This guard skips the comparison while the field is null, so assigning null to an
                // unset value still raises PropertyChanged, unlike AcquisitionStartDatetime.
                if (acquisitionIDField != null && acquisitionIDField.Equals(value))
                    return;

                acquisitionIDField = value;
                OnPropertyChanged("AcquisitionID");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAcquisitionID()
        {
            return ShouldSerializeHelpers.ShouldSerialize(AcquisitionID);
        }

        /// <summary>
        ///     Optional type of acquisition particle of the column.
        /// </summary>
        [Category("Optional")]
        [Description("The type of particle used as primary acquisition of the image.")]
        public BeamType? BeamType
        {
            get { return beamTypeField; }
            set
            {
                if (beamTypeField != null && beamTypeField.Equals(value))
                    return;

                beamTypeField = value;
                OnPropertyChanged("BeamType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeBeamType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(BeamType);
        }

        /// <summary>
        ///     Optional type name of the physical column as if one were to search or procure it. E.g. CM200FEG
        /// </summary>
        [Category("Optional")]
        [Description("The type or model of the physical column used for acquisition.")]
        public string ColumnType
        {
            get { return columnTypeField; }
            set
            {
                // string.Equals here is ordinal and case-sensitive, so a change in case alone
                // counts as a change and raises PropertyChanged.
                if (columnTypeField != null && columnTypeField.Equals(value))
                    return;

                columnTypeField = value;
                OnPropertyChanged("ColumnType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeColumnType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ColumnType);
        }

        /// <summary>
        ///     Optional type of source of the microscope.
        /// </summary>
        [Description("Type of source of the microscope.")]
        [Category("Optional")]
        public SourceType? SourceType
        {
            get { return sourceTypeField; }
            set
            {
                if (sourceTypeField != null && sourceTypeField.Equals(value))
                    return;

                sourceTypeField = value;
                OnPropertyChanged("SourceType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeSourceType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(SourceType);
        }

        #endregion

        #region INotifyPropertyChanged Impelementation

        /// <summary>
        ///     Set to observe when class is modified in a 2-way binding scenario
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Helper method that sets a flag when the property of this class is modified.
        /// </summary>
        /// <param name="propertyName">The name of the property that has been changed.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed on another thread between the check and
            // the call cannot turn into a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ShouldSerialize

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool ShouldSerializeClass()
        {
            // GetMethods lists only public methods, including those a derived class adds; this
            // internal method is never among them.
            System.Reflection.MethodInfo[] methodInfos = GetType().GetMethods();
            // Returns true as soon as any public method whose name contains "ShouldSerialize"
            // reports true, so an owner can leave this object out when none of its properties
            // would be written. Every such public method must take no arguments and return bool,
            // or Invoke or the cast throws.
            return methodInfos.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") &&
                                                   methodInfo.Name != System.Reflection.MethodBase.GetCurrentMethod().
                                                                                                   Name).Any(
                                                                                                       methodInfo =>
                                                                                                       (bool)
                                                                                                       methodInfo.Invoke(
                                                                                                           this, null));
        }

        #endregion
    }

    /// <summary>
    /// Acquisition type converter
    /// </summary>
    public class AcquisitionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Override the convert to method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool
            CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming string lets the grid ask ConvertTo for the row label; the base converter
            // still supplies the expandable child properties.
            if (destinationType == typeof (string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        ///     Convert to overide
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object
            ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                      object value, Type destinationType)
        {
            if ((destinationType == typeof (string)) && value is AcquisitionQuantified)
            {
                // Fixed label for the collapsed row in the property grid instead of the type name;
                // other values and destination types go to the base converter.
                return "General Acquisition";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion

    #region EnergyFilterSettings

    /// <summary>
    ///     Properties of the Energy Filter.
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "EnergyFilterSettings")]
    [TypeConverter(typeof (EnergyFilterSettingsConverter))]
    [Description("Properties of the Energy Filter.")]
    public class EnergyFilterSettingsQuantified : INotifyPropertyChanged,
                                                  IEnergyFilterSettingsQuantified
    {
        /// <summary>
        /// Unit-bearing values are held as Voltage and Length; EnergySelectionSlitInserted and
        /// EntranceApertureType have no number view.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] private Voltage accelerationVoltageOffsetField;

        [EditorBrowsable(EditorBrowsableState.Never)] private Voltage driftTubeVoltageField;

        [EditorBrowsable(EditorBrowsableState.Never)] private Voltage energyShiftField;

        [EditorBrowsable(EditorBrowsableState.Never)] private Voltage energySelectionSlitWidthField;

        [EditorBrowsable(EditorBrowsableState.Never)] private bool? energySelectionSlitInsertedField;

        [EditorBrowsable(EditorBrowsableState.Never)] private Length entranceApertureDiameterField;

        [EditorBrowsable(EditorBrowsableState.Never)] private EntranceApertureType? entranceApertureTypeField;

        #region general
        /// <summary>
        /// The offset on the Accerelation voltage for Energy Filtered Imaging  
        /// </summary>
        [Description("The offset on the acceleration voltage for Energy Filtered Imaging.")]
        [Category("Optional")]
        public Voltage AccelerationVoltageOffset
        {
            get { return accelerationVoltageOffsetField; }
            set
            {
                // Voltage.Equals decides whether a new instance counts as a change. While the
                // field is null, every assignment, null included, raises PropertyChanged.
                if (accelerationVoltageOffsetField != null && accelerationVoltageOffsetField.Equals(value))
                    return;

                accelerationVoltageOffsetField = value;
                OnPropertyChanged("AccelerationVoltageOffset");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAccelerationVoltageOffset()
        {
            return ShouldSerializeHelpers.ShouldSerialize(AccelerationVoltageOffset);
        }

        /// <summary>
        /// The Drift Tube Voltage is the  voltage that is applied to the Drift tube which 
        ///     whic alters the retarding ratio of the secondary electrons captured in the Energy
        ///     Filter.
        /// </summary>
        [Description("The voltage that is applied to the Drift Tube.")]
        [Category("Optional")]
        public Voltage DriftTubeVoltage
        {
            get
            {
                return driftTubeVoltageField;
            }
            set
            {
                if (driftTubeVoltageField != null && driftTubeVoltageField.Equals(value))
                    return;
                driftTubeVoltageField = value;
                OnPropertyChanged("DriftTubeVoltage");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDriftTubeVoltage()
        {
            return ShouldSerializeHelpers.ShouldSerialize(DriftTubeVoltage);
        }

        /// <summary>
        /// Used to shift the image or the Spectrum energy by changing the prism current.
        /// </summary>
        [Category("Optional")]
        [Description("The shift of the image or the Spectrum energy by changing the prism current.")]
        public Voltage EnergyShift
        {
            get
            {
                return energyShiftField;
            }
            set
            {
                if (energyShiftField != null && energyShiftField.Equals(value))
                    return;
                energyShiftField = value;
                OnPropertyChanged("EnergyShift");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEnergyShift()
        {
            return ShouldSerializeHelpers.ShouldSerialize(EnergyShift);
        }

        /// <summary>
        /// The width of the energy selection silt. This can be configured or may be a fixed value depending
        ///     on the system.
        /// </summary>
        [Category("Optional")]
        [Description("The width of the energy selection slit.")]
        public Voltage EnergySelectionSlitWidth
        {
            get
            {
                return energySelectionSlitWidthField;
            }
            set
            {
                if (energySelectionSlitWidthField != null && energySelectionSlitWidthField.Equals(value))
                    return;
                energySelectionSlitWidthField = value;
                OnPropertyChanged("EnergySelectionSlitWidth");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEnergySelectionSlitWidth()
        {
            return ShouldSerializeHelpers.ShouldSerialize(EnergySelectionSlitWidth);
        }

        /// <summary>
        /// Used to indicate the slit is inserted or not.
        /// </summary>
        [Category("Optional")]
        [Description("Indicates whether the slit is inserted or not.")]
        public bool? EnergySelectionSlitInserted
        {
            get
            {
                return energySelectionSlitInsertedField;
            }
            set
            {
                // While unset, assigning null raises PropertyChanged; once set, only a different
                // value does.
                if (energySelectionSlitInsertedField != null && energySelectionSlitInsertedField.Equals(value))
                    return;
                energySelectionSlitInsertedField = value;
                OnPropertyChanged("EnergySelectionSlitInserted");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEnergySelectionSlitInserted()
        {
            return ShouldSerializeHelpers.ShouldSerialize(EnergySelectionSlitInserted);
        }

        /// <summary>
        /// Relevant in Fixed or Selectable Entrance Aperture type. Diamter of the
        ///     Entrance Aperture used. Diamter of the entrance aperture diaphram used for the acquistion.  This must be a selectable entrnace aperture to be relevant. 
        /// </summary>
        [Category("Optional")]
        [Description("The diameter of the entrance aperture used.")]
        public Length EntranceApertureDiameter
        {
            get
            {
                return entranceApertureDiameterField;
            }
            set
            {
                // Length.Equals decides what counts as a change; while the field is null, any
                // assignment raises PropertyChanged.
                if (entranceApertureDiameterField != null && entranceApertureDiameterField.Equals(value))
                    return;
                entranceApertureDiameterField = value;
                OnPropertyChanged("EntranceApertureDiameter");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEntranceApertureDiameter()
        {
            return ShouldSerializeHelpers.ShouldSerialize(EntranceApertureDiameter);
        }

        /// <summary>
        /// The configuration of the Entrance Aperture, e.g. Fixed, Selectable or Retractable.
        /// </summary>
        [Description("The type of entrance aperture.")]
        [Category("Optional")]
        public EntranceApertureType? EntranceApertureType
        {
            get
            {
                return entranceApertureTypeField;
            }
            set
            {
                if (entranceApertureTypeField != null && entranceApertureTypeField.Equals(value))
                    return;
                entranceApertureTypeField = value;
                OnPropertyChanged("EntranceApertureType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeEntranceApertureType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(EntranceApertureType);
        }

        /// <summary>
        /// Plain-number view, reachable only through an IEnergyFilterSettings reference; the
        /// unit-typed property stays the one the grid and XML use.
        /// </summary>
        double? IEnergyFilterSettings.AccelerationVoltageOffset
        {
            get
            {
                // Null stays null; otherwise the number is the Value of the stored Voltage.
                return AccelerationVoltageOffset != null ? AccelerationVoltageOffset.Value : (double?) null;
            }
            set
            {
                // Goes through the public property, so the equality check and PropertyChanged
                // still apply. For 3.5 the property receives new Voltage(3.5); for null it is
                // cleared.
                AccelerationVoltageOffset = value.HasValue ? new Voltage(value.Value) : null;
            }
        }

        double? IEnergyFilterSettings.DriftTubeVoltage
        {
            get
            {
                return DriftTubeVoltage != null ? DriftTubeVoltage.Value : (double?) null;
            }
            set
            {
                // Null clears the property; any number is wrapped in a new Voltage and passed
                // through the public setter.
                DriftTubeVoltage = value.HasValue ? new Voltage(value.Value) : null;
            }
        }

        double? IEnergyFilterSettings.EnergySelectionSlitWidth
        {
            get
            {
                return EnergySelectionSlitWidth != null ? EnergySelectionSlitWidth.Value : (double?) null;
            }
            set
            {
                // Same mapping as the other voltage views: null clears, a number becomes new
                // Voltage(number).
                EnergySelectionSlitWidth = value.HasValue ? new Voltage(value.Value) : null;
            }
        }

        double? IEnergyFilterSettings.EnergyShift
        {
            get
            {
                return EnergyShift != null ? EnergyShift.Value : (double?) null;
            }
            set
            {
                // Null clears; a number becomes a new Voltage set through the public property.
                EnergyShift = value.HasValue ? new Voltage(value.Value) : null;
            }
        }

        double? IEnergyFilterSettings.EntranceApertureDiameter
        {
            get
            {
                // Null stays null; otherwise the Value of the stored Length.
                return EntranceApertureDiameter != null ? EntranceApertureDiameter.Value : (double?) null;
            }
            set
            {
                // Wraps the number in a new Length, so 2.0 stores new Length(2.0); null clears.
                EntranceApertureDiameter = value.HasValue ? new Length(value.Value) : null;
            }
        }

        #endregion

        #region INotifyPropertyChanged Impelementation

        /// <summary>
        /// Set to observe when class is modified in a 2-way binding scenario
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper method that sets a flag when the property of this class is modified.
        /// </summary>
        /// <param name="propertyName">The name of the property that has been changed.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Local copy so the null check and the call see the same delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ShouldSerialize

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool ShouldSerializeClass()
        {
            // Only public methods come back here, derived-class ones included.
            System.Reflection.MethodInfo[] methodInfos = GetType().GetMethods();
            // Any public method whose name contains "ShouldSerialize" is invoked with no arguments
            // and cast to bool, so each one must have that shape; the result is true once one
            // property would be written.
            return methodInfos.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != System.Reflection.MethodBase.GetCurrentMethod().Name).Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }

        #endregion
    }

    /// <summary>
    /// EnergyFilterSettings type converter.
    /// </summary>
    public class EnergyFilterSettingsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Override the convert to method.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool
            CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returning true for string is what makes the grid call ConvertTo for the label.
            if (destinationType == typeof (string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Convert to overide
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object
            ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                      object value, Type destinationType)
        {
            if ((destinationType == typeof (string)) &&
                value is EnergyFilterSettingsQuantified)
            {
                // Fixed label for the collapsed grid row; anything else falls through to the base
                // converter.
                return "Energy Filter";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion
}
