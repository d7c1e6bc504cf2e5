/*
 * Holds the core metadata of one result file (identifiers, checksums, file name and time, user,
 * comment and the producing application) as bindable, XML-serializable properties. Every setter
 * compares the incoming value with the stored one and returns early when they match; otherwise it
 * stores the value and raises PropertyChanged through OnPropertyChanged. Each property has a
 * paired public ShouldSerialize method that delegates to ShouldSerializeHelpers. XmlSerializer and
 * property grids look these methods up by name, and ShouldSerializeClass reflects over them to
 * decide whether the object has anything to write at all.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces;
using System.ComponentModel.Design;
using System.Reflection;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    [Serializable]
    [Description("Core file properties.")]
    [TypeConverter(typeof (CoreConverter))]
    [XmlType("Core")]
    public class CoreQuantified: ICoreQuantified
    {
        #region Fields
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Guid guidField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Guid? parentGuidField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Byte[] md5ChecksumField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Byte[] privateChecksumField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String fileNameField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private DateTime? fileDatetimeField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String userIDField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String commentField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String applicationSoftwareField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String applicationSoftwareVersionField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private String applicationComputerNameField;
        #endregion

        #region Constructors
        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one leaves every field at its
        /// default.
        /// </summary>
        public CoreQuantified()
        {
        }

        /// <summary>
        /// Leaves Md5Checksum null, which the four-argument overload then assigns.
        /// </summary>
        public CoreQuantified(Guid guid, String applicationSoftware, String applicationSoftwareVersion)
            : this(guid, null, applicationSoftware, applicationSoftwareVersion)
        {

        }

        /// <summary>
        /// Assigns through the setters rather than the fields, so each value passes the same
        /// equality guard and calls the virtual OnPropertyChanged; the base implementation finds no
        /// handler attached during construction and raises nothing.
        /// </summary>
        public CoreQuantified(Guid guid, Byte[] md5Checksum, String applicationSoftware, String applicationSoftwareVersion)
        {
            Guid = guid;
            Md5Checksum = md5Checksum;
            ApplicationSoftware = applicationSoftware;
            ApplicationSoftwareVersion = applicationSoftwareVersion;
        }

        #endregion

        #region Public Properties

        [Category("Required")]
        [Description("Used internal to RENDARIO systems as unique-id of the Image instance.")]
        public Guid Guid
        {
            get
            {
                return guidField;
            }
            set
            {
                // The early return needs a non-empty current value: reassigning a Guid already
                // stored returns silently, but assigning Guid.Empty while the field is still
                // Guid.Empty stores it again and raises PropertyChanged.
                if (guidField != Guid.Empty &&
                    guidField.Equals(value))
                {
                    return;
                }

                guidField = value;
                OnPropertyChanged("Guid");
            }
        }

        /// <summary>
        /// XmlSerializer and PropertyGrid find this method through the pattern ShouldSerialize plus
        /// the property name; when it returns false the element is left out of the XML. It is
        /// public so reflection and ShouldSerializeClass can find it, and virtual so a subclass can
        /// change the decision.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeGuid()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Guid);
        }

        [Category("Optional")]
        [Description("RENDARIO system ID of the image from which this image was derived.")]
        public Guid? ParentGuid
        {
            get
            {
                return parentGuidField;
            }
            set
            {
                // On the nullable field the lifted != is true for null, so null.Equals(null) is
                // reached and assigning null to a null ParentGuid returns without an event; only a
                // stored Guid.Empty bypasses the guard, as in Guid.
                if (parentGuidField != Guid.Empty && 
                    parentGuidField.Equals(value))
                {
                    return;
                }

                parentGuidField = value;
                OnPropertyChanged("ParentGuid");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeParentGuid()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ParentGuid);
        }

        /// <summary>
        /// DataType hexBinary makes XmlSerializer write the array as hexadecimal text instead of
        /// the default base64.
        /// </summary>
        [XmlElement(DataType = "hexBinary")]
        [Description("MD5 hash of binary result data. Used to determine duplicate results (when importing), or modification (checksum).")]
        [Category("Optional")]
        public Byte[] Md5Checksum
        {
            get
            {
                return md5ChecksumField;
            }
            set
            {
                // Arrays compare by reference here, so assigning a different array holding
                // identical bytes still replaces the field and raises PropertyChanged; only the
                // very same instance is ignored. A null field skips the check, so null over null
                // also raises the event.
                if (md5ChecksumField != null &&
                    md5ChecksumField.Equals(value))
                {
                    return;
                }

                md5ChecksumField = value;
                OnPropertyChanged("Md5Checksum");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeMd5Checksum()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Md5Checksum);
        }

        /// <summary>
        /// Written as hexBinary like Md5Checksum, and its setter makes the same reference-only
        /// comparison.
        /// </summary>
        [XmlElement(DataType = "hexBinary")]
        [Category("Optional")]
        [Description("Vendor-specific checksum used for proprietary purposes such as validating the image was from a particular instrument manufacturer.")]
        public Byte[] PrivateChecksum
        {
            get
            {
                return privateChecksumField;
            }
            set
            {
                if (privateChecksumField != null &&
                    privateChecksumField.Equals(value))
                {
                    return;
                }

                privateChecksumField = value;
                OnPropertyChanged("PrivateChecksum");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializePrivateChecksum()
        {
            return ShouldSerializeHelpers.ShouldSerialize(PrivateChecksum);
        }


        [Description("Filename and extension (but not path) that is the pixel content (binary data) described by this metadata.")]
        [Category("Optional")]
        public String FileName
        {
            get
            {
                return fileNameField;
            }
            set
            {
                // String.Equals compares by content, so only an equal string is ignored; the null
                // check exists to guard the instance call, which means that while the field is
                // null every assignment, null included, raises PropertyChanged. The other string
                // setters follow the same rule.
                if (fileNameField != null &&
                    fileNameField.Equals(value))
                {
                    return;
                }

                fileNameField = value;
                OnPropertyChanged("FileName");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeFileName()
        {
            return ShouldSerializeHelpers.ShouldSerialize(FileName);
        }


        [Description("Date-time when result file is created. (Usually soon after the acquisition datetime.)")]
        [TypeConverter(typeof (DateTimePickerConverter))]
        [Editor(typeof (DateTimePickerEditor), typeof (UITypeEditor))]
        [Category("Optional")]
        public DateTime? FileDatetime
        {
            get
            {
                return fileDatetimeField;
            }
            set
            {
                // Nullable Equals can be called on a null field, so no guard is needed: null over
                // null and an identical date both return early, while a change between null and a
                // value raises the event.
                if (fileDatetimeField.Equals(value))
                {
                    return;
                }

                fileDatetimeField = value;
                OnPropertyChanged("FileDatetime");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeFileDatetime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(FileDatetime);
        }

        [Category("Optional")]
        [Description("The User ID or User Name of the user running the process that acquired the image.")]
        public String UserID
        {
            get
            {
                return userIDField;
            }
            set
            {
                if (userIDField != null &&
                    userIDField.Equals(value))
                {
                    return;
                }

                userIDField = value;
                OnPropertyChanged("UserID");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeUserID()
        {
            return ShouldSerializeHelpers.ShouldSerialize(UserID);
        }

        [Description("User provided description or comment.")]
        [Editor(typeof (MultilineStringEditor), typeof (UITypeEditor))]
        [Category("Optional")]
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


        [Description("The application the user interacts with to setup the acquisition; application that saves the Image.")]
        [Category("Required")]
        public String ApplicationSoftware
        {
            get
            {
                return applicationSoftwareField;
            }
            set
            {
                if (applicationSoftwareField != null &&
                    applicationSoftwareField.Equals(value))
                {
                    return;
                }

                applicationSoftwareField = value;
                OnPropertyChanged("ApplicationSoftware");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeApplicationSoftware()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ApplicationSoftware);
        }

        [Category("Required")]
        [Description("4-part version number: #.#.#.#.")]
        public String ApplicationSoftwareVersion
        {
            get
            {
                return applicationSoftwareVersionField;
            }
            set
            {
                if (applicationSoftwareVersionField != null &&
                    applicationSoftwareVersionField.Equals(value))
                {
                    return;
                }

                applicationSoftwareVersionField = value;
                OnPropertyChanged("ApplicationSoftwareVersion");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeApplicationSoftwareVersion()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ApplicationSoftwareVersion);
        }


        [Description("Represents the computer that the Application Software is running on which could be the same or different from the Acquisition and Control software.")]
        [Category("Optional")]
        public String ApplicationComputerName
        {
            get
            {
                return applicationComputerNameField;
            }
            set
            {
                if (applicationComputerNameField != null &&
                    applicationComputerNameField.Equals(value))
                {
                    return;
                }

                applicationComputerNameField = value;
                OnPropertyChanged("ApplicationComputerName");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeApplicationComputerName()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ApplicationComputerName);
        }
        #endregion

        #region OnPropertyChanged

        /// <summary>
        /// The class is [Serializable], so the event's backing delegate is excluded from binary
        /// serialization; otherwise the subscribers would be serialized along with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // snapshot, so a handler removed in between cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// GetMethods() returns only the public methods of the runtime type, subclasses included,
        /// so this internal method never appears in the list. Each public method whose name
        /// contains ShouldSerialize is invoked without arguments and cast to bool, and Any stops at
        /// the first true. The result is true when at least one of them returns true.
        /// </summary>
        internal Boolean ShouldSerializeClass()
        {
            var methodInfoCollection = GetType().GetMethods();
            return methodInfoCollection.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != MethodBase.GetCurrentMethod().Name).Any(methodInfo => ((bool)methodInfo.Invoke(this, null)));
        }
        #endregion


    }
}
