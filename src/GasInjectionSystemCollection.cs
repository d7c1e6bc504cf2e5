/*
 * Stores GisQuantified items in a List and also exposes them as lists of IGisQuantified and IGis.
 * Each explicit interface member casts the incoming interface item to GisQuantified and forwards
 * it to the matching List method, so one set of items backs all three views. The class attributes
 * give it a type converter and a custom collection editor for property grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{

    ///<summary>
    ///A collection of <see cref="GisQuantified"/> objects.
    ///</summary>
    [Serializable]
    [Description("Collection of Gas Injection System (GIS) properties.  One set of properties per active GIS port.")]
    [TypeConverter(typeof(GasInjectionSystemCollectionConverter))]
    [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
    public class GasInjectionSystemCollection : List<GisQuantified>, IGasInjectionSystemCollectionQuantified
    {

        #region Implementation of IGasInjectionSystemCollection

        ///<summary>
        ///Determines if the collection is read-only.  Always false.
        ///</summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        int IList<IGisQuantified>.IndexOf(IGisQuantified item)
        {
            // An item whose runtime type is not GisQuantified makes this cast throw
            // InvalidCastException before any search. A null item passes the cast.
            return IndexOf((GisQuantified)item);
        }
        void IList<IGisQuantified>.Insert(int index, IGisQuantified item)
        {
            Insert(index, (GisQuantified)item);
        }
        /// <summary>
        /// Reads return the stored item as IGisQuantified. Writes cast it back, so only
        /// GisQuantified values can be stored.
        /// </summary>
        IGisQuantified IList<IGisQuantified>.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (GisQuantified)value; }
        }
        void ICollection<IGisQuantified>.Add(IGisQuantified item)
        {
            Add((GisQuantified)item);
        }
        bool ICollection<IGisQuantified>.Contains(IGisQuantified item)
        {
            return Contains((GisQuantified)item);
        }
        void ICollection<IGisQuantified>.CopyTo(IGisQuantified[] array, int arrayIndex)
        {
            // Copies every item starting at arrayIndex with no length check. With Count 3,
            // arrayIndex 2 and an array of length 4, slots 2 and 3 are filled before the third
            // write throws IndexOutOfRangeException.
            for (var i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }
        bool ICollection<IGisQuantified>.Remove(IGisQuantified item)
        {
            return Remove((GisQuantified)item);
        }
        System.Collections.Generic.IEnumerator<IGisQuantified> System.Collections.Generic.IEnumerable<IGisQuantified>.GetEnumerator()
        {
            // Yields lazily over the List, so changing the list while enumerating throws from the
            // List enumerator.
            foreach (var item in this)
                yield return item;
        }
        /// <summary>
        /// The IGis members mirror the IGisQuantified ones, with the same cast rule.
        /// </summary>
        int IList<IGis>.IndexOf(IGis item)
        {
            return IndexOf((GisQuantified)item);
        }
        void IList<IGis>.Insert(int index, IGis item)
        {
            Insert(index, (GisQuantified)item);
        }
        IGis IList<IGis>.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (GisQuantified)value; }
        }
        void ICollection<IGis>.Add(IGis item)
        {
            Add((GisQuantified)item);
        }
        bool ICollection<IGis>.Contains(IGis item)
        {
            return Contains((GisQuantified)item);
        }
        void ICollection<IGis>.CopyTo(IGis[] array, int arrayIndex)
        {
            for (var i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }
        bool ICollection<IGis>.Remove(IGis item)
        {
            return Remove((GisQuantified)item);
        }
        System.Collections.Generic.IEnumerator<IGis> System.Collections.Generic.IEnumerable<IGis>.GetEnumerator()
        {
            foreach (var item in this)
                yield return item;
        }

        #endregion
    }
}
