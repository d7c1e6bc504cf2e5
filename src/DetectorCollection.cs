/*
 * Stores DetectorQuantified items in a List and also exposes them as IList of IDetectorQuantified
 * and of IDetector by casting each incoming item down to DetectorQuantified. Helper methods return
 * the first detector of a given kind. DetectorCollectionConverter shows the collection in a
 * property grid as one expandable row per index and, after editing, rebuilds a new collection from
 * the edited rows in index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    [TypeConverter(typeof(DetectorCollectionConverter))]
    [RefreshProperties(RefreshProperties.All)]
    [Description("Collection of Detector properties.  One set of properties per active Detector.")]
    [Editor(typeof(CustomCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Serializable]
    public class DetectorCollection : List<DetectorQuantified>, IDetectorCollectionQuantified
    {
        #region IList<IDetectorQuantified> Members

        /// <summary>
        /// IsReadOnly is always false, so editors and callers using the interfaces may add, insert
        /// and remove items.
        /// </summary>
        public Boolean IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// The explicit members cast the interface item to DetectorQuantified. An item of another
        /// class implementing the interface throws InvalidCastException, even in IndexOf, Contains
        /// and Remove, where a plain list would return -1 or false. Null passes the cast.
        /// </summary>
        int IList<IDetectorQuantified>.IndexOf(IDetectorQuantified item)
        {
            return IndexOf((DetectorQuantified)item);
        }

        void IList<IDetectorQuantified>.Insert(Int32 index, IDetectorQuantified item)
        {
            Insert(index, (DetectorQuantified)item);
        }

        IDetectorQuantified IList<IDetectorQuantified>.this[Int32 index]
        {
            get { return this[index]; }
            set { this[index] = (DetectorQuantified)value; }
        }

        #endregion

        #region ICollection<IDetectorQuantified> Members

        void ICollection<IDetectorQuantified>.Add(IDetectorQuantified item)
        {
            Add((DetectorQuantified)item);
        }

        Boolean ICollection<IDetectorQuantified>.Contains(IDetectorQuantified item)
        {
            return Contains((DetectorQuantified)item);
        }

        /// <summary>
        /// ToArray takes a snapshot and then Count items are copied from it. Array.Copy throws if
        /// the target array is too short from arrayIndex onward.
        /// </summary>
        void ICollection<IDetectorQuantified>.CopyTo(IDetectorQuantified[] array, Int32 arrayIndex)
        {
            Array.Copy(ToArray(), 0, array, arrayIndex, Count);
        }

        Boolean ICollection<IDetectorQuantified>.Remove(IDetectorQuantified item)
        {
            return Remove((DetectorQuantified)item);
        }

        #endregion

        #region IEnumerable<IDetectorQuantified> Members

        /// <summary>
        /// The iterator walks the underlying List, so adding or removing detectors while
        /// enumerating makes the List's enumerator throw InvalidOperationException.
        /// </summary>
        IEnumerator<IDetectorQuantified> IEnumerable<IDetectorQuantified>.GetEnumerator()
        {
            foreach (DetectorQuantified detector in this)
                yield return detector;
        }

        #endregion

        #region IList<IDetector> Members

        int IList<IDetector>.IndexOf(IDetector item)
        {
            return IndexOf((DetectorQuantified)item);
        }

        void IList<IDetector>.Insert(Int32 index, IDetector item)
        {
            Insert(index, (DetectorQuantified)item);
        }

        IDetector IList<IDetector>.this[Int32 index]
        {
            get { return this[index]; }
            set { this[index] = (DetectorQuantified)value; }
        }

        #endregion

        #region ICollection<IDetector> Members

        void ICollection<IDetector>.Add(IDetector item)
        {
            Add((DetectorQuantified)item);
        }

        Boolean ICollection<IDetector>.Contains(IDetector item)
        {
            return Contains((DetectorQuantified)item);
        }

        void ICollection<IDetector>.CopyTo(IDetector[] array, Int32 arrayIndex)
        {
            Array.Copy(ToArray(), 0, array, arrayIndex, Count);
        }

        Boolean ICollection<IDetector>.Remove(IDetector item)
        {
            return Remove((DetectorQuantified)item);
        }

        #endregion

        #region IEnumerable<IDetector> Members

        IEnumerator<IDetector> IEnumerable<IDetector>.GetEnumerator()
        {
            foreach (DetectorQuantified detector in this)
                yield return detector;
        }

        #endregion

        /// <summary>
        /// Find checks items in list order and returns null when none matches. For example, with an
        /// imaging detector at index 0 and analytical ones at 1 and 2, this returns the one at
        /// index 1.
        /// </summary>
        public IAnalyticalDetectorQuantified GetFirstAnalyticalDetector()
        {
            return Find(detector => detector is IAnalyticalDetectorQuantified) as IAnalyticalDetectorQuantified;
        }

        public IImagingDetectorQuantified GetFirstImagingDetector()
        {
            return Find(detector => detector is IImagingDetectorQuantified) as IImagingDetectorQuantified;
        }

        public IScanningDetectorQuantified GetFirstScanningDetector()
        {
            return Find(detector => detector is IScanningDetectorQuantified) as IScanningDetectorQuantified;
        }
    }

    #region Converter

    public class DetectorCollectionConverter : ExpandableObjectConverter
    {
        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(String) || base.CanConvertTo(context, destinationType);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // For a collection of three detectors, the text is "Detectors Collection (3)".
            if (destinationType == typeof(String) && value is DetectorCollection)
            {
                DetectorCollection detectors = (DetectorCollection)value;
                return "Detectors Collection (" + detectors.Count + ")";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            //cannot convert from a string really but Editor in combination with CustomTypeDescriptor does not work otherwise
            return false;
        }

        /// <summary>
        /// Passing a value that is not a DetectorCollection throws at the cast. For two detectors,
        /// the result holds descriptors for indexes 0 and 1, built from the collection and the
        /// index, in that order.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
            if (value == null)
                return properties;
            for (Int32 index = 0; index < ((DetectorCollection)value).Count; index++)
            {
                DetectorCollectionPropertyDescriptor descriptor = new DetectorCollectionPropertyDescriptor((DetectorCollection)value, index);
                properties.Add(descriptor);
            }
            return properties;
        }

        /// <summary>
        /// Returning true tells the property grid to rebuild the value through CreateInstance after
        /// a row is edited, instead of writing to the existing collection.
        /// </summary>
        public override Boolean GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override Object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // A key that is not a numeric string makes Convert.ToInt32 throw. For example, keys
            // "1" and "0" give the detector under "0" first, then the one under "1".
            DetectorCollection result = new DetectorCollection();
            // The keys are the rows' names, the indexes, so the list is rebuilt in index order
            // whatever the dictionary's order. Every value must be a DetectorQuantified or the
            // cast throws.
            result.AddRange(propertyValues.Cast<DictionaryEntry>().OrderBy(propertyValue => Convert.ToInt32(propertyValue.Key, CultureInfo.InvariantCulture))
                                          .Select(propertyValue => (DetectorQuantified)propertyValue.Value));
            return result;
        }
    }

    #endregion
}
