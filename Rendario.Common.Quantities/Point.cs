using System;
using System.ComponentModel;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A pair of quantities of one type. It is empty when both coordinates are null or NaN, so
    /// default(Point&lt;T&gt;) is empty and (0,0) is not.
    /// </summary>
    [Serializable]
    public struct Point<T> where T : Quantity, new()
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private T xField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private T yField;

        public Point(T x, T y)
        {
            xField = x;
            yField = y;
        }

        public T X
        {
            get { return xField; }
            set { xField = value; }
        }

        public T Y
        {
            get { return yField; }
            set { yField = value; }
        }

        public bool IsEmpty
        {
            get { return Quantity.IsNullOrNaN(xField) && Quantity.IsNullOrNaN(yField); }
        }

        /// <summary>
        /// An unset coordinate becomes NaN.
        /// </summary>
        public static explicit operator System.Windows.Point(Point<T> point)
        {
            return new System.Windows.Point(point.xField, point.yField);
        }

        public override string ToString()
        {
            return string.Format("{0}; {1}", xField, yField);
        }
    }
}
