/*
 * Stores GasQuantified items in a List and exposes the same items through the
 * IList<IGasQuantified> and IList<IGas> views. Each explicit interface member forwards to the
 * matching List member and casts the incoming interface reference to GasQuantified, so both views
 * read and change the one underlying list. Clone and Copy each build a new collection: Clone
 * shares the items and Copy copies each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    [Serializable]
    [RefreshProperties(RefreshProperties.All)]
    [Description("Collection of Gas properties. One set per Gas Type.")]
    [TypeConverter(typeof(GasCollectionConverter))]
    [Editor(typeof(CustomCollectionEditor),typeof(UITypeEditor))]
    // ReSharper disable TypeParameterCanBeVariant
    public class GasCollection : List<GasQuantified>, IGasCollectionQuantified
    // ReSharper restore TypeParameterCanBeVariant
    {
        #region Implementation of ICollection<IGasQuantified>

        /// <summary>
        /// Serves as IsReadOnly for both interface views, because List implements its own only
        /// explicitly; items can always be added or removed, hence false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        #region Implementation of IList<IGasQuantified>

        int IList<IGasQuantified>.IndexOf(IGasQuantified item)
        {
            // Each cast to GasQuantified throws InvalidCastException for an item of another
            // IGasQuantified type, while null passes through the cast; IndexOf, Contains and
            // Remove then use List's equality for GasQuantified.
            return IndexOf((GasQuantified)item);
        }

        void IList<IGasQuantified>.Insert(int index, IGasQuantified item)
        {
            Insert(index, (GasQuantified)item);
        }

        IGasQuantified IList<IGasQuantified>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (GasQuantified)value;
            }
        }

        void ICollection<IGasQuantified>.Add(IGasQuantified item)
        {
            Add((GasQuantified)item);
        }

        bool ICollection<IGasQuantified>.Contains(IGasQuantified item)
        {
            return Contains((GasQuantified)item);
        }

        void ICollection<IGasQuantified>.CopyTo(IGasQuantified[] array, int arrayIndex)
        {
            // ToArray builds a GasQuantified[] first, and Array.CopyTo then stores those
            // references into the interface-typed target, throwing if the target has too little
            // room from arrayIndex onward.
            ToArray().CopyTo(array, arrayIndex);
        }

        bool ICollection<IGasQuantified>.Remove(IGasQuantified item)
        {
            return Remove((GasQuantified) item);
        }

        IEnumerator<IGasQuantified> IEnumerable<IGasQuantified>.GetEnumerator()
        {
            // IEnumerator<T> is covariant, so the List's GasQuantified enumerator is returned as
            // an IEnumerator<IGasQuantified> without wrapping.
            return ((IEnumerable<GasQuantified>)this).GetEnumerator();
        }
        #endregion

        #region Implementation of ICollection<IGas>

        int IList<IGas>.IndexOf(IGas item)
        {
            return IndexOf((GasQuantified)item);
        }

        void IList<IGas>.Insert(int index, IGas item)
        {
            Insert(index, (GasQuantified)item);
        }

        IGas IList<IGas>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (GasQuantified) value;
            }
        }

        void ICollection<IGas>.Add(IGas item)
        {
            Add((GasQuantified)item);
        }

        bool ICollection<IGas>.Contains(IGas item)
        {
            return Contains((GasQuantified)item);
        }

        void ICollection<IGas>.CopyTo(IGas[] array, int arrayIndex)
        {
            ToArray().CopyTo(array, arrayIndex);
        }

        bool ICollection<IGas>.Remove(IGas item)
        {
            return Remove((GasQuantified)item);
        }

        IEnumerator<IGas> IEnumerable<IGas>.GetEnumerator()
        {
            return ((IEnumerable<GasQuantified>)this).GetEnumerator();
        }
        #endregion

        #region Clone/Copy

        /// <summary>
        /// Reference copy.
        ///</summary>
        ///<returns>
        ///A reference new instance with the same value as this instance.
        ///</returns>
        public IGasCollectionQuantified Clone()
        {
            var gasCollection = new GasCollection();
            // The new list holds the same GasQuantified references, so an edit to an item shows in
            // both collections, while adding or removing items affects only one.
            gasCollection.AddRange(this);
            return gasCollection;
        }

        /// <summary>
        /// Value copy.
        ///</summary>
        ///<returns>
        ///A new instance with the same value as this instance.
        ///</returns>
         public IGasCollectionQuantified Copy()
        {
            var gasCollection = new GasCollection();
            foreach (var gas in this)
            {
                // Each item's Copy yields a fresh GasQuantified, so later item edits stay within
                // one collection; the cast back succeeds because GasQuantified.Copy constructs a
                // GasQuantified.
                gasCollection.Add((GasQuantified)gas.Copy());
            }
            return gasCollection;
        }
        #endregion
    }

}
