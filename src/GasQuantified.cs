/*
 * Holds one gas entry, a gas-type string plus an optional crucible Temperature, as bindable
 * properties that raise PropertyChanged only when the value changes. The IGas view reads and
 * writes the same temperature as a plain Double?, converting at that boundary. Clone makes a
 * shallow field copy, Copy rebuilds the object through its constructor, and ShouldSerializeClass
 * reflects over the ShouldSerialize methods as CoreQuantified does.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.Reflection;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    [Serializable]
    [TypeConverter(typeof(GasConverter))]
    [Description("Gas Properties.")]
    [XmlType("Gas")]
    public class GasQuantified : IGasQuantified
    {
        #region Fields
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Temperature crucibleTemperatureField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String gasTypeField;
        #endregion

        #region Constructors
        public GasQuantified()
        {
        }

        public GasQuantified(String gasType)
            : this(gasType, null)
        {
        }

        /// <summary>
        /// Assigns through the setters, so both values pass the same equality checks; no
        /// PropertyChanged handler exists yet, so nothing is raised.
        /// </summary>
        public GasQuantified(String gasType, Temperature crucibleTemperature)
        {
            GasType = gasType;
            CrucibleTemperature = crucibleTemperature;
        }
        #endregion

        #region Public Properties

        [Description("Description of gas-type.")]
        [TypeConverter(typeof (GasTypeValuesConverter))]
        [Category("Required")]
        public String GasType
        {
            get
            {
                return gasTypeField;
            }
            set
            {
                // As with the CoreQuantified strings, a null field skips the comparison, so any
                // assignment to a null GasType, null included, raises the event.
                if (gasTypeField != null &&
                   gasTypeField.Equals(value))
                {
                    return;
                }

                gasTypeField = value;
                OnPropertyChanged("GasType");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeGasType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(GasType);
        }
        
        [Description("Temperature of crucible at the time of GIS open.")]
        [Category("Optional")]
        public Temperature CrucibleTemperature
        {
            get { return crucibleTemperatureField; }
            set
            {
                // Equality here is Temperature's own Equals; while the field is null, any
                // assignment, null included, raises PropertyChanged.
                if (crucibleTemperatureField != null &&
                    crucibleTemperatureField.Equals(value))
                {
                    return;
                }

                crucibleTemperatureField = value;

                OnPropertyChanged("CrucibleTemperature");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeCrucibleTemperature()
        {
            return ShouldSerializeHelpers.ShouldSerialize(CrucibleTemperature);
        }

        /// <summary>
        /// The getter relies on Temperature converting to Double?. The setter wraps a value in a
        /// new Temperature or stores null, so an equal number raises the event unless
        /// Temperature.Equals treats the new instance as equal.
        /// </summary>
        Double? IGas.CrucibleTemperature
        {
            get
            {
                return CrucibleTemperature;
            }
            set
            {
                CrucibleTemperature = value.HasValue ? new Temperature(value.Value) : null;
            }
        }
        #endregion

        #region Cloning/Copying
        /// <summary>
        /// Reference copy.
        ///</summary>
        ///<returns>
        ///A reference new instance with the same value as this instance.
        ///</returns>
        public IGasQuantified Clone()
        {
            // MemberwiseClone copies every field, including the PropertyChanged backing delegate
            // and the Temperature reference, so the clone shares subscribers and the temperature
            // object with the original.
            return (GasQuantified)MemberwiseClone();
        }

        /// <summary>
        /// Value copy.
        ///</summary>
        ///<returns>
        ///A new instance with the same value as this instance.
        ///</returns>
        public IGasQuantified Copy()
        {
            // The new instance starts with no subscribers but receives the same Temperature
            // reference rather than a copy of it.
            return new GasQuantified(GasType, CrucibleTemperature);
        }
        #endregion

        #region OnPropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Helper Methods
        internal Boolean ShouldSerializeClass()
        {
            var methodInfoCollection = GetType().GetMethods();
            // Only public methods are listed, so this internal method is not among them; the
            // result is true when any public ShouldSerialize method returns true.
            return methodInfoCollection.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != MethodBase.GetCurrentMethod().Name).Any(methodInfo => ((bool)methodInfo.Invoke(this, null)));
        }
        #endregion
    }
}
