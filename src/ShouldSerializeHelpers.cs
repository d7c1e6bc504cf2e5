/*
 * Extension methods named ShouldSerialize decide, per value type, whether a value holds real data
 * worth writing; the ShouldSerializeX members of the metadata classes call them. The compile-time
 * type picks the overload. Each overload treats null, NaN, empty, or a minimum sentinel value as
 * unset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Rendario.Common.Quantities;
using System.Windows;
using System.Reflection;

namespace Rendario.Common.Metadata
{
    static class ShouldSerializeHelpers
    {
        /// <summary>
        /// Both ends must be valid, so a range whose Begin or End is null or NaN is skipped.
        /// </summary>
        public static bool ShouldSerialize(this Nullable<Rendario.Common.Metadata.AngularRange> value) { return value == null ? false : !Quantity.IsNullOrNaN(value.Value.Begin) && !Quantity.IsNullOrNaN(value.Value.End); }

        public static bool ShouldSerialize(this Nullable<Boolean> value) { return value != null; }

        public static bool ShouldSerialize(this Byte[] value) { return (value != null && value.Length > 0); }

        public static bool ShouldSerialize(this DateTime value) { return value != DateTime.MinValue; }

        public static bool ShouldSerialize(this Nullable<DateTime> value) { return value != null && value.Value != DateTime.MinValue; }

        /// <summary>
        /// Double.MinValue acts as an unset marker. It is matched at 14 significant digits, so a
        /// value that only rounds to it also counts as unset. NaN and null are unset too.
        /// </summary>
        public static bool ShouldSerialize(this Nullable<Double> value) { return value != null && (!(Double.IsNaN(value.Value)) && ((value.Value).CompareRoundedSignificantDigits(Double.MinValue, 14u) != 0)); }

        /// <summary>
        /// Only values the enum defines pass. For a flags enum, a combined value such as 1|2 that
        /// has no member of its own fails Enum.IsDefined.
        /// </summary>
        public static bool ShouldSerialize(this Enum value) { return value != null && Enum.IsDefined(value.GetType(), value); }

        public static bool ShouldSerialize(this Guid value) { return value != Guid.Empty; }

        public static bool ShouldSerialize(this Nullable<Guid> value) { return value != null && value.Value != Guid.Empty; }

        /// <summary>
        /// Int32.MinValue is the unset marker for integers, so zero and every other negative value
        /// are written.
        /// </summary>
        public static bool ShouldSerialize(this Int32 value) { return value != Int32.MinValue; }

        public static bool ShouldSerialize(this Nullable<Int32> value) { return value != null && value.Value != Int32.MinValue; }

        public static bool ShouldSerialize<T>(this List<T> value) { return value != null && value.Count > 0; }


        /// <summary>
        /// Unlike the range helper, one valid coordinate is enough. A point of (NaN, 3.0) returns
        /// true because Y passes.
        /// </summary>
        public static bool ShouldSerialize(this Nullable<System.Windows.Point> value) { return value != null && ((!Double.IsNaN(value.Value.X) && (value.Value.X).CompareRoundedSignificantDigits(Double.MinValue, 14u) != 0) || (!Double.IsNaN(value.Value.Y) && (value.Value.Y).CompareRoundedSignificantDigits(Double.MinValue, 14u) != 0)); }

        public static bool ShouldSerialize(this Nullable<Rendario.Common.Metadata.PointRatioPlusMinus> value) { return value == null ? false : !value.Value.IsEmpty; }

        public static bool ShouldSerialize(this PointUInt value) { return !value.IsEmpty; }

        public static bool ShouldSerialize(this Nullable<PointUInt> value) { return value == null ? false : !value.Value.IsEmpty; }

        public static bool ShouldSerialize<T>(this Nullable<Rendario.Common.Quantities.Point<T>> value) where T : Rendario.Common.Quantities.Quantity, new() { return value == null ? false : !value.Value.IsEmpty; }

        public static bool ShouldSerialize(this Rendario.Common.Quantities.Quantity value) { return !Quantity.IsNullOrNaN(value); }

        public static bool ShouldSerialize(this RatioBase value) { return !RatioBase.IsNullOrNaN(value); }

        public static bool ShouldSerialize(this Nullable<Rendario.Common.Metadata.RectangleR> value) { return value == null ? false : !value.Value.IsEmpty; }

        public static bool ShouldSerialize(this RectangleI value) { return !value.IsEmpty; }

        public static bool ShouldSerialize(this Nullable<Rendario.Common.Metadata.RectangleI> value) { return value == null ? false : !value.Value.IsEmpty; }

        public static bool ShouldSerialize(this Rendario.Common.Metadata.ReferenceTransformation value) { return !value.IsEmpty; }

        public static bool ShouldSerialize(this System.Drawing.Size value) { return !value.IsEmpty; }

        public static bool ShouldSerialize(this Rendario.Common.Metadata.StagePositionQuantified value) { return !value.IsEmpty; }

        /// <summary>
        /// Whitespace-only text counts as empty, so "  " returns false while " a " returns true.
        /// </summary>
        public static bool ShouldSerialize(this String value) { return value != null && !String.IsNullOrEmpty(value.Trim()); }
    }
}
