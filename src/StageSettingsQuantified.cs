/*
 * Holds stage metadata (position, holder type, holder temperature and sample loader) as
 * unit-bearing quantity objects. It raises PropertyChanged whenever a setter stores a value that
 * differs from the current one. Each property has a public ShouldSerialize method that defers to
 * ShouldSerializeHelpers, and ShouldSerializeClass calls those methods by reflection to decide
 * whether the object holds anything worth writing. The explicit IStageSettings members expose the
 * same state as plain doubles and the interface StagePosition type, converting in both directions.
 * Both views read and write the same backing fields.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using Rendario.Common.Quantities;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Metadata.Interfaces;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Properties of the Stage position and hardware.
    /// </summary>
    
    [Description("Properties of the Stage position and hardware.")]
    [Serializable]
    [XmlType("StageSettings")]
    [TypeConverter(typeof(StageSettingsConverter))]
    public class StageSettingsQuantified : INotifyPropertyChanged, IStageSettingsQuantified
    {
            /// <summary>
            /// Constructor required for serialization.
            /// </summary>
            internal StageSettingsQuantified() {	}

        /// <summary>
        /// Create based on position
        /// </summary>
        /// <param name="stagePosition"></param>
        /// 
            public StageSettingsQuantified(StagePositionQuantified stagePosition) { this.StagePosition = stagePosition; }

        /// <summary>
        /// Create from XYZ, result will still come back with nulls for tilt and rotation, becasue 
        /// operator can't determine what defaults are meaningful
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// 
            public StageSettingsQuantified(Length x, Length y, Length z) { this.StagePosition = new StagePositionQuantified(x, y, z); }

        /// <summary>
        /// Position of the Stage
        /// </summary>
        [Category("Required")]
        [Description("The position as reported by the stage (X, Y and Z). The Tilt of the stage as reported. Rotation of the stage.")]
        public StagePositionQuantified StagePosition
        {
            get { return this.stagePositionField; }
            set
            {
                // An equal position returns early, so assigning the current position again raises
                // no PropertyChanged.
                if (this.stagePositionField.Equals(value)) return;
                this.stagePositionField = value;
                this.OnPropertyChanged("StagePosition");
            }
        }

        /// <summary>
        /// Hidden from IntelliSense. XmlSerializer and designers find it through the
        /// ShouldSerialize-plus-property-name pattern and leave StagePosition out when it returns
        /// false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeStagePosition()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.StagePosition);
        }

        /// <summary>
        /// Read and written only through StagePosition, so every change passes the equality check
        /// and raises the notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private StagePositionQuantified stagePositionField;

        /// <summary>
        /// The type of holder in the stage
        /// </summary>
        [TypeConverter(typeof(HolderTypeValuesConverter))]
        [Category("Optional")]
        [Description("Identification of the type of specimen holder used.")]
        public string HolderType
        {
            get { return this.holderTypeField; }
            set
            {
                // When the stored value is null the check is skipped, so assigning null over null
                // still raises PropertyChanged. Otherwise string Equals compares ordinally and
                // case-sensitively, so "Cryo" replacing "cryo" notifies.
                if (this.holderTypeField != null && this.holderTypeField.Equals(value)) return;
                this.holderTypeField = value;
                this.OnPropertyChanged("HolderType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeHolderType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.HolderType);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string holderTypeField;

        /// <summary>
        /// For Hardware that can set  temperature.
        /// </summary>
        [Category("Optional")]
        [Description("Only applies to some holder types (cryo, heating).")]
        public Temperature HolderTemperature
        {
            get { return this.holderTemperatureField; }
            set
            {
                // Same early-return rule as HolderType, but equality is decided by Temperature's
                // own Equals.
                if (this.holderTemperatureField != null && this.holderTemperatureField.Equals(value)) return;
                this.holderTemperatureField = value;
                this.OnPropertyChanged("HolderTemperature");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeHolderTemperature()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.HolderTemperature);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Temperature holderTemperatureField;

        /// <summary>
        /// Identify the type of sample loader.
        /// </summary>
        [Description("The type of sample loader mounted on the stage.")]
        [TypeConverter(typeof(SampleLoaderValuesConverter))]
        public string SampleLoader
        {
            get { return this.sampleLoaderField; }
            set
            {
                // Same early-return rule as HolderType: a null current value always lets the
                // assignment through and notifies.
                if (this.sampleLoaderField != null && this.sampleLoaderField.Equals(value)) return;
                this.sampleLoaderField = value;
                this.OnPropertyChanged("SampleLoader");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeSampleLoader()
        {
            return ShouldSerializeHelpers.ShouldSerialize(this.SampleLoader);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string sampleLoaderField;

        #region IStageSettings Members
        /// <summary>
        /// Null if not present.
        /// </summary>
        Double? IStageSettings.HolderTemperature
        {
            // The Temperature reaches callers as a Double? through a conversion the Temperature
            // type supplies, so the number carries no unit.
            get { return this.HolderTemperature; }
            // A null double clears the temperature. Any other value, such as 77.0, becomes new
            // Temperature(77.0) in whatever unit that constructor assumes. It is stored through
            // the public setter, so the equality check and notification still apply.
            set { this.HolderTemperature = value.HasValue ? new Temperature(value.Value) : null; }
        }
        
        Rendario.Common.Metadata.Interfaces.StagePosition IStageSettings.StagePosition
        {
            get
            {
                // An empty quantified position maps to a default interface StagePosition instead
                // of one assembled from its parts.
                if (this.StagePosition.IsEmpty) return new Rendario.Common.Metadata.Interfaces.StagePosition();
                Tilt tilt = new Tilt();
                // With no tilt on the position, the default Tilt is passed on; otherwise Alpha and
                // Beta are copied into the interface Tilt.
                if (this.StagePosition.Tilt != null) tilt = new Tilt(this.StagePosition.Tilt.Value.Alpha, this.StagePosition.Tilt.Value.Beta);
                // X, Y, Z and Rotation are handed over as quantities and turned into the
                // interface's parameter types by conversions those types provide.
                return new Rendario.Common.Metadata.Interfaces.StagePosition(this.StagePosition.X, this.StagePosition.Y, this.StagePosition.Z, this.StagePosition.Rotation, tilt);
            }
            set
            {
                if (value.IsEmpty)
                {
                    // An empty incoming position resets to default(StagePositionQuantified)
                    // through the property, so listeners hear of it if the stored position
                    // differed.
                    this.StagePosition = default(StagePositionQuantified);
                    return;
                }
                TiltQuantified tilt = new TiltQuantified();
                if (value.Tilt != null)
                {
                    Angle alpha = null;
                    Angle beta = null;
                    // Alpha and Beta are wrapped separately, so a missing one stays null. For
                    // example, Alpha 0.2 with Beta null yields TiltQuantified(Angle(0.2), null).
                    if (value.Tilt.Value.Alpha != null) alpha = new Angle(value.Tilt.Value.Alpha.Value);
                    if (value.Tilt.Value.Beta != null) beta = new Angle(value.Tilt.Value.Beta.Value);
                    tilt = new TiltQuantified(alpha, beta);
                }
                // X, Y, Z and Rotation are always wrapped in new quantities; only Tilt may be
                // absent. The public setter then decides whether anything changed.
                this.StagePosition = new StagePositionQuantified(new Length(value.X), new Length(value.Y), new Length(value.Z), new Angle(value.Rotation), tilt);
            }
        }

        #endregion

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
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        internal bool ShouldSerializeClass()
        {
            // GetMethods() returns public methods only, so the public virtual ShouldSerialize
            // methods, including any overrides in derived types, are found.
            var methods = this.GetType().GetMethods();
            var shouldSerializeMethods = from methodInfo in methods
                    where methodInfo.Name.Contains("ShouldSerialize")
                    && methodInfo.Name != System.Reflection.MethodBase.GetCurrentMethod().Name
                    select methodInfo;
            // Any stops at the first method returning true, so the object counts as serializable
            // if at least one property does. Each matched method is invoked with no arguments and
            // its result cast to bool.
            return shouldSerializeMethods.Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }
    }


}
