using System;
using System.Linq;
using System.Reflection;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// An Aperture.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(ApertureConverter))]
    [System.ComponentModel.Description("An Aperture.")]
    [System.Xml.Serialization.XmlType("Aperture")]
    public class ApertureQuantified : System.ComponentModel.INotifyPropertyChanged, IApertureQuantified
    {
        /// <summary>
        /// Backing fields. The setters compare against these, so reassigning an equal value raises
        /// no PropertyChanged, except while the stored value is null.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private string nameField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private int numberField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private ApertureType? typeField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private Length diameterField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private int? indexField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private ApertureMechanismType? mechanismTypeField;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private Point<Length>? positionOffsetField;
        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        public ApertureQuantified()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        public ApertureQuantified(int number)
            : this(number, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        /// <param name="name"><see cref="Name"/></param>
        public ApertureQuantified(int number, string name)
            : this(number, name, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        /// <param name="type"><see cref="Type"/></param>
        /// <param name="diameter"><see cref="Diameter"/></param>
        /// <param name="index"><see cref="Index"/></param>
        public ApertureQuantified(int number, ApertureType? type, Length diameter, int? index)
            : this(number, null, type, diameter, index, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        /// <param name="name"><see cref="Name"/></param>
        /// <param name="type"><see cref="Type"/></param>
        /// <param name="diameter"><see cref="Diameter"/></param>
        /// <param name="index"><see cref="Index"/></param>
        public ApertureQuantified(int number, string name, ApertureType? type, Length diameter, int? index)
            : this(number, name, type, diameter, index, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        /// <param name="type"><see cref="Type"/></param>
        /// <param name="diameter"><see cref="Diameter"/></param>
        /// <param name="index"><see cref="Index"/></param>
        /// <param name="mechanismType"><see cref="MechanismType"/></param>
        /// <param name="positionOffset"><see cref="PositionOffset"/></param>
        public ApertureQuantified(int number, ApertureType? type, Length diameter, int? index, ApertureMechanismType? mechanismType, Point<Length>? positionOffset)
            : this(number, null, type, diameter, index, mechanismType, positionOffset)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureQuantified"/> class.
        /// </summary>
        /// <param name="number"><see cref="Number"/></param>
        /// <param name="name"><see cref="Name"/></param>
        /// <param name="type"><see cref="Type"/></param>
        /// <param name="diameter"><see cref="Diameter"/></param>
        /// <param name="index"><see cref="Index"/></param>
        /// <param name="mechanismType"><see cref="MechanismType"/></param>
        /// <param name="positionOffset"><see cref="PositionOffset"/></param>
        public ApertureQuantified(int number, string name, ApertureType? type, Length diameter, int? index, ApertureMechanismType? mechanismType, Point<Length>? positionOffset)
        {
            // Assigns through the properties, not the fields, so each value takes the same path as
            // a later edit. OnPropertyChanged is virtual, so a derived override runs here before
            // the derived constructor body. No handler can be attached yet.
            this.Number = number;
            this.Name = name;
            this.Type = type;
            this.Diameter = diameter;
            this.Index = index;
            this.MechanismType = mechanismType;
            this.PositionOffset = positionOffset;
        }
        #region Interface
        /// <summary>
        /// The sequence of the aperture mechanisms starting at 1 being the top most aperture mechanism in the column.
        /// </summary>
        [System.ComponentModel.Description("The sequence of the aperture mechanisms starting at 1 being the top most aperture mechanism in the column.")]
        public int Number
        {
            get { return this.numberField; }
            set
            {
                // Plain int comparison: only a different number raises PropertyChanged.
                if (this.numberField.Equals(value)) { return; }
                this.numberField = value;
                OnPropertyChanged("Number");
            }
        }

        /// <summary>
        /// Logic for "Number"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeNumber()
        {
            // Serialization and the property grid look for a method named ShouldSerialize plus the
            // property name. ShouldSerializeClass also finds these methods by name, so keep the
            // name and the no-argument bool signature.
            return this.Number.ShouldSerialize();
        }

        /// <summary>
        /// The name of the Aperture.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ApertureNameValuesConverter))]
        [System.ComponentModel.Description("The name of the Aperture.")]
        public string Name
        {
            get { return this.nameField; }
            set
            {
                // While the stored name is null the comparison is skipped, so every assignment
                // raises PropertyChanged, including null onto null.
                if (this.nameField != null && this.nameField.Equals(value)) { return; }
                this.nameField = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Logic for "Name"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeName()
        {
            return this.Name.ShouldSerialize();
        }

        /// <summary>
        /// The type of aperture mechanism.
        /// </summary>
        [System.ComponentModel.Description("The type of aperture mechanism.")]
        public ApertureMechanismType? MechanismType
        {
            get { return this.mechanismTypeField; }
            set
            {
                // With no stored value, every assignment raises PropertyChanged, even null onto
                // null. Nullable Equals compares the underlying values, so an equal value stops
                // here.
                if (this.mechanismTypeField.HasValue && this.mechanismTypeField.Equals(value)) { return; }
                this.mechanismTypeField = value;
                OnPropertyChanged("MechanismType");
            }
        }

        /// <summary>
        /// Logic for "MechanismType"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMechanismType()
        {
            return this.MechanismType.ShouldSerialize();
        }

        /// <summary>
        /// The type of Aperture.
        /// </summary>
        [System.ComponentModel.Description("The type of Aperture.")]
        public ApertureType? Type
        {
            get { return this.typeField; }
            set
            {
                // As for MechanismType: an unset Type raises on every assignment, and an equal set
                // value does not.
                if (this.typeField.HasValue && this.typeField.Equals(value)) { return; }
                this.typeField = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Logic for "Type"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeType()
        {
            return this.Type.ShouldSerialize();
        }

        /// <summary>
        /// For circular apertures, the diameter.
        /// </summary>
        [System.ComponentModel.Description("For circular apertures, the diameter.")]
        public Length Diameter
        {
            get { return this.diameterField; }
            set
            {
                // Length is a reference type here. While unset, every assignment raises
                // PropertyChanged; once set, the comparison relies on Length.Equals.
                if (this.diameterField != null && this.diameterField.Equals(value)) { return; }
                this.diameterField = value;
                OnPropertyChanged("Diameter");
            }
        }

        /// <summary>
        /// Logic for "Diameter"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDiameter()
        {
            return this.Diameter.ShouldSerialize();
        }

        /// <summary>
        /// Numeric indicator of aperture selected.
        /// </summary>
        [System.ComponentModel.Description("Numeric indicator of aperture selected.")]
        public int? Index
        {
            get { return this.indexField; }
            set
            {
                if (this.indexField.HasValue && this.indexField.Equals(value)) { return; }
                this.indexField = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Logic for "Index"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeIndex()
        {
            return this.Index.ShouldSerialize();
        }

        /// <summary>
        /// X, Y position offset from the align position.
        /// </summary>
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.Description("X, Y position offset from the align position.")]
        [System.ComponentModel.Category("Extended")]
        public Point<Length>? PositionOffset
        {
            get { return this.positionOffsetField; }
            set
            {
                // Equality uses Point<Length>'s own Equals. An unset offset raises on every
                // assignment.
                if (this.positionOffsetField.HasValue && this.positionOffsetField.Equals(value)) { return; }
                this.positionOffsetField = value;
                OnPropertyChanged("PositionOffset");
            }
        }

        /// <summary>
        /// Logic for "PositionOffset"
        /// </summary>
        /// <returns>The results of the evaluation as <see cref="bool"/>.</returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePositionOffset()
        {
            return this.PositionOffset.ShouldSerialize<Length>();
        }


        /// <summary>
        /// The plain-number IAperture view. Setting null clears Diameter; a number is wrapped in a
        /// new Length. The getter goes through Length's conversion to double?, so an unset
        /// Diameter reads null.
        /// </summary>
        double? IAperture.Diameter
        {
            get { return this.Diameter; }
            set { this.Diameter = value.HasValue ? new Length(value.Value) : null; }
        }

        System.Windows.Point? IAperture.PositionOffset
        {
            get { return (System.Windows.Point?)this.PositionOffset; }
            set
            {
                // A null value leaves PositionOffset as it was, so this view cannot clear the
                // offset. A value replaces it, with X and Y each wrapped in a new Length.
                if (value.HasValue)
                {
                    this.PositionOffset = new Point<Length>(new Length(value.Value.X), new Length(value.Value.Y));
                }
            }
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Creates a memberwise clone of this instance
        /// </summary>
        /// <returns>New instance of <see cref="IApertureQuantified"/></returns>
        public IApertureQuantified Clone()
        {
            // MemberwiseClone also copies the PropertyChanged backing delegate, so the clone
            // notifies the same handlers. Diameter and Name are the same instances as in the
            // original.
            return (ApertureQuantified)this.MemberwiseClone();
        }

        /// <summary>
        /// Creates a shallow copy of this interface
        /// </summary>
        /// <returns>New instance of <see cref="IApertureQuantified"/></returns>
        public IApertureQuantified Copy()
        {
            // Goes through the constructor, so the copy starts with no PropertyChanged handlers.
            // Reference-typed values such as Diameter and Name are shared, not duplicated.
            return new ApertureQuantified(this.Number, this.Name, this.Type, this.Diameter, this.Index, this.MechanismType, this.PositionOffset);
        }
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">A string that contains the name of the property that is changing</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Every setter funnels through here with its own property name. Public and virtual, so
            // derived types can extend or replace the notification.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ShouldSerialize
        /// <summary>
        /// True when any public method on the runtime type whose name contains ShouldSerialize
        /// returns true. An aperture with nothing to serialize therefore reports false. Each match
        /// is invoked with no arguments and its result cast to bool, so every such public method
        /// must take none and return bool. Any stops at the first true.
        /// </summary>
        internal bool ShouldSerializeClass()
        {
            var methodInfos = GetType().GetMethods();
            return methodInfos.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") &&
                methodInfo.Name != MethodBase.GetCurrentMethod().Name).Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }
        #endregion
    }
}
