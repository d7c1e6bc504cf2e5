using System.Globalization;

namespace Rendario.Common.Quantities
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// 0 when both numbers round to the same number of significant digits, else the sign of
        /// their comparison. The rounding is done in text, so it cannot overflow near
        /// double.MaxValue.
        /// </summary>
        public static int CompareRoundedSignificantDigits(this double value, double other, uint digits)
        {
            var format = "E" + (digits > 0 ? digits - 1 : 0);
            if (value.ToString(format, CultureInfo.InvariantCulture) == other.ToString(format, CultureInfo.InvariantCulture)) return 0;
            return value.CompareTo(other);
        }
    }
}
