using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// One group of custom properties (name value pairs), with a Comment on how or why they were
    /// obtained and the Origin, the component of the system that captured them.
    /// <para>
    /// It is a class that holds its items rather than a List subclass, because XmlSerializer
    /// writes only the items of a list and would drop Comment and Origin. The XML keeps the shape
    /// of a list: &lt;CustomProperties Comment="..." Origin="..."&gt; with one CustomProperty
    /// element per item.
    /// </para>
    /// </summary>
    [Serializable]
    [Description("A group of custom properties (name value pairs) with a comment and an origin.")]
    public class CustomPropertyCollection : INotifyPropertyChanged
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private String commentField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String originField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<Label> propertiesField;

        /// <summary>
        /// Constructor required for serialization.
        /// </summary>
        public CustomPropertyCollection()
        {
        }

        [XmlAttribute]
        [Description("How or why the properties were obtained.")]
        public String Comment
        {
            get
            {
                return commentField;
            }
            set
            {
                if (commentField != null &&
                    commentField.Equals(value))
                {
                    return;
                }

                commentField = value;
                OnPropertyChanged("Comment");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeComment()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Comment);
        }

        [XmlAttribute]
        [Description("The component of the system that captured the properties.")]
        public String Origin
        {
            get
            {
                return originField;
            }
            set
            {
                if (originField != null &&
                    originField.Equals(value))
                {
                    return;
                }

                originField = value;
                OnPropertyChanged("Origin");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeOrigin()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Origin);
        }

        /// <summary>
        /// The name value pairs, one CustomProperty element each. The getter never returns null:
        /// the first read creates and stores an empty list.
        /// </summary>
        [XmlElement("CustomProperty")]
        [Description("The name value pairs of this group.")]
        public List<Label> Properties
        {
            get
            {
                return propertiesField ?? (propertiesField = new List<Label>());
            }
            set
            {
                if (propertiesField != null &&
                    propertiesField.Equals(value))
                {
                    return;
                }

                propertiesField = value;
                OnPropertyChanged("Properties");
            }
        }

        /// <summary>
        /// Reads the field, so the check does not create the empty list the getter would.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeProperties()
        {
            return ShouldSerializeHelpers.ShouldSerialize(propertiesField);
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
