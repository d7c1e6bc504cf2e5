/*
 * Holds the optional settings of an analytical detector as unit-bearing quantity objects, on top
 * of the name, type and flags kept by DetectorQuantified. Every value sits in a private field
 * behind a property whose setter raises OnPropertyChanged only when the value changes, and each
 * has a ShouldSerialize method that XmlSerializer and property grids call by naming convention to
 * decide whether to write or show it. The same values are also offered as plain doubles, and
 * binning as a System.Drawing.Point, through explicit IAnalyticalDetector members that convert to
 * and from the quantity types. Clone returns a shallow duplicate, while Copy builds a new detector
 * and duplicates the custom properties, custom sections and shutter list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
    /// <summary>
    /// XmlType makes XmlSerializer write this class under the type name AnalyticalDetector rather
    /// than its class name, so renaming the class does not change the XML as long as this attribute
    /// stays.
    /// </summary>
    [TypeConverter(typeof(DetectorConverter))]
    [Description("Properties that apply to analytical detectors.")]
    [Serializable]    
    [XmlType("AnalyticalDetector")]
    public class AnalyticalDetectorQuantified : DetectorQuantified, IAnalyticalDetectorQuantified
    {
        /// <summary>
        /// Parameterless constructor. Used by deserializer.
        /// </summary>
        public AnalyticalDetectorQuantified()
        {
        }

        /// <summary>
        /// Constructor to use when programmatically creating the object.
        /// </summary>
        /// <param name="detectorName">e.g. "Detector 1" primary HAADF</param>
        /// <param name="detectorType">e.g. Hf, Li, In, InSb, CdZnTe, C</param>
        /// <param name="dispersion">The number of electron volt per channel</param>
        public AnalyticalDetectorQuantified(string detectorName, string detectorType, ElectronVolt dispersion)
        {
            // These assignments go through the property setters, so each one raises a change
            // notification on the new object, even when dispersion is null, because the setter
            // skips only when the stored field is already non-null.
            DetectorName = detectorName;
            DetectorType = detectorType;
            Dispersion = dispersion;
        }

        #region Detector Properties        

        #region Optional

        /// <summary>
        /// Each optional value below follows one pattern: a private field hidden from IntelliSense,
        /// a property whose setter returns early only when the field is non-null and equal to the
        /// new value and otherwise stores it and calls OnPropertyChanged with the property's name,
        /// and a ShouldSerialize method that hands the current value to ShouldSerializeHelpers. The
        /// string passed to OnPropertyChanged must match the property name for listeners to see the
        /// change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        SolidAngle collectionAngleField;
        /// <summary>
        /// The solid angle subtended by the active area of the detector at the sample.
        /// </summary>
        [Category("Optional")]
        [Description("The solid angle subtended by the active area of the detector at the sample.")]
        public SolidAngle CollectionAngle
        {
            get { return collectionAngleField; }
            // Setting a null CollectionAngle while the field is already null still raises a
            // notification, because the equality check needs a non-null field. Assigning a
            // different instance that Equals the stored one raises none.
            set { if (collectionAngleField != null && collectionAngleField.Equals(value)) return; collectionAngleField = value; OnPropertyChanged("CollectionAngle"); }
        }
        /// <summary>
        /// XmlSerializer and the component model find this method by reflection from the prefix
        /// ShouldSerialize plus the property name, so renaming the property without renaming this
        /// method breaks that link. It is virtual so derived detectors can override it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeCollectionAngle()
        {
            return ShouldSerializeHelpers.ShouldSerialize(CollectionAngle);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Angle azimuthAngleField;
        /// <summary>
        /// The Azimuthal angle between the center of the detector and the primary tilt axis.
        /// </summary>
        [Category("Optional")]
        [Description("The Azimuthal angle between the center of the detector and the primary tilt axis.")]
        public Angle AzimuthAngle
        {
            get { return azimuthAngleField; }
            set { if (azimuthAngleField != null && azimuthAngleField.Equals(value)) return; azimuthAngleField = value; OnPropertyChanged("AzimuthAngle"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeAzimuthAngle()
        {
            return ShouldSerializeHelpers.ShouldSerialize(AzimuthAngle);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        RatioPlusMinus mixContributionField;
        /// <summary>
        /// Amount this detector signal contributes to the final result. -1 means inverted. Can be proportion. If only one signal, would be 1.0.
        /// </summary>
        [Category("Optional")]
        [Description("Amount this detector signal contributes to the final result. -1 means inverted. Can be proportion. If only one signal, would be 1.0.")]
        public RatioPlusMinus MixContribution
        {
            // The getter creates and stores a default RatioPlusMinus on first read without raising
            // a notification, so MixContribution never reads as null. Setting it to null only
            // lasts until the next read. ShouldSerializeMixContribution therefore always passes a
            // non-null value to the helper.
            get { return mixContributionField ?? (mixContributionField = new RatioPlusMinus()); }
            set { if (mixContributionField != null && mixContributionField.Equals(value)) return; mixContributionField = value; OnPropertyChanged("MixContribution"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeMixContribution()
        {
            return ShouldSerializeHelpers.ShouldSerialize(MixContribution);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Angle elevationAngleField;
        /// <summary>
        /// The angle between the center of the detector and the horizontal plane.
        /// </summary>
        [Category("Optional")]
        [Description("The angle between the center of the detector and the horizontal plane.")]
        public Angle ElevationAngle
        {
            get { return elevationAngleField; }
            set { if (elevationAngleField != null && elevationAngleField.Equals(value)) return; elevationAngleField = value; OnPropertyChanged("ElevationAngle"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeElevationAngle()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ElevationAngle);
        }

        /// <summary>
        /// Dispersion is the one optional value that the three-argument constructor sets.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        ElectronVolt dispersionField;
        /// <summary>
        /// Dispersion setting indicating electron-volts per channel.
        /// </summary>
        [Category("Optional")]
        [Description("Dispersion setting indicating electron-volts per channel.")]
        public ElectronVolt Dispersion
        {
            get { return dispersionField; }
            set { if (dispersionField != null && dispersionField.Equals(value)) return; dispersionField = value; OnPropertyChanged("Dispersion"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeDispersion()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Dispersion);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Time pulseProcessTimeField;
        /// <summary>
        /// Time in seconds to shape a pulse and during which no other pulses can be accepted.
        /// </summary>
        [Category("Optional")]
        [Description("Time in seconds to shape a pulse and during which no other pulses can be accepted.")]
        public Time PulseProcessTime
        {
            get { return pulseProcessTimeField; }
            set { if (pulseProcessTimeField != null && pulseProcessTimeField.Equals(value)) return; pulseProcessTimeField = value; OnPropertyChanged("PulseProcessTime"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializePulseProcessTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(PulseProcessTime);
        }

        /// <summary>
        /// The setters of RealTime, LiveTime, InputCountRate and OutputCountRate do not check the
        /// values against each other, so nothing here keeps live time at or below real time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        Time realTimeField;
        /// <summary>
        /// Total time in seconds to do the acquisition which includes live time and dead time.
        /// </summary>
        [Category("Optional")]
        [Description("Total time in seconds to do the acquisition which includes live time and dead time.")]
        public Time RealTime
        {
            get { return realTimeField; }
            set { if (realTimeField != null && realTimeField.Equals(value)) return; realTimeField = value; OnPropertyChanged("RealTime"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeRealTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(RealTime);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Time liveTimeField;
        /// <summary>
        /// The effective acquisition time. Real time minus dead time.
        /// </summary>
        [Category("Optional")]
        [Description("The effective acquisition time. Real time minus dead time.")]
        public Time LiveTime
        {
            get { return liveTimeField; }
            set { if (liveTimeField != null && liveTimeField.Equals(value)) return; liveTimeField = value; OnPropertyChanged("LiveTime"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeLiveTime()
        {
            return ShouldSerializeHelpers.ShouldSerialize(LiveTime);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Frequency inputCountRateField;
        /// <summary>
        /// How many photons per second are detected during input.
        /// </summary>
        [Category("Optional")]
        [Description("How many photons per second are detected during input.")]
        public Frequency InputCountRate
        {
            get { return inputCountRateField; }
            set { if (inputCountRateField != null && inputCountRateField.Equals(value)) return; inputCountRateField = value; OnPropertyChanged("InputCountRate"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeInputCountRate()
        {
            return ShouldSerializeHelpers.ShouldSerialize(InputCountRate);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        Frequency outputCountRateField;
        /// <summary>
        /// How many photons per second are counted.
        /// </summary>
        [Category("Optional")]
        [Description("How many photons per second are counted.")]
        public Frequency OutputCountRate
        {
            get { return outputCountRateField; }
            set { if (outputCountRateField != null && outputCountRateField.Equals(value)) return; outputCountRateField = value; OnPropertyChanged("OutputCountRate"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeOutputCountRate()
        {
            return ShouldSerializeHelpers.ShouldSerialize(OutputCountRate);
        }
        #endregion

        #region Optional

        /// <summary>
        /// Binning and ShutterState are nullable value types rather than quantity objects, so unset
        /// means no value instead of a null reference.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        PointUInt? binningField;
        /// <summary>
        /// Number of pixels (in X,Y respectively) whose combined signal produces one pixel output.
        /// </summary>
        [Category("Optional")]
        [Description("Number of pixels (in X,Y respectively) whose combined signal produces one pixel output.")]
        public PointUInt? Binning
        {
            get { return binningField; }
            // HasValue stands in for the null check. Equals on the nullable compares the X and Y
            // values, so setting the same binning again raises no notification, but setting null
            // over null does.
            set { if (binningField.HasValue && binningField.Equals(value)) return; binningField = value; OnPropertyChanged("Binning"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeBinning()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Binning);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        ShutterState? shutterStateField;
        /// <summary>
        /// The state of the mechanical shutter.
        /// </summary>
        [Category("Optional")]
        [Description("The state of the mechanical shutter.")]
        public ShutterState? ShutterState
        {
            get
            { return shutterStateField; }
            set
            {
                // On a nullable enum, comparing with null tests HasValue.
                if (shutterStateField != null && shutterStateField.Equals(value)) return;
                shutterStateField = value;
                OnPropertyChanged("ShutterState");
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeShutterState()
        {
            // Casting the nullable enum to Enum boxes it, so an unset state reaches the helper as
            // a null reference.
            return ShouldSerializeHelpers.ShouldSerialize((Enum)ShutterState);
        }

        #endregion
        #region Optional

        [EditorBrowsable(EditorBrowsableState.Never)]
        Voltage offsetEnergyField;
        /// <summary>
        /// The start energy of bin 0, this would be in binary data when acquiring a spectrum, when collecting spectrum events this value has to be in the Metadata.
        /// </summary>
        [Category("Optional")]
        [Description("The start energy of bin 0, this would be in binary data when acquiring a spectrum, when collecting spectrum events this value has to be in the Metadata.")]
        public Voltage OffsetEnergy
        {
            get { return offsetEnergyField; }
            set { if (offsetEnergyField != null && offsetEnergyField.Equals(value)) return; offsetEnergyField = value; OnPropertyChanged("OffsetEnergy"); }
        }        
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Boolean ShouldSerializeOffsetEnergy()
		{
			return ShouldSerializeHelpers.ShouldSerialize(OffsetEnergy);
		}

        #endregion
        #region Optional

        [EditorBrowsable(EditorBrowsableState.Never)]
        ElectronVolt electronicsNoiseField;
        /// <summary>
        /// The noise in the spectrum caused by the electronics. Defined as the standard deviation, a typical value is 30 eV.
        /// </summary>
        [Category("Optional")]
        [Description("The noise in the spectrum caused by the electronics. Defined as the standard deviation, a typical value is 30 eV.")]
        public ElectronVolt ElectronicsNoise
        {
            get { return electronicsNoiseField; }
            // ElectronicsNoise and Dispersion share the ElectronVolt type, and both are converted
            // the same way by the explicit interface members.
            set { if (electronicsNoiseField != null && electronicsNoiseField.Equals(value)) return; electronicsNoiseField = value; OnPropertyChanged("ElectronicsNoise"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeElectronicsNoise()
        {
            return ShouldSerializeHelpers.ShouldSerialize(ElectronicsNoise);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        ShutterCollection shuttersField;
        /// <summary>
        /// List of which shutter types were in effect for detection. Can be combination of 1 or more.
        /// </summary>
        [Category("Optional")]
        [Description("List of which shutter types were in effect for detection. Can be combination of 1 or more.")]
        public ShutterCollection Shutters
        {
            // Like MixContribution, Shutters creates an empty ShutterCollection on first read
            // without notifying, so Copy can call Shutters.Copy() without a null check.
            get { return shuttersField ?? (shuttersField = new ShutterCollection()); }
            set { if (shuttersField != null && shuttersField.Equals(value)) return; shuttersField = value; OnPropertyChanged("Shutters"); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Boolean ShouldSerializeShutters()
        {
            return ShouldSerializeHelpers.ShouldSerialize(Shutters);
        }
        #endregion

        #region Explicit interface members

        Double? IAnalyticalDetector.AzimuthAngle
        {
            // These getters rely on the quantity's conversion to Double?, so a null quantity reads
            // as null.
            get { return AzimuthAngle; }
            // A null double clears the property. Any other value is wrapped in a new Angle built
            // from the raw number, and the setter's change check then runs as usual. The other
            // explicit setters below work the same way with their own quantity types.
            set { AzimuthAngle = value.HasValue ? new Angle(value.Value) : null; }
        }
        Point? IAnalyticalDetector.Binning
        {
            // The casts convert between UInt32 and Int32 coordinates, so a binning above
            // Int32.MaxValue, or a negative Point coordinate on the way back, does not keep its
            // value. For example, Point(2, 4) becomes PointUInt(2, 4) and reads back as Point(2,
            // 4).
            get { return Binning.HasValue ? new Point((Int32)Binning.Value.X, (Int32)Binning.Value.Y) : (Point?)null; }
            set { Binning = value.HasValue ? new PointUInt((UInt32)value.Value.X, (UInt32)value.Value.Y) : (PointUInt?)null; }
        }
        Double? IAnalyticalDetector.CollectionAngle
        {
            get { return CollectionAngle; }
            set { CollectionAngle = value.HasValue ? new SolidAngle(value.Value) : null; }
        }
        Double? IAnalyticalDetector.Dispersion
        {
            get { return Dispersion; }
            set { Dispersion = value.HasValue ? new ElectronVolt(value.Value) : null; }
        }
        Double? IAnalyticalDetector.ElevationAngle
        {
            get { return ElevationAngle; }
            set { ElevationAngle = value.HasValue ? new Angle(value.Value) : null; }
        }
        Double? IAnalyticalDetector.InputCountRate
        {
            get { return InputCountRate; }
            set { InputCountRate = value.HasValue ? new Frequency(value.Value) : null; }
        }
        Double? IAnalyticalDetector.LiveTime
        {
            get { return LiveTime; }
            set { LiveTime = value.HasValue ? new Time(value.Value) : null; }
        }
        Double? IAnalyticalDetector.MixContribution
        {
            get { return MixContribution; }
            // Setting null here clears the field, but the next read of MixContribution creates a
            // new default RatioPlusMinus.
            set { MixContribution = value.HasValue ? new RatioPlusMinus(value.Value) : null; }
        }
        Double? IAnalyticalDetector.OutputCountRate
        {
            get { return OutputCountRate; }
            set { OutputCountRate = value.HasValue ? new Frequency(value.Value) : null; }
        }
        Double? IAnalyticalDetector.PulseProcessTime
        {
            get { return PulseProcessTime; }
            set { PulseProcessTime = value.HasValue ? new Time(value.Value) : null; }
        }
        Double? IAnalyticalDetector.RealTime
        {
            get { return RealTime; }
            set { RealTime = value.HasValue ? new Time(value.Value) : null; }
        }
        Double? IAnalyticalDetector.OffsetEnergy
        {
            get { return OffsetEnergy; }
            set { OffsetEnergy = value.HasValue ? new Voltage(value.Value) : null; }
        }
        Double? IAnalyticalDetector.ElectronicsNoise
        {
            get { return ElectronicsNoise; }
            set { ElectronicsNoise = value.HasValue ? new ElectronVolt(value.Value) : null; }
        }

        #endregion

        #endregion

        #region IClone Members

        /// <summary>
        /// MemberwiseClone copies only references, so the clone shares the quantity objects, the
        /// ShutterCollection and the base class's custom property and section collections with the
        /// original.
        /// </summary>
        public IAnalyticalDetectorQuantified Clone()
        {
            return (IAnalyticalDetectorQuantified) MemberwiseClone();
        }

        /// <summary>
        /// Copy always returns an AnalyticalDetectorQuantified, even when called on a derived type.
        /// </summary>
        public IAnalyticalDetectorQuantified Copy()
        {
            // Each assignment in the initializer goes through the setters, so the new object
            // raises a notification per property. Only CustomProperties, CustomSections and
            // Shutters get their own Copy call; the quantity values are assigned as they are.
            // Reading MixContribution and Shutters here may create and store defaults on the
            // source object.
            return new AnalyticalDetectorQuantified
                        {
                            DetectorName = DetectorName,
                            DetectorType = DetectorType,
                            Inserted = Inserted,
                            Enabled = Enabled,
                            CustomProperties = CustomProperties.Copy(),
                            CustomSections = CustomSections.Copy(),
                            //above set by DetectorQuantified
                            MixContribution = MixContribution,
                            ElevationAngle = ElevationAngle,
                            AzimuthAngle = AzimuthAngle,
                            CollectionAngle = CollectionAngle,
                            Dispersion = Dispersion,
                            PulseProcessTime = PulseProcessTime,
                            RealTime = RealTime,
                            LiveTime = LiveTime,
                            InputCountRate = InputCountRate,
                            OutputCountRate = OutputCountRate,
                            Binning = Binning,
                            Shutters = Shutters.Copy(),
                            ShutterState = ShutterState,
                            OffsetEnergy = OffsetEnergy,
                            ElectronicsNoise = ElectronicsNoise
                        };
        }

        #endregion
    }
}
