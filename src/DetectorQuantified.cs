using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
	/// <summary>
	/// Quantified Wrapper for a Detector object.
	/// </summary>
[Serializable]
[XmlType("Detector")]
abstract public class DetectorQuantified : INotifyPropertyChanged, IDetectorQuantified, IDetector
{
    /// <summary>
    /// Every setter below raises PropertyChanged unless the stored value is non-null and equal to
    /// the new one.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    private string detectorNameField;

    [EditorBrowsable(EditorBrowsableState.Never)]
    private string detectorTypeField;

    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool? insertedField;

    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool? enabledField;

    [EditorBrowsable(EditorBrowsableState.Never)]
    private CustomPropertyCollectionCollection customPropertiesField;

    [EditorBrowsable(EditorBrowsableState.Never)]
    private CustomSectionCollection customSectionsField;

    /// <summary>
    /// String indicating the type of detector. (The UI Name).
    /// </summary>
    [TypeConverter(typeof(DetectorNameValuesConverter))]
    [System.ComponentModel.Category("Required")]
    [System.ComponentModel.Description("String indicating the type of detector. (The UI Name).")]
    public string DetectorName
    {
    	get { return this.detectorNameField; }
        set 
        {
            // string.Equals compares ordinally and case-sensitively. When the field is null, any
            // assignment raises PropertyChanged, including null onto null.
            if (  this.detectorNameField != null && this.detectorNameField.Equals(value))
            {
                return;
            }

            // No check is made on the value, so null and empty names are stored as given.
            this.detectorNameField = value;
            this.OnPropertyChanged("DetectorName");
        }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeDetectorName()
        { return ShouldSerializeHelpers.ShouldSerialize( DetectorName ); }

	/// <summary>
	/// Unique identifier for the detector model that can be used to cross reference external data such as quantification properties.
	/// </summary>
    [System.ComponentModel.Category("Optional")]
    [System.ComponentModel.Description("Unique identifier for the detector model that can be used to cross reference external data such as quantification properties.")]
    public string DetectorType
    {
    	get { return this.detectorTypeField; }
        set 
        {
            if (  this.detectorTypeField != null && this.detectorTypeField.Equals(value))
            {
                return;
            }

            this.detectorTypeField = value;
            this.OnPropertyChanged("DetectorType");
        }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeDetectorType()
        { return ShouldSerializeHelpers.ShouldSerialize( DetectorType ); }

	/// <summary>
	/// Whether Detector is inserted or not. May or may not contribute to result (see MixContribution).
	/// </summary>
    [System.ComponentModel.Description("Whether Detector is inserted or not. May or may not contribute to result (see MixContribution).")]
    [System.ComponentModel.Category("Optional")]
    public bool? Inserted
    {
    	get { return
            this.insertedField ; }
        set 
        {
            // Without a stored value the comparison is skipped, so setting null on an unset field
            // still raises PropertyChanged. Assigning true over true returns early.
            if (  this.insertedField.HasValue && this.insertedField.Equals(value))
            {
                return;
            }

            this.insertedField = value;
            this.OnPropertyChanged("Inserted");
        }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeInserted()
        { return ShouldSerializeHelpers.ShouldSerialize( Inserted ); }

	/// <summary>
	/// Indicates the detector is switched on, which may influence the optics.
	/// </summary>
    [System.ComponentModel.Category("Optional")]
    [System.ComponentModel.Description("Indicates the detector is switched on, which may influence the optics.")]
    public bool? Enabled
    {
    	get { return
            this.enabledField ; }
        set 
        {
            if (  this.enabledField.HasValue && this.enabledField.Equals(value))
            {
                return;
            }

            this.enabledField = value;
            this.OnPropertyChanged("Enabled");
        }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeEnabled()
        { return ShouldSerializeHelpers.ShouldSerialize( Enabled ); }

	/// <summary>
	/// Tracked properties (name value pairs) specific to an application that are not part of the MetadataNet standard.
	/// </summary>
    [System.ComponentModel.Category("Optional")]
    [XmlArray("CustomPropertyGroup"), XmlArrayItem("CustomProperties")]
    [System.ComponentModel.Description("Tracked properties (name value pairs) specific to an application that are not part of the MetadataNet standard.")]
    public CustomPropertyCollectionCollection  CustomProperties
    {
    	// The getter never returns null. The first read creates and stores an empty collection,
    	// without raising PropertyChanged.
    	get { return
            this.customPropertiesField ?? (this.customPropertiesField = new CustomPropertyCollectionCollection () ); }
        set 
        {
            if (  this.customPropertiesField != null && this.customPropertiesField.Equals(value))
            {
                return;
            }

            // A null assignment is stored, but the next read replaces it with a new empty
            // collection.
            this.customPropertiesField = value;
            this.OnPropertyChanged("CustomProperties");
       }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeCustomProperties()
        { return ShouldSerializeHelpers.ShouldSerialize<CustomPropertyCollection>( CustomProperties ); }

	/// <summary>
	/// Any Arbitrary application defined xml.
	/// </summary>
    [System.ComponentModel.Category("Optional")]
    [XmlArray("CustomSectionGroup"), XmlArrayItem("CustomSection")]
    [System.ComponentModel.Description("Any Arbitrary application defined xml.")]
    public CustomSectionCollection  CustomSections
    {
    	// As with CustomProperties, the first read stores an empty collection, so the XML
    	// serializer and the grid always see a non-null list.
    	get { return
            this.customSectionsField ?? (this.customSectionsField = new CustomSectionCollection () ); }
        set 
        {
            if (  this.customSectionsField != null && this.customSectionsField.Equals(value))
            {
                return;
            }

            this.customSectionsField = value;
            this.OnPropertyChanged("CustomSections");
       }
    }

	/// <summary>
	///  Used in conjuction with the client to serialize this property. 
	/// You obviously wouldnt call this method but the Object graph used by the
	/// reflective engines take advantage of this method signature pattern.
	/// </summary>
	/// <returns>true if this property SHOULD be serializer; other false.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool ShouldSerializeCustomSections()
        { return ShouldSerializeHelpers.ShouldSerialize<CustomSection>( CustomSections ); }

    #region Standard INotifyPropertyChange / OnPropertyChanged implementation
    
	/// <summary>
	/// Implements a rudimentary property change event.
	/// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Called when a property of this instance is set to a new value.
	/// </summary>
	/// <param name="propertyName">The name of the property being set.</param>
	public virtual void OnPropertyChanged(string propertyName)
    {
    	// The handler is copied to a local so a subscriber removed between the null check and the
    	// call cannot leave a null delegate to invoke.
    	PropertyChangedEventHandler changed = PropertyChanged;
	
		if (changed != null)
		{
			changed(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	#endregion
    #region Class ShouldSerializeFileHeader Implementation Via Reflective Engine
    /// <summary>
	/// Used to conveletl signal if this instance is valid 
	/// and contains valid data AT ALL (ie writing a complex null quantity to 
	/// FileHeader seems wrong since we dont have any data from the scan window)
	/// unlike value types such as double which will alwaysbe some value.
	/// </summary>
	/// <returns>True if the class is wroth serializing; false otherwise.</returns>
	internal bool ShouldSerializeClass()
	{
		// GetMethods returns only public methods. That includes the virtual ShouldSerialize*
		// methods and any overrides or additions in derived detector types.
		MethodInfo[] members = GetType().GetMethods();
		// Every matched method is invoked with no arguments and its result is cast to bool, so
		// each one must be parameterless and return bool. The class is worth writing if any of
		// them returns true. Any stops at the first true. If no method returns true, or none
		// matches, the result is false.
		return members.Where( methodInfo => methodInfo.Name.Contains( "ShouldSerialize" ) && methodInfo.Name != MethodBase.GetCurrentMethod().Name ).Any( methodInfo => (bool)methodInfo.Invoke( this, null ) );
	}
	#endregion
}
}
