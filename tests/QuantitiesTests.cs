/*
 * Checks the quantity value types: an unset quantity converts to NaN as a double and to null as a
 * double?. It also checks equality by type and value, voltage subtraction, when Point<T> and
 * PointUInt count as empty, and CompareRoundedSignificantDigits at 14 digits, including the
 * extremes of double.
 */
using System;
using Rendario.Common.Quantities;
using Xunit;

namespace Rendario.Common.Metadata.Tests
{
    public class QuantitiesTests
    {
        /// <summary>
        /// A null reference and a default-constructed quantity both read as NaN through the double
        /// conversion, and the null reference reads as null through double?. IsNullOrNaN treats
        /// both as unset but treats 0 as set.
        /// </summary>
        [Fact]
        public void UnsetQuantityIsNaNThroughDoubleAndNullThroughNullable()
        {
            Voltage none = null;
            double plain = none;
            double? nullable = none;
            Assert.True(double.IsNaN(plain));
            Assert.Null(nullable);
            Assert.True(double.IsNaN(new Voltage()));
            Assert.Equal(5.0, (double?)new Voltage(5));

            Assert.True(Quantity.IsNullOrNaN(null));
            Assert.True(Quantity.IsNullOrNaN(new Length()));
            Assert.False(Quantity.IsNullOrNaN(new Length(0)));
        }

        /// <summary>
        /// Equal numbers in different quantity types are unequal. Two unset Time values compare
        /// equal, even though NaN never equals NaN as a plain double.
        /// </summary>
        [Fact]
        public void EqualityIsByTypeAndValueAndNullSafe()
        {
            Assert.Equal(new Voltage(3.5), new Voltage(3.5));
            Assert.True(new Voltage(3.5).Equals((object)new Voltage(3.5)));
            Assert.False(new Voltage(3.5).Equals(new Voltage(3.6)));
            Assert.False(new Voltage(3.5).Equals(new Length(3.5)));
            Assert.False(new Voltage(3.5).Equals(null));
            Assert.True(new Time().Equals(new Time()));
            Assert.True(new Voltage(1).CompareTo(new Voltage(2)) < 0);
        }

        [Fact]
        public void VoltageSubtractionKeepsTheUnitAndMayGoNegative()
        {
            Voltage difference = new Voltage(5000) - new Voltage(1000);
            Assert.Equal(4000.0, difference.Value);
            // 500 − 1000 gives −500, so subtraction does not clamp at zero.
            Assert.Equal(-500.0, (new Voltage(500) - new Voltage(1000)).Value);
        }

        /// <summary>
        /// IsEmpty holds only when both coordinates are unset, and a NaN quantity counts as unset
        /// just like null. Casting to a WPoint turns an unset coordinate into NaN.
        /// </summary>
        [Fact]
        public void PointIsEmptyOnlyWhenBothCoordinatesAreUnsetAndCastsToWindowsPoint()
        {
            Assert.True(default(Point<Length>).IsEmpty);
            Assert.True(new Point<Length>(new Length(), null).IsEmpty);
            Assert.False(new Point<Length>(new Length(0), new Length(0)).IsEmpty);
            Assert.False(new Point<Length>(null, new Length(2)).IsEmpty);

            var cast = (System.Windows.Point)new Point<Length>(new Length(1), null);
            Assert.Equal(1.0, cast.X);
            Assert.True(double.IsNaN(cast.Y));
            Assert.Equal(new Point<Angle>(new Angle(1), new Angle(2)), new Point<Angle>(new Angle(1), new Angle(2)));
            Assert.True(default(PointUInt).IsEmpty);
            Assert.False(new PointUInt(1, 0).IsEmpty);
        }

        /// <summary>
        /// Values that agree to 14 significant digits compare as 0. For example, 1.000000000000001
        /// differs only in the 16th digit and rounds to 1. 1.0000000000001 and 1.0000000000002
        /// differ in the 14th digit and give −1. The extremes of double round without error, and
        /// the 15-digit −1.79769313486231e308 matches double.MinValue.
        /// </summary>
        [Fact]
        public void CompareRoundedSignificantDigitsAtFourteenDigits()
        {
            Assert.Equal(0, double.MinValue.CompareRoundedSignificantDigits(double.MinValue, 14));
            Assert.Equal(0, (-1.79769313486231e308).CompareRoundedSignificantDigits(double.MinValue, 14));
            Assert.Equal(0, double.MaxValue.CompareRoundedSignificantDigits(double.MaxValue, 14));
            Assert.Equal(1, 0.0.CompareRoundedSignificantDigits(double.MinValue, 14));
            Assert.Equal(0, 1.000000000000001.CompareRoundedSignificantDigits(1.0, 14));
            Assert.Equal(-1, 1.0000000000001.CompareRoundedSignificantDigits(1.0000000000002, 14));
        }
    }
}
