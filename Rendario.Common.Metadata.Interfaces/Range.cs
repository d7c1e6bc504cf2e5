namespace Rendario.Common.Metadata.Interfaces
{
    /// <summary>
    /// Plain range of numbers, from Begin to End.
    /// </summary>
    public struct Range
    {
        public double Begin { get; set; }

        public double End { get; set; }
    }
}
