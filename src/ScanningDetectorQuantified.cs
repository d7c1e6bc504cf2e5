using System;
using System.ComponentModel;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;
using System.Linq;
using Rendario.Common.Quantities;

namespace Rendario.Common.Metadata
{
	/// <summary>
	/// A single detector input from a metadata device.  Used only on
	/// detectors that scan the stage or beam.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlTypeAttribute( "ScanningDetector" )]
	[TypeConverter( typeof( Rendario.Common.Metadata.DetectorConverter ) )]
	[Description( "Properties that apply to scanning detectors." )]
	public class ScanningDetectorQuantified : DetectorQuantified, IScanningDetectorQuantified
	{
		/// <summary>
		/// These attributes hide the backing fields from IntelliSense. Callers are meant to go
		/// through the properties, which compare, validate and raise change notifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private RatioPlusMinus mixContributionField;
		[EditorBrowsable(EditorBrowsableState.Never)] 
		private string signalField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private string segmentsField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Magnitude gainField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage offsetField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Magnitude enhancedGainField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage gridVoltageField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage suctionTubeVoltageField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage frontEndVoltageField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage converterElectrodeVoltageField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private Voltage scintillatorVoltageField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private double? contrastNormalizedField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private double? brightnessNormalizedField;
		[EditorBrowsable(EditorBrowsableState.Never)]
		private AngularRange? collectionAngleRangeField;

		/// <summary>
		/// Constructor
		/// </summary>
		public ScanningDetectorQuantified()
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ScanningDetectorQuantified( string detectorName, string detectorType, Magnitude gain, Voltage offset )
		{
			// The values go through the property setters, so each one raises a change notification
			// while the object is still being built.
			DetectorName = detectorName;
			DetectorType = detectorType;
			Gain = gain;
			Offset = offset;
		}

		/// <summary>
		/// Amount this detector signal contributes to the final result.
		/// -1 means inverted.  Can be proportion.  If only one signal, would be 1.0.
		/// </summary>
		[Description( "Amount this detector signal contributes to the final result. -1 means inverted. Can be proportion. If only one signal, would be 1.0." )]
		[Category( "Optional" )]
		public RatioPlusMinus MixContribution
		{
			// The getter never returns null. It creates a default RatioPlusMinus on first read, or
			// on the next read after null was assigned, and stores it in the field.
			get { return mixContributionField ?? (mixContributionField = new RatioPlusMinus()); }
			set
			{
				// A null field never takes this early return, so assigning null over null still
				// raises a notification. The same pattern is used in every setter below.
				if( mixContributionField != null 
					&& mixContributionField.Equals( value ) )
				{
					return;
				}
				mixContributionField = value;
				OnPropertyChanged( "MixContribution" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeMixContribution()
		{
			// MixContribution is read through its getter, which never returns null, so the helper
			// always receives an object here.
			return ShouldSerializeHelpers.ShouldSerialize( MixContribution );
		}

		/// <summary>
		/// A setting on the metadata device to set the signal.
		/// </summary>
		[Category( "Optional" )]
		[Description( "A setting on the detector to to set the signal." )]
		[TypeConverter( typeof( SignalValuesConverter ) )]
		public string Signal
		{
			// Unlike MixContribution, this getter and the quantity getters below return the stored
			// field as it is, which may be null.
			get { return signalField; }
			set
			{
				if( signalField != null
					 && signalField.Equals( value ) )
				{
					return;
				}
				signalField = value;
				OnPropertyChanged( "Signal" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSignal()
		{
			// XmlSerializer looks for methods named ShouldSerialize plus the property name, and
			// skips an element when the method returns false. Renaming either the property or its
			// method breaks that pairing.
			return ShouldSerializeHelpers.ShouldSerialize( Signal );
		}

		/// <summary>
		/// Mathematical expression of segment contributions where coefficient is assumed to be 1.0
		/// unless otherwise noted.
		/// For example, "+A+B-C-D" means 1.0 contribution from A and B and -1.0 contribution from C and D.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Mathematical expression of segment contributions where coefficient is assumed to be 1.0 unless otherwise noted.\r\n" +
			"For example, \"+A+B-C-D\" means 1.0 contribution from A and B and -1.0 contribution from C and D." )]
		public string Segments
		{
			get { return segmentsField; }
			set
			{
				if( segmentsField != null
					 && segmentsField.Equals( value ) )
				{
					return;
				}
				segmentsField = value;
				OnPropertyChanged( "Segments" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSegments()
		{
			return ShouldSerializeHelpers.ShouldSerialize( Segments );
		}

		/// <summary>
		/// Detector gain in decibels.
		/// For ESEM this is enhanced gain.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Detector gain in decibels. For ESEM this is enhanced gain." )]
		public Magnitude Gain
		{
			get { return gainField; }
			set
			{
				if( gainField != null 
					 && gainField.Equals( value ) )
				{
					return;
				}
				gainField = value;
				OnPropertyChanged( "Gain" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGain()
		{
			return ShouldSerializeHelpers.ShouldSerialize( Gain );
		}

		/// <summary>
		/// Detector offset in volts.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Detector offset in volts." )]
		public Voltage Offset
		{
			get { return offsetField; }
			set
			{
				if( offsetField != null 
					 && offsetField.Equals( value ) )
				{
					return;
				}
				offsetField = value;
				OnPropertyChanged( "Offset" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeOffset()
		{
			return ShouldSerializeHelpers.ShouldSerialize( Offset );
		}

		/// <summary>
		/// Additional signal boost after Gain and Offset is applied.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Additional signal boost after Gain and Offset is applied." )]
		public Magnitude EnhancedGain
		{
			get { return enhancedGainField; }
			set
			{
				if( enhancedGainField != null 
					 && enhancedGainField.Equals( value ) )
				{
					return;
				}
				enhancedGainField = value;
				OnPropertyChanged( "EnhancedGain" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeEnhancedGain()
		{
			return ShouldSerializeHelpers.ShouldSerialize( EnhancedGain );
		}

		/// <summary>
		/// Voltage of the grid on the ETD/CDEM/ICE.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Voltage of the grid on the ETD/CDEM/ICE." )]
		public Voltage GridVoltage
		{
			get { return gridVoltageField; }
			set
			{
				if( gridVoltageField != null 
					 && gridVoltageField.Equals( value ) )
				{
					return;
				}
				gridVoltageField = value;
				OnPropertyChanged( "GridVoltage" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGridVoltage()
		{
			return ShouldSerializeHelpers.ShouldSerialize( GridVoltage );
		}

		/// <summary>
		/// Voltage of the suction tube on the TLD.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Voltage of the suction tube on the TLD." )]
		public Voltage SuctionTubeVoltage
		{
			get { return suctionTubeVoltageField; }
			set
			{
				if( suctionTubeVoltageField != null 
					 && suctionTubeVoltageField.Equals( value ) )
				{
					return;
				}
				suctionTubeVoltageField = value;
				OnPropertyChanged( "SuctionTubeVoltage" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSuctionTubeVoltage()
		{
			return ShouldSerializeHelpers.ShouldSerialize( SuctionTubeVoltage );
		}

		/// <summary>
		/// Voltage of the ESEM/CDEM detector front end.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Voltage of the ESEM/CDEM detector front end." )]
		public Voltage FrontEndVoltage
		{
			get { return frontEndVoltageField; }
			set
			{
				if( frontEndVoltageField != null 
					 && frontEndVoltageField.Equals( value ) )
				{
					return;
				}
				frontEndVoltageField = value;
				OnPropertyChanged( "FrontEndVoltage" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFrontEndVoltage()
		{
			return ShouldSerializeHelpers.ShouldSerialize( FrontEndVoltage );
		}

		/// <summary>
		/// Voltage of the converter electrode of the ICE detector.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Voltage of the converter electrode of the ICE detector." )]
		public Voltage ConverterElectrodeVoltage
		{
			get { return converterElectrodeVoltageField; }
			set
			{
				if( converterElectrodeVoltageField != null 
					 && converterElectrodeVoltageField.Equals( value ) )
				{
					return;
				}
				converterElectrodeVoltageField = value;
				OnPropertyChanged( "ConverterElectrodeVoltage" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeConverterElectrodeVoltage()
		{
			return ShouldSerializeHelpers.ShouldSerialize( ConverterElectrodeVoltage );
		}

		/// <summary>
		/// Voltage on the Scintillator for ETD/ICE.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Voltage on the Scintillator for ETD/ICE." )]
		public Voltage ScintillatorVoltage
		{
			get { return scintillatorVoltageField; }
			set
			{
				if( scintillatorVoltageField != null 
					 && scintillatorVoltageField.Equals( value ) )
				{
					return;
				}
				scintillatorVoltageField = value;
				OnPropertyChanged( "ScintillatorVoltage" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeScintillatorVoltage()
		{
			return ShouldSerializeHelpers.ShouldSerialize( ScintillatorVoltage );
		}

		/// <summary>
		/// decibels -- in gui 0-100  norm
		/// Contrast voltage converted to decibels then normalized to 0-100 user parameter.
		/// </summary>
		[Category( "Optional" )]
		[Description( "Contrast voltage converted to decibels then normalized to a 0-100 user-facing value." )]
		public double? ContrastNormalized
		{
			get { return contrastNormalizedField; }
			set
			{
				// Nullable Equals compares the wrapped doubles. An unset field always falls
				// through, so assigning null to an unset value still raises a notification.
				if( contrastNormalizedField.HasValue
					 && contrastNormalizedField.Equals( value ) )
				{
					return;
				}
				// Null clears the value and skips the range check. Only a present value must lie
				// within 0 to 100, both ends included.
				if( value.HasValue )
				{
					// The check runs before the assignment, so an out-of-range value throws and
					// leaves the old value in place with no notification. For example, 100 is
					// stored but 100.5 throws.
					if( value.Value < 0d ||
						 value.Value > 100d )
					{
						throw new ArgumentOutOfRangeException( "value",
							 "Normalized value must be between 0 and 100." );
					}
				}
				contrastNormalizedField = value;
				OnPropertyChanged( "ContrastNormalized" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeContrastNormalized()
		{
			// The helper receives a double? here rather than an object reference.
			return ShouldSerializeHelpers.ShouldSerialize( ContrastNormalized );
		}

		/// <summary>
		/// Value applied to detector inducing brightness then converted to 0-100 user
		/// parameter.
		/// decibels from gui 0-100 normalized
		/// </summary>
		[Category( "Optional" )]
		[Description( "Value applied to detector inducing brightness then converted to a 0-100 user-facing value." )]
		public double? BrightnessNormalized
		{
			get { return brightnessNormalizedField; }
			set
			{
				if( brightnessNormalizedField.HasValue
					 && brightnessNormalizedField.Equals( value ) )
				{
					return;
				}
				// This uses the same rule as ContrastNormalized. Null is allowed, and any other
				// value must be between 0 and 100 inclusive, or the setter throws before anything
				// changes.
				if( value.HasValue )
				{
					if( value.Value < 0d ||
						 value.Value > 100d )
					{
						throw new ArgumentOutOfRangeException( "value",
							 "Normalized value must be between 0 and 100." );
					}
				}
				brightnessNormalizedField = value;
				OnPropertyChanged( "BrightnessNormalized" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBrightnessNormalized()
		{
			return ShouldSerializeHelpers.ShouldSerialize( BrightnessNormalized );
		}

		/// <summary>
		/// Range of semi-angles for electrons that the detector can detect.
		/// </summary>
		[Category( "Optional" )]
		[Description( "The CollectionAngleRange is the range (start-end) of semi-angles of the electrons that the (annular) detector can detect." )]
		public AngularRange? CollectionAngleRange
		{
			get { return collectionAngleRangeField; }
			set
			{
				// Nullable Equals compares the wrapped AngularRange values. An unset field always
				// falls through to the assignment.
				if( collectionAngleRangeField.HasValue
					 && collectionAngleRangeField.Equals( value ) )
				{
					return;
				}
				collectionAngleRangeField = value;
				OnPropertyChanged( "CollectionAngleRange" );
			}
		}
		/// <summary>
		/// Allows serialization when value is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeCollectionAngleRange()
		{
			// The helper receives a nullable AngularRange here.
			return ShouldSerializeHelpers.ShouldSerialize( CollectionAngleRange );
		}

		#region IScanningDetector Members
#pragma warning disable 1591
		/// <summary>
		/// These explicit members expose each quantity as a plain double? through the
		/// IScanningDetector interface. The getters rely on conversions from the quantity types to
		/// double?. The setters wrap a non-null double in a new quantity and map null to null, so
		/// every change still passes through the public setters and their notifications.
		/// </summary>
		double? IScanningDetector.ConverterElectrodeVoltage
		{
			get { return ConverterElectrodeVoltage; }
			set
			{
				ConverterElectrodeVoltage =
					 value == null ? null : new Voltage( (double) value );
			}
		}

		double? IScanningDetector.EnhancedGain
		{
			get { return EnhancedGain; }
			set
			{
				EnhancedGain = value == null ? null : new Magnitude( (double) value );
			}
		}

		double? IScanningDetector.FrontEndVoltage
		{
			get { return FrontEndVoltage; }
			set
			{
				FrontEndVoltage = value == null ? null : new Voltage( (double) value );
			}
		}

		double? IScanningDetector.Gain
		{
			get { return Gain; }
			set { Gain = value == null ? null : new Magnitude( (double) value ); }
		}

		double? IScanningDetector.GridVoltage
		{
			get { return GridVoltage; }
			set { GridVoltage = value == null ? null : new Voltage( (double) value ); }
		}

		/// <summary>
		/// Assigning null here clears the field, but the next read through either property creates
		/// a default RatioPlusMinus again.
		/// </summary>
		double? IScanningDetector.MixContribution
		{
			get { return MixContribution; }
			set
			{
				MixContribution = value == null ? null : new RatioPlusMinus( (double) value );
			}
		}

		double? IScanningDetector.Offset
		{
			get { return Offset; }
			set { Offset = value == null ? null : new Voltage( (double) value ); }
		}

		double? IScanningDetector.ScintillatorVoltage
		{
			get { return ScintillatorVoltage; }
			set
			{
				ScintillatorVoltage = value == null ? null : new Voltage( (double) value );
			}
		}

		double? IScanningDetector.SuctionTubeVoltage
		{
			get { return SuctionTubeVoltage; }
			set
			{
				SuctionTubeVoltage = value == null ? null : new Voltage( (double) value );
			}
		}

		Range? IScanningDetector.CollectionAngleRange
		{
			get { return CollectionAngleRange; }
			set
			{ 
				// This converts between Range? and AngularRange? in both directions. Null stays
				// null.
				CollectionAngleRange = value == null ? null : (AngularRange?)value; 
			}
		}
#pragma warning restore 1591
		#endregion
		#region IScanningDetectorQuantified Members

		/// <summary>
		/// Return a reference copy of this object.
		/// </summary>
		public IScanningDetectorQuantified Clone()
		{
			// MemberwiseClone copies field values only. The clone shares every quantity object
			// with this instance, and it also shares the reference-type members from the base
			// class. No change notifications are raised.
			return (ScanningDetectorQuantified) MemberwiseClone();
		}

		/// <summary>
		/// Return a value copy of this object.
		/// </summary>
		public IScanningDetectorQuantified Copy()
		{
			// The object initializer runs each setter on the new instance, so the range checks in
			// ContrastNormalized and BrightnessNormalized run again, and each property raises a
			// notification on the copy before anyone can subscribe.
			return new ScanningDetectorQuantified
			{
				DetectorName = DetectorName,
				DetectorType = DetectorType,
				Inserted = Inserted,
				Enabled = Enabled,
				CustomProperties = CustomProperties.Copy(),
				CustomSections = CustomSections.Copy(),
				MixContribution = MixContribution,
				Signal = Signal,
				Segments = Segments,
				Gain = Gain,
				Offset = Offset,
				EnhancedGain = EnhancedGain,
				GridVoltage = GridVoltage,
				SuctionTubeVoltage = SuctionTubeVoltage,
				FrontEndVoltage = FrontEndVoltage,
				ConverterElectrodeVoltage = ConverterElectrodeVoltage,
				ScintillatorVoltage = ScintillatorVoltage,
				ContrastNormalized = ContrastNormalized,
				BrightnessNormalized = BrightnessNormalized,
				CollectionAngleRange = CollectionAngleRange,
			};
		}
		#endregion
	}
}
