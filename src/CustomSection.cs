using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Any arbitrary application defined XML. Every child element of a CustomSection element is
    /// kept as it was read and written back unchanged.
    /// </summary>
    [Serializable]
    [Description("Any Arbitrary application defined xml.")]
    public class CustomSection : INotifyPropertyChanged
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private XmlElement[] elementsField;

        /// <summary>
        /// Constructor required for serialization.
        /// </summary>
        public CustomSection()
        {
        }

        /// <summary>
        /// The application's elements, in document order.
        /// </summary>
        [XmlAnyElement]
        [Description("The application defined elements of the section.")]
        public XmlElement[] Elements
        {
            get
            {
                return elementsField;
            }
            set
            {
                // Array Equals compares references, so only the same array instance is skipped.
                if (elementsField != null &&
                    elementsField.Equals(value))
                {
                    return;
                }

                elementsField = value;
                OnPropertyChanged("Elements");
            }
        }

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
    }
}
