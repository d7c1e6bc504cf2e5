using System;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Time in seconds.
    /// </summary>
    [Serializable]
    public class Time : Quantity
    {
        public Time() { }
        public Time(double value) : base(value) { }
        internal override string Unit { get { return "s"; } }
    }

    /// <summary>
    /// Voltage in volts.
    /// </summary>
    [Serializable]
    public class Voltage : Quantity
    {
        public Voltage() { }
        public Voltage(double value) : base(value) { }
        internal override string Unit { get { return "V"; } }

        /// <summary>
        /// A larger right side gives a negative result.
        /// </summary>
        public static Voltage operator -(Voltage left, Voltage right)
        {
            return new Voltage(left.Value - right.Value);
        }
    }

    /// <summary>
    /// Length in metres.
    /// </summary>
    [Serializable]
    public class Length : Quantity
    {
        public Length() { }
        public Length(double value) : base(value) { }
        internal override string Unit { get { return "m"; } }
    }

    /// <summary>
    /// Current in amperes.
    /// </summary>
    [Serializable]
    public class Current : Quantity
    {
        public Current() { }
        public Current(double value) : base(value) { }
        internal override string Unit { get { return "A"; } }
    }

    /// <summary>
    /// Angle in radians.
    /// </summary>
    [Serializable]
    public class Angle : Quantity
    {
        public Angle() { }
        public Angle(double value) : base(value) { }
        internal override string Unit { get { return "rad"; } }
    }

    /// <summary>
    /// Temperature in kelvin.
    /// </summary>
    [Serializable]
    public class Temperature : Quantity
    {
        public Temperature() { }
        public Temperature(double value) : base(value) { }
        internal override string Unit { get { return "K"; } }
    }

    /// <summary>
    /// Pressure in pascals.
    /// </summary>
    [Serializable]
    public class Pressure : Quantity
    {
        public Pressure() { }
        public Pressure(double value) : base(value) { }
        internal override string Unit { get { return "Pa"; } }
    }

    /// <summary>
    /// Magnitude (gain) in decibels.
    /// </summary>
    [Serializable]
    public class Magnitude : Quantity
    {
        public Magnitude() { }
        public Magnitude(double value) : base(value) { }
        internal override string Unit { get { return "dB"; } }
    }

    /// <summary>
    /// Energy in electronvolts.
    /// </summary>
    [Serializable]
    public class ElectronVolt : Quantity
    {
        public ElectronVolt() { }
        public ElectronVolt(double value) : base(value) { }
        internal override string Unit { get { return "eV"; } }
    }

    /// <summary>
    /// Frequency in 1/s.
    /// </summary>
    [Serializable]
    public class Frequency : Quantity
    {
        public Frequency() { }
        public Frequency(double value) : base(value) { }
        internal override string Unit { get { return "1/s"; } }
    }

    /// <summary>
    /// Solid angle in steradians.
    /// </summary>
    [Serializable]
    public class SolidAngle : Quantity
    {
        public SolidAngle() { }
        public SolidAngle(double value) : base(value) { }
        internal override string Unit { get { return "sr"; } }
    }
}
