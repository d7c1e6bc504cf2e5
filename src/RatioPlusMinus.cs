using System;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A unitless setting such as a lens intensity or a stigmator axis. A new ratio holds NaN,
    /// which counts as unset.
    /// </summary>
    [Serializable]
    public class RatioPlusMinus : RatioBase
    {
        /// <summary>
        /// Constructor required for serialization; the value is NaN.
        /// </summary>
        public RatioPlusMinus()
        {
        }

        public RatioPlusMinus(double value)
            : base(value)
        {
        }

        /// <summary>
        /// Wraps the number as given; NaN gives an unset ratio, not null.
        /// </summary>
        public static explicit operator RatioPlusMinus(double value)
        {
            return new RatioPlusMinus(value);
        }
    }
}
