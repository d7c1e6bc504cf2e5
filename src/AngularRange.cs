using System;
using System.ComponentModel;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// A range of angles, from Begin to End, such as the semi-angles a detector collects. It
    /// converts to the plain Range of numbers and back.
    /// </summary>
    [Serializable]
    public struct AngularRange
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle beginField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle endField;

        public Angle Begin
        {
            get { return beginField; }
            set { beginField = value; }
        }

        public Angle End
        {
            get { return endField; }
            set { endField = value; }
        }

        /// <summary>
        /// An unset angle becomes NaN.
        /// </summary>
        public static implicit operator Range(AngularRange range)
        {
            return new Range { Begin = range.beginField, End = range.endField };
        }

        /// <summary>
        /// Each number is wrapped in a new Angle as given.
        /// </summary>
        public static explicit operator AngularRange(Range range)
        {
            return new AngularRange { Begin = new Angle(range.Begin), End = new Angle(range.End) };
        }
    }
}
