namespace Rendario.Common.Metadata.Interfaces
{
    /// <summary>
    /// Plain stage tilt; an angle that is not known is null.
    /// </summary>
    public struct Tilt
    {
        public Tilt(double? alpha, double? beta)
        {
            Alpha = alpha;
            Beta = beta;
        }

        public double? Alpha { get; }

        public double? Beta { get; }
    }
}
