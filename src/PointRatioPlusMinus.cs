using System;
using System.ComponentModel;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A pair of ratios, such as the X and Y strength of a stigmator. It is empty when both
    /// coordinates are null or NaN, so default(PointRatioPlusMinus) is empty and (0,0) is not.
    /// </summary>
    [Serializable]
    public struct PointRatioPlusMinus
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus xField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus yField;

        public PointRatioPlusMinus(RatioPlusMinus x, RatioPlusMinus y)
        {
            xField = x;
            yField = y;
        }

        public RatioPlusMinus X
        {
            get { return xField; }
            set { xField = value; }
        }

        public RatioPlusMinus Y
        {
            get { return yField; }
            set { yField = value; }
        }

        public bool IsEmpty
        {
            get { return RatioBase.IsNullOrNaN(xField) && RatioBase.IsNullOrNaN(yField); }
        }
    }
}
