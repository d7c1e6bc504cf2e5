using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A name value pair specific to an application that is not part of the Metadata standard.
    /// </summary>
    [Serializable]
    [Description("A name value pair specific to an application that is not part of the Metadata standard.")]
    public class CustomProperty : INotifyPropertyChanged
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private String nameField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String valueField;

        /// <summary>
        /// Constructor required for serialization.
        /// </summary>
        public CustomProperty()
        {
        }

        [Description("The name of the property.")]
        public String Name
        {
            get
            {
                return nameField;
            }
            set
            {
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

        [Description("The value of the property.")]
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

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
