using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Tilt of the stage as two angles. An angle that is not known is null, so new TiltQuantified()
    /// holds neither.
    /// </summary>
    [Serializable]
    [XmlType("Tilt")]
    public struct TiltQuantified
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle alphaField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle betaField;

        public TiltQuantified(Angle alpha, Angle beta)
        {
            alphaField = alpha;
            betaField = beta;
        }

        public Angle Alpha
        {
            get { return alphaField; }
            set { alphaField = value; }
        }

        public Angle Beta
        {
            get { return betaField; }
            set { betaField = value; }
        }
    }
}
