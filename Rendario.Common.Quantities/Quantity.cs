using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A number of one physical unit. The number is stored as given, with no unit scaling, and a
    /// new quantity without a value holds NaN, which counts as unset. It is written as the text of
    /// its element, for example &lt;AccelerationVoltage&gt;30000&lt;/AccelerationVoltage&gt;.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(QuantityConverter))]
    public abstract class Quantity : IComparable, IEquatable<Quantity>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private double valueField = double.NaN;

        protected Quantity()
        {
        }

        protected Quantity(double value)
        {
            valueField = value;
        }

        /// <summary>
        /// The number in the quantity's unit; NaN when unset.
        /// </summary>
        [XmlText]
        public double Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        /// <summary>
        /// The unit symbol shown after the number.
        /// </summary>
        internal abstract string Unit { get; }

        /// <summary>
        /// True for null and for a quantity whose number is NaN.
        /// </summary>
        public static bool IsNullOrNaN(Quantity quantity)
        {
            return quantity == null || double.IsNaN(quantity.Value);
        }

        /// <summary>
        /// Null gives NaN.
        /// </summary>
        public static implicit operator double(Quantity quantity)
        {
            return quantity == null ? double.NaN : quantity.Value;
        }

        /// <summary>
        /// Null stays null.
        /// </summary>
        public static implicit operator double?(Quantity quantity)
        {
            return quantity == null ? (double?)null : quantity.Value;
        }

        /// <summary>
        /// Equal when of the same type with the same number; two unset quantities are equal.
        /// </summary>
        public bool Equals(Quantity other)
        {
            return !ReferenceEquals(other, null) && other.GetType() == GetType() && other.Value.Equals(Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Quantity);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ Value.GetHashCode();
        }

        /// <summary>
        /// Compares the numbers; null sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            var other = obj as Quantity;
            if (other == null) throw new ArgumentException("Object is not a Quantity.", "obj");
            return Value.CompareTo(other.Value);
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.CurrentCulture) + " " + Unit;
        }
    }
}
