using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Xml.Serialization;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;
using Point = System.Windows.Point;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// Properties that apply to imaging detectors.
    /// </summary>
    [Serializable]
    [Description("Properties that apply to imaging detectors.")]
    [TypeConverter(typeof(DetectorConverter))]
    [XmlType("ImagingDetector")]
    public class ImagingDetectorQuantified : DetectorQuantified, IImagingDetectorQuantified
    {

        #region Fields

        /// <summary>
        /// The backing fields are hidden from editor browsing; the public properties are the
        /// members to use.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ExposureMode? exposureModeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Magnitude gainField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private PointUInt binningField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RectangleI readoutAreaField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time exposureTimeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time exposureTime2Field;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time preExposureTimeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ShutterCollection shuttersField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private DarkGainCorrectionType darkGainCorrectionTypeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time preExposurePauseTimeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Point<Length>? scintillatorPixelSizeField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private double? postMagnificationField;

        #endregion

        #region Constructor

        /// <summary>
        /// Create an empty instance of an imaging detector.
        /// </summary>
        public ImagingDetectorQuantified()
        {
        }

        /// <summary>
        /// Create an instance of an imaging detector.
        /// </summary>
        /// <param name="detectorName">The name of the detector.</param>
        /// <param name="detectorType">The type of the detector (e.g. EAGLE, BM-CETA, etc.)</param>
        /// <param name="binning">The binning of the detector.</param>
        /// <param name="readoutArea">The readout area in pixels (in terms of the imaging detector) in X,Y respectively (x,y).  (Binning included)</param>
        /// <param name="exposureTime">Total exposure time in seconds.</param>
        /// <param name="darkGainCorrectionType">The type of dark gain correction applied.</param>
        public ImagingDetectorQuantified(string detectorName, string detectorType, PointUInt binning, RectangleI readoutArea, Time exposureTime, DarkGainCorrectionType darkGainCorrectionType)
            : this(detectorName, detectorType, binning, readoutArea, exposureTime, null, darkGainCorrectionType)
        {

        }

        /// <summary>
        /// Create an instance of an imaging detector.
        /// </summary>
        /// <param name="detectorName">The name of the detector.</param>
        /// <param name="detectorType">The type of the detector (e.g. EAGLE, BM-CETA, etc.)</param>
        /// <param name="binning">The binning of the detector.</param>
        /// <param name="readoutArea">The readout area in pixels (in terms of the imaging detector) in X,Y respectively (x,y).  (Binning included)</param>
        /// <param name="exposureTime">Total exposure time in seconds.</param>
        /// <param name="shutters">List of which shutter types were in effect for detection. Can be combination of 1 or more.</param>
        /// <param name="darkGainCorrectionType">The type of dark gain correction applied.</param>
        public ImagingDetectorQuantified(string detectorName, string detectorType, PointUInt binning, RectangleI readoutArea, Time exposureTime, ShutterCollection shutters, DarkGainCorrectionType darkGainCorrectionType)
        {
            // Assignments go through the property setters, so each raises PropertyChanged during
            // construction.
            DetectorName = detectorName;
            DetectorType = detectorType;
            Binning = binning;
            ReadoutArea = readoutArea;
            ExposureTime = exposureTime;
            // A null shutters argument is allowed; the Shutters getter replaces it with an empty
            // collection on first read.
            Shutters = shutters;
            DarkGainCorrectionType = darkGainCorrectionType;
        }
        #endregion

        #region Optional

        /// <summary>
        /// Exposure.
        /// </summary>
        [Category("Optional")]
        [Description("Exposure.")]
        public ExposureMode? ExposureMode
        {
            get
            {
                return exposureModeField;
            }
            set
            {
                // The HasValue guard means that assigning null while the field is already null
                // still raises PropertyChanged.
                if (exposureModeField.HasValue && exposureModeField.Equals(value)) return;
                exposureModeField = value;
                OnPropertyChanged("ExposureMode");
            }
        }
        ///<summary>
        ///Determines whether the ExposureMode should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExposureMode()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ExposureMode);
        }

        /// <summary>
        /// Gain of the CCD camera in dB.
        /// </summary>
        [Category("Optional")]
        [Description("Gain of the CCD camera in dB.")]
        public Magnitude Gain
        {
            get { return gainField; }
            set
            {
                // The null guard means that assigning null to a null field still raises
                // PropertyChanged.
                if (gainField != null && gainField.Equals(value)) return;
                gainField = value;
                OnPropertyChanged("Gain");
            }
        }
        ///<summary>
        ///Determines whether the Gain should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeGain()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Gain);
        }

        #endregion
        #region Required

        /// <summary>
        /// Number of pixels (in X,Y respectively) whose combined signal produces one pixel output.
        /// </summary>
        [Category("Required")]
        [Description("Number of pixels (in X,Y respectively) whose combined signal produces one pixel output.")]
        public PointUInt Binning
        {
            get { return binningField; }
            set
            {
                // A struct field is compared by value directly, so an unchanged assignment never
                // raises PropertyChanged.
                if (binningField.Equals(value)) return;
                binningField = value;
                OnPropertyChanged("Binning");
            }
        }
        ///<summary>
        ///Determines whether the Binning should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeBinning()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Binning);
        }

        /// <summary>
        /// The area that is readout on the CCD.  (Binning included)
        /// </summary>
        [Category("Required")]
        [Description("The area that is readout on the CCD. (Binning included)")]
        public RectangleI ReadoutArea
        {
            get { return readoutAreaField; }
            set
            {
                if (readoutAreaField.Equals(value)) return;
                readoutAreaField = value;
                OnPropertyChanged("ReadoutArea");
            }
        }
        ///<summary>
        ///Determines whether the ReadoutArea should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeReadoutArea()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ReadoutArea);
        }

        /// <summary>
        /// Total time in seconds to expose one frame.
        /// </summary>
        [Category("Required")]
        [Description("Total time in seconds to expose one frame.")]
        public Time ExposureTime
        {
            get { return exposureTimeField; }
            set
            {
                if (exposureTimeField != null && exposureTimeField.Equals(value)) return;
                exposureTimeField = value;
                OnPropertyChanged("ExposureTime");
            }
        }
        ///<summary>
        ///Determines whether the ExposureTime should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExposureTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ExposureTime);
        }

        /// <summary>
        /// 2nd exposure time for dual exposure.
        /// </summary>
        [Category("Optional")]
        [Description("2nd exposure time for dual exposure.")]
        public Time ExposureTime2
        {
            get { return exposureTime2Field; }
            set
            {
                if (exposureTime2Field != null && exposureTime2Field.Equals(value)) return;
                exposureTime2Field = value;
                OnPropertyChanged("ExposureTime2");
            }
        }
        ///<summary>
        ///Determines whether the ExposureTime2 should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeExposureTime2()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ExposureTime2);
        }

        /// <summary>
        /// Pre-exposure time in seconds.
        /// </summary>
        [Category("Optional")]
        [Description("Pre-exposure time in seconds.")]
        public Time PreExposureTime
        {
            get { return preExposureTimeField; }
            set
            {
                if (preExposureTimeField != null && preExposureTimeField.Equals(value)) return;
                preExposureTimeField = value;
                OnPropertyChanged("PreExposureTime");
            }
        }
        ///<summary>
        ///Determines whether the PreExposureTime should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePreExposureTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(PreExposureTime);
        }

        /// <summary>
        /// List of which shutter types were in effect for detection. Can be combination of 1 or more.
        /// </summary>
        [Category("Optional")]
        [Description("List of which shutter types were in effect for detection. Can be combination of 1 or more.")]
        public ShutterCollection Shutters
        {
            // Reading Shutters never returns null, because it creates and stores an empty
            // collection on first access.
            get { return shuttersField ?? (shuttersField = new ShutterCollection()); }
            set
            {
                // The equality check depends on ShutterCollection.Equals, so a different but equal
                // collection is not stored.
                if (shuttersField != null && shuttersField.Equals(value)) return;
                shuttersField = value;
                OnPropertyChanged("Shutters");
            }
        }
        ///<summary>
        ///Determines whether the Shutters should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeShutters()
        {
            // The check reads the field rather than the property, so it does not create the empty
            // collection that the getter would.
            return ShouldSerializeHelpers.ShouldSerialize(shuttersField);
        }

        /// <summary>
        /// The type of dark gain correction applied.
        /// </summary>
        [Category("Required")]
        [Description("The type of dark gain correction applied.")]
        public DarkGainCorrectionType DarkGainCorrectionType
        {
            get { return darkGainCorrectionTypeField; }
            set
            {
                if (darkGainCorrectionTypeField.Equals(value)) return;
                darkGainCorrectionTypeField = value;
                OnPropertyChanged("DarkGainCorrectionType");
            }
        }
        ///<summary>
        ///Determines whether the DarkGainCorrectionType should be serialized or not.  Required Properties cannot be null.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDarkGainCorrectionType()
        {
            return ShouldSerializeHelpers.ShouldSerialize(DarkGainCorrectionType);
        }

        /// <summary>
        /// PreExposurePauseTime is the time between pre-exposure and the Exposure.  Only applicable if pre-exposure was used.
        /// </summary>
        [Category("Optional")]
        [Description("PreExposurePauseTime is the time between pre-exposure and the Exposure. Only applicable if pre-exposure was used.")]
        public Time PreExposurePauseTime
        {
            get { return preExposurePauseTimeField; }
            set
            {
                if (preExposurePauseTimeField != null && preExposurePauseTimeField.Equals(value)) return;
                preExposurePauseTimeField = value;
                OnPropertyChanged("PreExposurePauseTime");
            }
        }
        ///<summary>
        ///Determines whether the PreExposurePauseTime should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePreExposurePauseTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(PreExposurePauseTime);
        }

        /// <summary>
        /// The size of the ccd pixels at the scintillator.
        /// </summary>
        [Category("Optional")]
        [Description("The size of the ccd pixels at the scintillator.")]
        public Point<Length>? ScintillatorPixelSize
        {
            get { return scintillatorPixelSizeField; }
            set
            {
                // Nullable.Equals compares the contained values, so null to null also counts as no
                // change and raises no event.
                if (scintillatorPixelSizeField.Equals(value)) return;
                scintillatorPixelSizeField = value;
                OnPropertyChanged("ScintillatorPixelSize");
            }
        }
        ///<summary>
        ///Determines whether the ScintillatorPixelSize should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeScintillatorPixelSize()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ScintillatorPixelSize);
        }

        /// <summary>
        /// The post-magnification of the ccd camera with respect to the nominal magnification plane.
        /// </summary>
        [Category("Optional")]
        [Description("The post-magnification of the ccd camera with respect to the nominal magnification plane.")]
        public double? PostMagnification
        {
            get { return postMagnificationField; }
            set
            {
                // The HasValue guard means that setting null over null still raises
                // PropertyChanged.
                if (postMagnificationField.HasValue && postMagnificationField.Equals(value)) return;
                postMagnificationField = value;
                OnPropertyChanged("PostMagnification");
            }
        }
        ///<summary>
        ///Determines whether the PostMagnification should be serialized or not.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePostMagnification()
        {
            return ShouldSerializeHelpers.ShouldSerialize(PostMagnification);
        }

        #endregion

        #region Explicit Interface

        System.Drawing.Point IImagingDetector.Binning
        {
            get
            {
                // The uint components are cast to int without a range check, so values above
                // int.MaxValue wrap to negative numbers.
                return new System.Drawing.Point((int)Binning.X, (int)Binning.Y);
            }
            set
            {
                // Negative X or Y values wrap to large uint values when cast, because the cast is
                // unchecked by default.
                Binning = new PointUInt((uint)value.X, (uint)value.Y);
            }
        }

        double IImagingDetector.ExposureTime
        {
            get
            {
                // The return relies on an implicit conversion from Time to double.
                return ExposureTime;
            }
            set
            {
                // The value is wrapped in a new Time, so the interface always sets plain seconds.
                ExposureTime = new Time(value);
            }
        }

        double? IImagingDetector.ExposureTime2
        {
            get
            {
                return ExposureTime2;
            }
            set
            {
                // A null value clears the property, and any other value is wrapped in a new Time.
                ExposureTime2 = value.HasValue ? new Time(value.Value) : null;
            }
        }

        double? IImagingDetector.Gain
        {
            // The getter relies on a conversion from Magnitude to double?.
            get { return Gain; }
            set { Gain = value.HasValue ? new Magnitude(value.Value) : null; }
        }
        double? IImagingDetector.PreExposureTime
        {
            get
            {
                return PreExposureTime;
            }
            set
            {
                PreExposureTime = value.HasValue ? new Time(value.Value) : null;
            }
        }

        Rectangle IImagingDetector.ReadoutArea
        {
            get
            {
                // ReadoutArea converts to and from System.Drawing.Rectangle implicitly in both
                // directions.
                return ReadoutArea;
            }
            set
            {
                ReadoutArea = value;
            }
        }

        double? IImagingDetector.PreExposurePauseTime
        {
            get
            {
                return PreExposurePauseTime;
            }

            set
            {
                PreExposurePauseTime = value.HasValue ? new Time(value.Value) : null;
            }
        }

        Point? IImagingDetector.ScintillatorPixelSize
        {
            get
            {
                var value = ScintillatorPixelSize;
                // The cast from Point<Length> to System.Windows.Point relies on a conversion
                // defined on Point<Length>.
                return value != null ? (Point)value.Value : (Point?)null;
            }
            set
            {
                // Each coordinate is wrapped in a Length, and a null value clears the property.
                ScintillatorPixelSize = value != null ? new Point<Length>(new Length(value.Value.X), new Length(value.Value.Y)) : (Point<Length>?)null;
            }
        }
        #endregion

        #region Implementation of ICloneable

        ///<summary>
        ///Creates a new object that is a copy of the current instance.
        ///</summary>
        ///<returns>
        ///A new object that is a copy of this instance.
        ///</returns>
        ///<filterpriority>2</filterpriority>
        public IImagingDetectorQuantified Clone()
        {
            // MemberwiseClone is shallow, so the clone shares Shutters, Gain, the time values and
            // the custom collections with this instance.
            return (ImagingDetectorQuantified)MemberwiseClone();
        }

        ///<summary>
        ///Copies the <see cref="IImagingDetectorQuantified"/>.
        ///</summary>
        ///<returns>A copy.</returns>
        public IImagingDetectorQuantified Copy()
        {
            // Unlike Clone, this copies CustomProperties, CustomSections and Shutters; Gain and
            // the time values are still shared references. Every setter raises PropertyChanged on
            // the new instance.
            return new ImagingDetectorQuantified { DetectorName = DetectorName, DetectorType = DetectorType, Inserted = Inserted, Enabled = Enabled, CustomProperties = CustomProperties.Copy(), CustomSections = CustomSections.Copy(), ExposureMode = ExposureMode, Gain = Gain, Binning = Binning, ReadoutArea = ReadoutArea, ExposureTime = ExposureTime, ExposureTime2 = ExposureTime2, PreExposureTime = PreExposureTime, Shutters = Shutters.Copy(), DarkGainCorrectionType = DarkGainCorrectionType, PreExposurePauseTime = PreExposurePauseTime, ScintillatorPixelSize = ScintillatorPixelSize, PostMagnification = PostMagnification };
        }

        #endregion
    }
}
