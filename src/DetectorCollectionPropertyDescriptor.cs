using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    ///<summary>
    ///Describes a property for a <see cref="DetectorQuantified"/>, corresponding to an object in a <see cref="DetectorCollection"/>.
    ///</summary>
    public class DetectorCollectionPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Each descriptor stands for one slot of the collection; every member re-checks the index
        /// against the current count because items can be removed after the descriptor is created.
        /// </summary>
        private readonly DetectorCollection collection;
        private readonly int index = -1;

        ///<summary>
        ///Constructor.
        ///</summary>
        ///<param name="collection">Inserts a collection.</param>
        ///<param name="index">Inserts an index.</param>
        public DetectorCollectionPropertyDescriptor(DetectorCollection collection, int index)
            : base(index.ToString(), null)
        {
            // The collection is held by reference, so the descriptor always reflects the
            // collection's current contents rather than a snapshot.
            this.collection = collection;
            this.index = index;
        }

        ///<summary>
        ///The attributes.
        ///</summary>
        public override AttributeCollection Attributes
        {
            // No attributes are exposed, so the grid applies no category, browsable or editor
            // attributes from this descriptor.
            get { return new AttributeCollection(null); }
        }

        ///<summary>
        ///Determines whether the value for this property can be reset to the default value.
        ///</summary>
        ///<param name="component">This parameter is ignored.</param>
        public override bool CanResetValue(object component)
        {
            return true;
        }

        ///<summary>
        ///The component type.
        ///</summary>
        public override Type ComponentType
        {
            // The component type is the runtime collection type, not the item type.
            get { return collection.GetType(); }
        }

        ///<summary>
        ///The display name; e.g., "ImagingDetector".
        ///</summary>
        public override string DisplayName
        {
            get
            {
                // An index past the end (for example index 3 when Count is 2) yields an empty name
                // rather than throwing.
                if (index >= collection.Count)
                    return string.Empty;
                // The label is the item's runtime type name with "Quantified" removed, e.g.
                // ImagingDetectorQuantified shows as "ImagingDetector".
                return collection[index].GetType().Name.Replace("Quantified", string.Empty);
            }
        }

        ///<summary>
        ///The description.
        ///</summary>
        public override string Description
        {
            get
            {
                if (index < collection.Count)
                {
                    var detectorQuantified = collection[index];
                    // Joins the detector type and name, e.g. "EAGLE: Camera1"; a null value shows
                    // as an empty part.
                    return detectorQuantified.DetectorType + ": " + detectorQuantified.DetectorName;
                }
                return string.Empty;
            }
        }

        ///<summary>
        ///Gets the current value of the property on a component.
        ///</summary>
        ///<param name="component">The object of the property.  Ignored.</param>
        ///<returns>The value of the property on the corresponding component.</returns>
        public override object GetValue(object component)
        {
            // The component argument is ignored; the value always comes from the stored collection
            // and index, and is null once the index is out of range.
            return index < collection.Count ? collection[index] : null;
        }

        ///<summary>
        ///Determines if this property is read-only.
        ///</summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        ///<summary>
        ///The name of the property (e.g., "Type")
        ///</summary>
        public override string Name
        {
            // The name is the index text, matching the name passed to the base constructor, or
            // empty once the slot no longer exists.
            get { return index < collection.Count ? index.ToString() : string.Empty; }
        }

        ///<summary>
        ///The value type for the property.  In this case, it will return the type of value of the <see cref="DetectorQuantified"/> object at the index.
        ///</summary>
        public override Type PropertyType
        {
            // Returns the item's runtime type so the grid picks that type's converter; null once
            // the index is out of range.
            get { return index < collection.Count ? collection[index].GetType() : null; }
        }

        ///<summary>
        ///Resets the value for this property of the component. Does nothing.
        ///</summary>
        ///<param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {

        }

        ///<summary>
        ///Determines a value indicating whether the value of this property needs to be persisted. Returns true.
        ///</summary>
        ///<param name="component">The object with a component to test for persistence.</param>
        ///<returns>True.</returns>
        public override bool ShouldSerializeValue(object component)
        {
            // Always true, so the item is always treated as changed from its default.
            return true;
        }

        ///<summary>
        ///Sets the value of the component to a different value. Does nothing.
        ///</summary>
        ///<param name="component">The component with the property value that is to be set.</param>
        ///<param name="value">The new value.</param>
        public override void SetValue(object component, object value)
        {

        }
    }
}
