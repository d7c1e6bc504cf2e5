/*
 * Holds vacuum metadata: a vacuum mode plus pressures at the sample, the electron and ion sources,
 * the electron and ion columns, and the projection chamber. The pressures are Pressure quantities,
 * and each setter raises PropertyChanged when it stores a new value. Each property has a public
 * ShouldSerialize method that XmlSerializer and designers use to skip empty entries, and
 * ShouldSerializeClass runs them by reflection to tell whether the object has any content. The
 * explicit IVacuumProperties members present each pressure as a nullable double, wrapping and
 * unwrapping Pressure objects over the same fields. VacuumPropertiesConverter gives the object an
 * expandable view with a fixed label in property grids.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using Rendario.Common.Quantities;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Metadata.Interfaces;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Properties of the vacuum subsystem.
    /// </summary>
    [Description("Properties of the vacuum subsystem.")]
    [Serializable]
    [XmlType("VacuumProperties")]
    [TypeConverter(typeof(VacuumPropertiesConverter))]
    public class VacuumPropertiesQuantified : INotifyPropertyChanged, IVacuumPropertiesQuantified
    {
        /// <summary>
        /// The pressure near the sample.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure near the sample.")]
        public Pressure SamplePressure
        {
            get { return this.samplePressureField; }
            set
            {
                // A null field skips the comparison, so the assignment always goes through and
                // notifies. An equal Pressure, judged by Pressure's Equals, returns without
                // raising PropertyChanged.
                if (this.samplePressureField != null && this.samplePressureField.Equals(value)) return;
                this.samplePressureField = value;
                this.OnPropertyChanged("SamplePressure");
            }
        }

        /// <summary>
        /// Hidden from IntelliSense. Found by name pattern, so renaming SamplePressure without
        /// renaming this method leaves the property always written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeSamplePressure() 
        { 
            // Whether an empty or null pressure counts as worth writing is decided entirely by
            // ShouldSerializeHelpers.
            return ShouldSerializeHelpers.ShouldSerialize(SamplePressure); 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure samplePressureField;

        /// <summary>
        /// Mode the vacuum is in.
        /// </summary>
        [Category("Optional")]
        [Description("Mode the vacuum is in.")]
        public VacuumMode? VacuumMode
        {
            get { return this.vacuumModeField; }
            set
            {
                // HasValue guards the comparison, so going from no mode to a mode, or assigning
                // null while already null, always notifies. Assigning the same mode returns early.
                if (this.vacuumModeField.HasValue && this.vacuumModeField.Equals(value)) return;
                this.vacuumModeField = value;
                this.OnPropertyChanged("VacuumMode");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeVacuumMode()
        {
            // The nullable enum goes to the same helper as the pressures, which decides how a null
            // mode is treated.
            return ShouldSerializeHelpers.ShouldSerialize(this.VacuumMode);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private VacuumMode? vacuumModeField;

        /// <summary>
        /// The pressure near the Electron source.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure near the Electron source.")]
        public Pressure ElectronSourcePressure
        {
            get { return this.electronSourcePressureField; }
            set
            {
                // Same null-then-compare rule as SamplePressure. This field also backs the
                // interface's ElectronSourcePressure view below.
                if (this.electronSourcePressureField != null && this.electronSourcePressureField.Equals(value)) return;
                this.electronSourcePressureField = value;
                this.OnPropertyChanged("ElectronSourcePressure");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeElectronSourcePressure() 
        { 
            return ShouldSerializeHelpers.ShouldSerialize(ElectronSourcePressure);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure electronSourcePressureField;

        /// <summary>
        /// The pressure near the Ion source.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure near the Ion source.")]
        public Pressure IonSourcePressure
        {
            get { return this.ionSourcePressureField; }
            set
            {
                // Same early-return pattern. A PropertyChanged event therefore means a different
                // value, except when the old value was null.
                if (this.ionSourcePressureField != null && this.ionSourcePressureField.Equals(value)) return;
                this.ionSourcePressureField = value;
                this.OnPropertyChanged("IonSourcePressure");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeIonSourcePressure()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.IonSourcePressure);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure ionSourcePressureField;

        /// <summary>
        /// The pressure inside the Electron column.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure inside the Electron column.")]
        public Pressure ElectronColumnPressure
        {
            get { return this.electronColumnPressureField; }
            set
            {
                // The property name passed to OnPropertyChanged must match the property exactly,
                // because bound listeners match on that string.
                if (this.electronColumnPressureField != null && this.electronColumnPressureField.Equals(value)) return;
                this.electronColumnPressureField = value;
                this.OnPropertyChanged("ElectronColumnPressure");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeElectronColumnPressure()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.ElectronColumnPressure);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure electronColumnPressureField;

        /// <summary>
        /// The pressure inside the Ion column.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure inside the Ion column.")]
        public Pressure IonColumnPressure
        {
            get { return this.ionColumnPressureField; }
            set
            {
                // Same null-then-compare rule as the other pressure setters.
                if (this.ionColumnPressureField != null && this.ionColumnPressureField.Equals(value)) return;
                this.ionColumnPressureField = value;
                this.OnPropertyChanged("IonColumnPressure");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeIonColumnPressure()
        {
            return ShouldSerializeHelpers.ShouldSerialize(IonColumnPressure);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure ionColumnPressureField;

        /// <summary>
        /// The pressure in the Projection chamber.
        /// </summary>
        [Category("Optional")]
        [Description("The pressure in the Projection chamber.")]
        public Pressure ProjectionChamberPressure
        {
            get { return this.projectionChamberPressureField; }
            set
            {
                // Same rule. This is the last of the six pressures that the interface members and
                // ShouldSerializeClass also cover.
                if (this.projectionChamberPressureField != null && this.projectionChamberPressureField.Equals(value)) return;
                this.projectionChamberPressureField = value;
                this.OnPropertyChanged("ProjectionChamberPressure");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeProjectionChamberPressure()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ProjectionChamberPressure);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Pressure projectionChamberPressureField;

        /// <summary>
        /// Propeties-changed handler.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Properties-changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region IVacuumProperties Members

        Double? IVacuumProperties.ElectronColumnPressure
        {
            // Pressure reaches callers as a Double? through a conversion Pressure supplies. Both
            // views read the same field.
            get { return this.ElectronColumnPressure; }
            // A null double clears the pressure. A value such as 5e-5 becomes new Pressure(5e-5)
            // in whatever unit that constructor assumes, and goes through the public setter so the
            // equality check and notification apply.
            set { this.ElectronColumnPressure = value == null ? null : new Pressure(value.Value); }
        }

        Double? IVacuumProperties.ElectronSourcePressure
        {
            get { return this.ElectronSourcePressure; }
            set { this.ElectronSourcePressure = value == null ? null : new Pressure(value.Value); }
        }

        Double? IVacuumProperties.IonColumnPressure
        {
            get { return this.IonColumnPressure; }
            set { this.IonColumnPressure = value == null ? null : new Pressure(value.Value); }
        }

        Double? IVacuumProperties.IonSourcePressure
        {
            get { return this.IonSourcePressure; }
            set { this.IonSourcePressure = value == null ? null : new Pressure(value.Value); }
        }

        Double? IVacuumProperties.ProjectionChamberPressure
        {
            get { return this.ProjectionChamberPressure; }
            set { this.ProjectionChamberPressure = value == null ? null : new Pressure(value.Value); }
        }

        /// <summary>
        /// Like the other five interface pressures, this maps null to null and wraps any number in
        /// a new Pressure.
        /// </summary>
        Double? IVacuumProperties.SamplePressure
        {
            get { return this.SamplePressure; }
            set { this.SamplePressure = value == null ? null : new Pressure(value.Value); }
        }

        #endregion


        internal bool ShouldSerializeClass()
        {
            // GetMethods() returns public methods only, so every public ShouldSerialize method
            // here and in derived types is a candidate.
            var methods = this.GetType().GetMethods();
            var shouldSerializeMethods = from methodInfo in methods
                    where methodInfo.Name.Contains("ShouldSerialize")
                    && methodInfo.Name != System.Reflection.MethodBase.GetCurrentMethod().Name
                    select methodInfo;
            // Any stops at the first true result, so one set pressure or mode is enough for the
            // whole object to be written. Each candidate is invoked with no arguments and cast to
            // bool.
            return shouldSerializeMethods.Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }
    }


    
    /// <summary>
    /// ExpandableObjectConverter lets a property grid open the object into its mode and pressures,
    /// while this subclass supplies the collapsed one-line label.
    /// </summary>
    public class VacuumPropertiesConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Declaring string as a target lets the grid request a text summary; other targets are
            // answered by the base converter.
            return destinationType == typeof(string)
                || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only a string request for a VacuumPropertiesQuantified gets the fixed label. Other
            // targets, other value types and null values fall through to the base converter.
            if (destinationType == typeof(string) && value is VacuumPropertiesQuantified)
            {
                // The label is constant and does not reflect which pressures or mode are set.
                return "Vacuum Properties";
            }
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
