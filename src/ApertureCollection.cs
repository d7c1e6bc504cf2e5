/*
 * Holds the apertures of one set as a List<ApertureQuantified> and also presents that list as
 * IList<IApertureQuantified> and IList<IAperture> through explicit members. Each explicit member
 * forwards to the matching List method. Items coming in through an interface are cast down to
 * ApertureQuantified, so only that concrete class or null can be stored that way, and any other
 * implementation throws InvalidCastException. Clone shares the items while Copy duplicates them.
 * The attributes hand the collection to ApertureCollectionConverter for display in a property
 * grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Collection of Aperture Properties. One set per Aperture.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(ApertureCollectionConverter))]
    [System.ComponentModel.Editor(typeof(CustomCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
    System.ComponentModel.Description("Collection of Aperture Properties. One set per Aperture."),
    System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
    public class ApertureCollection : List<ApertureQuantified>, IApertureCollectionQuantified
    {
        
        
        #region IApertureCollectionQuantified members

        /// <summary>
        /// Creates a shallow clone of this collection
        /// </summary>
        /// <returns>New instance of <see cref="IApertureCollectionQuantified"/></returns>
        public IApertureCollectionQuantified Clone()
        {
            // A new list, not new items: the clone holds the same ApertureQuantified instances.
            // Use Copy for independent items.
            ApertureCollection result = new ApertureCollection();
            result.AddRange(this);
            return result;
        }
        
        /// <summary>
        /// Creates a new collection holding copies of the items
        /// </summary>
        /// <returns>New instance of <see cref="IApertureCollectionQuantified"/></returns>
        public IApertureCollectionQuantified Copy()
        {
            // Each item is asked for its own Copy and the result is cast back. Setting a property
            // on an item of the result does not change the matching item here. A null entry makes
            // item.Copy() throw NullReferenceException.
            ApertureCollection result = new ApertureCollection();
            foreach (ApertureQuantified item in this)
            {
                result.Add((ApertureQuantified)item.Copy());
            }
            return result;
        }
        #endregion

        #region IApertureCollection Members
        /// <summary>
        /// Always false. Because it is a public member, it answers ICollection&lt;T&gt;.IsReadOnly
        /// for both element interfaces at once.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        int IList<IApertureQuantified>.IndexOf(IApertureQuantified item)
        {
            // A null item casts to null and is searched for as null. An item of any other
            // IApertureQuantified class throws instead of returning -1.
            return this.IndexOf((ApertureQuantified)item);
        }
        void IList<IApertureQuantified>.Insert(int index, IApertureQuantified item)
        {
            this.Insert(index, (ApertureQuantified)item);
        }
        IApertureQuantified IList<IApertureQuantified>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (ApertureQuantified)value;
            }
        }
        void ICollection<IApertureQuantified>.Add(IApertureQuantified item)
        {
            this.Add((ApertureQuantified)item);
        }
        bool ICollection<IApertureQuantified>.Contains(IApertureQuantified item)
        {
            return this.Contains((ApertureQuantified)item);
        }
        void ICollection<IApertureQuantified>.CopyTo(IApertureQuantified[] array, int arrayIndex)
        {
            // ToArray yields an ApertureQuantified[], and array covariance lets Array.CopyTo place
            // those references into the interface-typed target. The target needs room for Count
            // items from arrayIndex, or CopyTo throws ArgumentException.
            this.ToArray().CopyTo(array, arrayIndex);
        }
        bool ICollection<IApertureQuantified>.Remove(IApertureQuantified item)
        {
            return this.Remove((ApertureQuantified)item);
        }

        IEnumerator<IApertureQuantified> IEnumerable<IApertureQuantified>.GetEnumerator()
        {
            // The list's own enumerator is returned unchanged, since IEnumerator<T> is covariant.
            // Changing the list during enumeration therefore fails just as it does for List<T>.
            return ((IEnumerable<ApertureQuantified>)this).GetEnumerator();
        }

        /// <summary>
        /// The IAperture members repeat the IApertureQuantified ones, so both views read and write
        /// the same underlying list.
        /// </summary>
        int IList<Interfaces.IAperture>.IndexOf(Interfaces.IAperture item)
        {
            return this.IndexOf((ApertureQuantified)item);
        }

        void IList<Interfaces.IAperture>.Insert(int index, Interfaces.IAperture item)
        {
            this.Insert(index, (ApertureQuantified)item);
        }

        Interfaces.IAperture IList<Interfaces.IAperture>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (ApertureQuantified)value;
            }
        }

        void ICollection<Interfaces.IAperture>.Add(Interfaces.IAperture item)
        {
            this.Add((ApertureQuantified)item);
        }

        bool ICollection<Interfaces.IAperture>.Contains(Interfaces.IAperture item)
        {
            return this.Contains((ApertureQuantified)item);
        }

        void ICollection<Interfaces.IAperture>.CopyTo(Interfaces.IAperture[] array, int arrayIndex)
        {
            this.ToArray().CopyTo(array, arrayIndex);
        }

        bool ICollection<Interfaces.IAperture>.Remove(Interfaces.IAperture item)
        {
            return this.Remove((ApertureQuantified)item);
        }

        IEnumerator<Interfaces.IAperture> IEnumerable<Interfaces.IAperture>.GetEnumerator()
        {
            return ((IEnumerable<ApertureQuantified>)this).GetEnumerator();
        }
        #endregion
    }
}
