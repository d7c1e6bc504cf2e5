using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// The position as reported by the stage: X, Y and Z, the rotation and the tilt. It is empty
    /// when X, Y, Z and the rotation are null or NaN and there is no tilt, so
    /// default(StagePositionQuantified) is empty; a position built with a tilt is not.
    /// </summary>
    [Serializable]
    [XmlType("StagePosition")]
    public struct StagePositionQuantified
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Length xField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Length yField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Length zField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle rotationField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private TiltQuantified? tiltField;

        /// <summary>
        /// Rotation and tilt stay null, because no default for them is meaningful.
        /// </summary>
        public StagePositionQuantified(Length x, Length y, Length z)
        {
            xField = x;
            yField = y;
            zField = z;
            rotationField = null;
            tiltField = null;
        }

        public StagePositionQuantified(Length x, Length y, Length z, Angle rotation, TiltQuantified tilt)
        {
            xField = x;
            yField = y;
            zField = z;
            rotationField = rotation;
            tiltField = tilt;
        }

        public Length X
        {
            get { return xField; }
            set { xField = value; }
        }

        public Length Y
        {
            get { return yField; }
            set { yField = value; }
        }

        public Length Z
        {
            get { return zField; }
            set { zField = value; }
        }

        public Angle Rotation
        {
            get { return rotationField; }
            set { rotationField = value; }
        }

        /// <summary>
        /// Null when the tilt is not known. XmlSerializer writes a null tilt as an element with
        /// xsi:nil="true" and reads it back as null.
        /// </summary>
        public TiltQuantified? Tilt
        {
            get { return tiltField; }
            set { tiltField = value; }
        }

        public bool IsEmpty
        {
            get
            {
                return tiltField == null && Quantity.IsNullOrNaN(xField) && Quantity.IsNullOrNaN(yField)
                       && Quantity.IsNullOrNaN(zField) && Quantity.IsNullOrNaN(rotationField);
            }
        }
    }
}
