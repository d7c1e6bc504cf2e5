/*
 * Describes one item of a GasCollection by its position, so a property grid can show each gas as
 * its own row. Each member that reads an item first checks the index against the current Count. A
 * descriptor that outlives a removed item then yields null, empty text or no change instead of
 * throwing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    public class GasCollectionPropertyDescriptor : PropertyDescriptor
    {
        private readonly GasCollection collection;
        private readonly int index = -1;

        public GasCollectionPropertyDescriptor(GasCollection collection, int index)
            : base(index.ToString(), null)
        {
            this.collection = collection;
            this.index = index;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                return new AttributeCollection(null);
            }
        }

        public override Boolean CanResetValue(Object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get
            {
                return collection.GetType();
            }
        }

        public override String DisplayName
        {
            get
            {
                if (index < collection.Count)
                {
                    var gasQuantified = collection[index];
                    // Labels the row with the gas type; GasType "A" gives "Gas: A".
                    return "Gas: " + gasQuantified.GasType;
                }
                return "Gas";
            }
        }

        public override String Description
        {
            get
            {
                if (index < collection.Count)
                {
                    var gasQuantified = collection[index];
                    // A missing or NaN crucible temperature is left out of the text. The Double
                    // cast relies on Temperature's conversion to Double, and the concatenation
                    // below uses Temperature's string form.
                    if ((gasQuantified.CrucibleTemperature == null) ||((Double.IsNaN((Double)gasQuantified.CrucibleTemperature)))) 
                    {
                        return "GasType: " + gasQuantified.GasType;
                    }
                    return "GasType: " + gasQuantified.GasType + ", CrucibleTemperature: " + gasQuantified.CrucibleTemperature;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the item object itself, so the grid edits its properties in place. ResetValue
        /// therefore does nothing; SetValue stores the gas that GasConverter.CreateInstance builds
        /// when a grid rebuilds the row after a child edit.
        /// </summary>
        public override Object GetValue(Object component)
        {
            return (index < collection.Count) ? collection[index] : null;
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override String Name
        {
            get
            {
                return (index < collection.Count) ? index.ToString() : String.Empty;
            }
        }

        public override Type PropertyType
        {
            get
            {
                // Reporting the item's runtime type lets the grid pick that type's converter and
                // editor for the row.
                return (index < collection.Count) ? collection[index].GetType() : null;
            }
        }

        public override void ResetValue(Object component)
        {
        }

        public override Boolean ShouldSerializeValue(Object component)
        {
            return true;
        }

        public override void SetValue(Object component, Object value)
        {
            // An out-of-range index is ignored, and a value that is not a GasQuantified makes the
            // cast throw.
            if (index < collection.Count) collection[index] = (GasQuantified)value;
        }
    }
}
