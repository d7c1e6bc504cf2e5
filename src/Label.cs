/*
 * A name and value pair that raises PropertyChanged when Name or Value is set to a different
 * string. Each ShouldSerialize method hands its property to ShouldSerializeHelpers, and its name
 * lets XmlSerializer and designers ask whether that property should be written.
 */
using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A name value pair descriptor that conforms to the Data Services label types.
    /// </summary>
    [Serializable]
    [Description("A name value pair descriptor that conforms to the Data Services label types.")]
    public class Label : INotifyPropertyChanged
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private String nameField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String valueField;

        /// <summary>
        /// Constructor required for serialization.
        /// </summary>
        public Label()
        {
        }

        [Description("The name of the pair.")]
        public String Name
        {
            get
            {
                return nameField;
            }
            set
            {
                // Setting the string the field already holds returns before raising the event. A
                // null field never matches, so assigning null over null still raises
                // PropertyChanged.
                if (nameField != null &&
                    nameField.Equals(value))
                {
                    return;
                }

                nameField = value;
                OnPropertyChanged("Name");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeName()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Name);
        }

        [Description("The value of the pair.")]
        public String Value
        {
            get
            {
                return valueField;
            }
            set
            {
                if (valueField != null &&
                    valueField.Equals(value))
                {
                    return;
                }

                valueField = value;
                OnPropertyChanged("Value");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeValue()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Value);
        }

        #region OnPropertyChanged

        /// <summary>
        /// The attribute applies to the event's backing field, so subscribers are not carried along
        /// by binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the check and
            // the call cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
