using Rendario.Common.Metadata.Interfaces;
using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// PropertyDescriptor for <see cref="ApertureCollection"/>
    /// </summary>
    /// <seealso cref="System.ComponentModel.PropertyDescriptor" />
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ApertureCollectionPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Holds the collection and a fixed position. If items are removed later, index can reach
        /// Count; the members below then return placeholders instead of reading the item.
        /// </summary>
        private readonly ApertureCollection collection = null;
        private readonly int index = -1;

        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCollectionPropertyDescriptor" /> class.
        /// </summary>
        /// <param name="collection"><see cref="ApertureCollection"/> to retrieve or set</param>
        /// <param name="index">Index of item to get or set</param>
        public ApertureCollectionPropertyDescriptor(ApertureCollection collection, int index) :
            base(index.ToString(), null)
        {
            // The base name is the index as text, e.g. 2 gives "2".
            this.collection = collection;
            this.index = index;
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the collection of attributes for this member. 
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.AttributeCollection" /> that provides the attributes for this property.
        /// </returns>
        public override AttributeCollection Attributes
        {
            get
            {
                // Always empty, whatever filter is asked for.
                return new AttributeCollection(null);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value. 
        /// </summary>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        /// <param name="component">The component to test for reset capability. </param>
        public override bool CanResetValue(object component)
        {
            return true;
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to. 
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of component this property is bound to. When 
        /// <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)" /> or 
        /// <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)" /> is invoked, the object specified might be an 
        /// instance of this type.
        /// </returns>
        public override Type ComponentType
        {
            // The runtime type of the captured collection.
            get { return collection.GetType(); }
        }
        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the name that can be displayed in a window, such as a Properties window. 
        /// </summary>
        /// <returns>
        /// The name to display for the member.
        /// </returns>
        public override string DisplayName
        {
            get
            {
                // int.MinValue in Number means there is no number to show, and a null or empty
                // name is left out. Number 2 with Name X gives "Aperture: 2 : X". Number 2 with no
                // name gives "Aperture: 2". int.MinValue with Name X gives "Aperture: X". A stale
                // index gives "Aperture".
                if (index < this.collection.Count)
                {
                    ApertureQuantified aperture = this.collection[index];
                    return (aperture.Number == int.MinValue ? (string.IsNullOrEmpty(aperture.Name) ? "Aperture" : "Aperture: " + aperture.Name) : (string.IsNullOrEmpty(aperture.Name) ? "Aperture: " + aperture.Number : "Aperture: " + aperture.Number + " : " + aperture.Name));
                }
                return "Aperture";
            }
        }
        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the description of the member.
        /// </summary>
        /// <returns>
        /// The description of the member.
        /// </returns>
        public override string Description
        {
            get
            {
                if (index < this.collection.Count)
                {
                    ApertureQuantified aperture = this.collection[index];
                    // Same label as DisplayName, followed by ", Type: " and the enum value's name
                    // when Type is set. A stale index gives an empty description.
                    return (aperture.Number == int.MinValue ? (string.IsNullOrEmpty(aperture.Name) ? "Aperture" : "Aperture: " + aperture.Name) : (string.IsNullOrEmpty(aperture.Name) ? "Aperture: " + aperture.Number : "Aperture: " + aperture.Number + " : " + aperture.Name)) + (aperture.Type.HasValue ? ", Type: " + aperture.Type : string.Empty);
                }
                return string.Empty;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        /// <param name="component">The component with the property for which to retrieve the value. </param>
        public override object GetValue(object component)
        {
            // The component argument is ignored; the value is the live item from the captured
            // collection, so grid edits change that item directly. A stale index returns null.
            if (index >= this.collection.Count) { return null; }
            return this.collection[index];
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        /// </returns>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the name of the member.
        /// </summary>
        /// <returns>
        /// The name of the member.
        /// </returns>
        public override string Name
        {
            get
            {
                // Empty once the index is stale.
                if (index >= collection.Count) { return string.Empty; }
                return index.ToString();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of the property.
        /// </returns>
        public override Type PropertyType
        {
            get
            {
                // The item's runtime type, so the grid works with the actual item type; null once
                // the index is stale.
                if (index >= collection.Count) return null;
                return collection[index].GetType();
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset. </param>
        public override void ResetValue(object component)
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        /// <param name="component">The component with the property to be examined for persistence. </param>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        /// <inheritdoc />
        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set. </param><param name="value">The new value. </param>
        public override void SetValue(object component, object value)
        {
        }
    }
}
