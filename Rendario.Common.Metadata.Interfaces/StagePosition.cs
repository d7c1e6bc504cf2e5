namespace Rendario.Common.Metadata.Interfaces
{
    /// <summary>
    /// Plain stage position: X, Y and Z, the rotation and the tilt as numbers. default(StagePosition)
    /// is empty; a position built through the constructor always carries a tilt and is not.
    /// </summary>
    public struct StagePosition
    {
        public StagePosition(double x, double y, double z, double rotation, Tilt tilt)
        {
            X = x;
            Y = y;
            Z = z;
            Rotation = rotation;
            Tilt = tilt;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public double Rotation { get; }

        public Tilt? Tilt { get; }

        public bool IsEmpty
        {
            get { return Tilt == null && X == 0 && Y == 0 && Z == 0 && Rotation == 0; }
        }
    }
}
