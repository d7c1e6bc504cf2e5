/*
 * A mutable pair of unsigned integers that is serializable and formats as "X; Y", so (2,4) gives
 * "2; 4". IsEmpty treats (0,0), which is also the default, as empty, so a real zero pair cannot be
 * told apart from an unset one.
 */
using System;
using System.ComponentModel;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A pair of unsigned whole numbers, such as a binning. (0,0), the default, is empty.
    /// </summary>
    [Serializable]
    public struct PointUInt
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private uint xField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private uint yField;

        public PointUInt(uint x, uint y)
        {
            xField = x;
            yField = y;
        }

        public uint X
        {
            get { return xField; }
            set { xField = value; }
        }

        public uint Y
        {
            get { return yField; }
            set { yField = value; }
        }

        /// <summary>
        /// Empty only when both coordinates are zero; (0,5) is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return xField == 0 && yField == 0; }
        }

        public override string ToString()
        {
            return string.Format("{0}; {1}", xField, yField);
        }
    }
}
