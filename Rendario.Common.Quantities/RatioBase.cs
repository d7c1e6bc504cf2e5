using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A number without a unit. A new ratio holds NaN, which counts as unset, and it is written as
    /// the text of its element.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(QuantityConverter))]
    public abstract class RatioBase : IEquatable<RatioBase>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private double valueField = double.NaN;

        protected RatioBase()
        {
        }

        protected RatioBase(double value)
        {
            valueField = value;
        }

        [XmlText]
        public double Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        public static bool IsNullOrNaN(RatioBase ratio)
        {
            return ratio == null || double.IsNaN(ratio.Value);
        }

        /// <summary>
        /// Null gives NaN.
        /// </summary>
        public static implicit operator double(RatioBase ratio)
        {
            return ratio == null ? double.NaN : ratio.Value;
        }

        /// <summary>
        /// Null stays null.
        /// </summary>
        public static implicit operator double?(RatioBase ratio)
        {
            return ratio == null ? (double?)null : ratio.Value;
        }

        public bool Equals(RatioBase other)
        {
            return !ReferenceEquals(other, null) && other.GetType() == GetType() && other.Value.Equals(Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RatioBase);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
