using System;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A unitless setting, used for the objective lens intensity. A new ratio holds NaN, which
    /// counts as unset.
    /// </summary>
    [Serializable]
    public class RatioExtended : RatioBase
    {
        /// <summary>
        /// Constructor required for serialization; the value is NaN.
        /// </summary>
        public RatioExtended()
        {
        }

        public RatioExtended(double value)
            : base(value)
        {
        }
    }
}
