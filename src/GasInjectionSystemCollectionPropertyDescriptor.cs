using System;
using System.ComponentModel;

namespace Rendario.Common.Metadata
{
    ///<summary>
    ///Describes a property for a <see cref="GisQuantified"/>, corresponding to an object in a <see cref="GasInjectionSystemCollection"/>.
    ///</summary>
    public class GasInjectionSystemCollectionPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Each descriptor stands for one slot of the collection; every member re-checks the index
        /// because the collection can shrink after the descriptor is created.
        /// </summary>
        private readonly GasInjectionSystemCollection collection;
        private readonly int index = -1;

        ///<summary>
        ///Constructor.
        ///</summary>
        ///<param name="collection">Inserts a collection.</param>
        ///<param name="index">Inserts an index.</param>
        public GasInjectionSystemCollectionPropertyDescriptor(GasInjectionSystemCollection collection, int index)
            : base(index.ToString(), null)
        {
            this.collection = collection;
            this.index = index;
        }

        ///<summary>
        ///The attributes.
        ///</summary>
        public override AttributeCollection Attributes
        {
            // No attributes are exposed, so the grid applies none from this descriptor.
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
            get { return collection.GetType(); }
        }

        ///<summary>
        ///The display name; e.g., "GasInjectionSystem: 1".
        ///</summary>
        public override string DisplayName
        {
            get
            {
                // The port name is preferred over the port number, e.g. "GasInjectionSystem: Pt"
                // when a name is set and "GasInjectionSystem: 2" when only the number 2 is set.
                if (index < collection.Count)
                {
                    var item = collection[index];
                    if (!string.IsNullOrEmpty(item.PortName))
                        return "GasInjectionSystem: " + item.PortName;
                    // Null or int.MinValue marks an unset port number, so it is never shown.
                    if (ShouldSerializeHelpers.ShouldSerialize(item.PortNumber))
                        return "GasInjectionSystem: " + item.PortNumber;
                    return "GasInjectionSystem";

                }
                // An out-of-range index still shows the generic label rather than an empty string.
                return "GasInjectionSystem";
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
                    var item = collection[index];
                    // Unset parts are skipped, e.g. "PortName: A, PortNumber: 2, NeedleState: X,
                    // GasType: Y". Without a name the text begins with ", PortNumber". Only the
                    // first gas is shown.
                    return
                        (string.IsNullOrEmpty(item.PortName) ? string.Empty : "PortName: " + item.PortName)
                        + (!ShouldSerializeHelpers.ShouldSerialize(item.PortNumber) ? string.Empty : ", PortNumber: " + item.PortNumber)
                        + ", NeedleState: " + item.NeedleState
                        + (item.Gases.Count == 0 ? string.Empty : ", GasType: " + item.Gases[0].GasType);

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
            // The component argument is ignored; the value comes from the stored collection and
            // index, and is null once the index is out of range.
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
            // The name is the index text, matching the base constructor name, or empty once the
            // slot is gone.
            get { return index < collection.Count ? index.ToString() : string.Empty; }
        }

        ///<summary>
        ///The value type for the property.  In this case, it will return the type of value of the <see cref="GisQuantified"/> object at the index.
        ///</summary>
        public override Type PropertyType
        {
            // The runtime type of the item lets the grid pick that item's converter; null once the
            // index is out of range.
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
