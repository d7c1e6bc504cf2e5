/*
 * Holds the optics settings recorded for one acquisition as a flat set of optional properties that
 * change listeners, a property grid and XmlSerializer can all use. Each stored property keeps a
 * private backing field. Its setter returns early when the new value equals the stored one, a few
 * setters reject out-of-range input with ArgumentOutOfRangeException, and every accepted change
 * raises PropertyChanged with the property's name. Each stored property has a public
 * ShouldSerializeX method that XmlSerializer and designers find by name to decide whether to write
 * it, and ShouldSerializeClass runs all of them by reflection. The explicit IOptics and
 * IOpticsQuantified members expose the same fields as plain double? or System.Windows.Point?
 * values, converting on every read and write.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
namespace Rendario.Common.Metadata
{
	/// <summary>
	/// Properties of the Optics subsystem in effect during acquisition.
	/// </summary>
	[Description("Properties of the Optics subsystem in effect during acquisition.")]
	[System.Serializable()] 
	[TypeConverter(typeof(OpticsConverter))]
	[XmlType("Optics")]
	public class OpticsQuantified : global::Rendario.Common.Metadata.Interfaces.Quantified.IOpticsQuantified, global::Rendario.Common.Metadata.Interfaces.IOptics, INotifyPropertyChanged
	{
		/// <summary>
		/// Leaves every backing field at its default, so each property reads as null until set,
		/// except Apertures, which creates itself on first read; XmlSerializer needs this
		/// parameterless constructor to build instances while reading.
		/// </summary>
		public OpticsQuantified()
		{
		}

		/// <summary>
		/// Assigns through the public setters rather than the fields, so StigmatorRaw's range check
		/// runs here and can throw, which ends construction without returning an object. beamShift
		/// and stigmatorRaw are non-nullable parameters wrapped into nullable properties, so after
		/// this constructor both are always set. No handler can be attached to PropertyChanged yet,
		/// so the events raised by these assignments reach no listener.
		/// </summary>
		public OpticsQuantified(Rendario.Common.Quantities.Voltage accelerationVoltage, Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length> beamShift, System.Windows.Point stigmatorRaw, PointRatioPlusMinus condenserStigmatorRaw, PointRatioPlusMinus objectiveStigmatorRaw, PointRatioPlusMinus diffractionStigmatorRaw)
		{
			// A null Voltage reference is accepted and simply leaves AccelerationVoltage unset,
			// which also makes LandingEnergy read as null.
			AccelerationVoltage = accelerationVoltage;
			// The Point<Length> argument is lifted into the nullable BeamShift, so this assignment
			// can never clear the property.
			BeamShift = beamShift;
			// For example (0.5, 2.5) is stored, while (1.5, 0) throws here before the three
			// stigmator assignments below run.
			StigmatorRaw = stigmatorRaw;
			// The three PointRatioPlusMinus? stigmators compare with Nullable equality, so a null
			// argument over the null default is skipped and raises nothing.
			CondenserStigmatorRaw = condenserStigmatorRaw;
			ObjectiveStigmatorRaw = objectiveStigmatorRaw;
			DiffractionStigmatorRaw = diffractionStigmatorRaw;
		}

		#region Properties
        /// <summary>
        /// Starts null; the getter below replaces null with a new empty collection the first time
        /// Apertures is read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		private ApertureCollection aperturesField;
		/// <summary>
		/// Collection of Aperture Properties. One set per Aperture.
		/// </summary>
		[Description("Collection of Aperture Properties. One set per Aperture.")]
		[Category("Optional")]
		public ApertureCollection Apertures
		{
			// Lazy getter, so callers never receive null from Apertures.
			get
			{
				// The assignment inside ?? stores the new collection without raising
				// PropertyChanged, so the first read changes state silently; after Apertures is
				// set to null, the next read creates a fresh empty collection the same way.
				return aperturesField ?? (aperturesField = new ApertureCollection());
			}
			// The stored instance is the one passed in, so later edits made through that reference
			// show up here without any PropertyChanged from this class.
			set
			{
				// The early return needs an existing collection; while the field is null every
				// assignment, null included, is stored and raises PropertyChanged. The comparison
				// uses ApertureCollection's own Equals.
				if ((this.aperturesField != null) && (this.aperturesField.Equals(value)))
				{
					return;
				}
				this.aperturesField = value;
				// Raised after the field is updated, so a handler that reads Apertures sees the
				// new collection, or a fresh empty one if null was assigned.
				OnPropertyChanged(nameof(Apertures));
			}
		}

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeApertures()
		{
			// Reads the property rather than the field, so merely asking whether to serialize
			// creates and stores an empty collection when none exists. The generic argument tells
			// the helper to treat the collection as holding ApertureQuantified items.
			return ShouldSerializeHelpers.ShouldSerialize<ApertureQuantified>(Apertures);
		}

        /// <summary>
        /// Null means no gun lens setting was recorded; there is no range check on this value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		private double? gunLensSettingField;
		/// <summary>
		/// A user selected value that affects the voltage of the gun lens.
		/// </summary>
		[Description("A user selected value that affects the voltage of the gun lens.")]
		[Category("Optional")]
		public double? GunLensSetting
		{
			// Returns the stored value unchanged; no conversion or default is applied.
			get
			{
				return gunLensSettingField;
			}
			set
			{
				// The HasValue guard means only a stored number can short-circuit: with 2.5
				// stored, assigning 2.5 returns silently and 3.0 raises PropertyChanged. While
				// unset, every assignment raises the event, including null onto null.
				if ((this.gunLensSettingField.HasValue) && (this.gunLensSettingField.Equals(value)))
				{
					return;
				}
				this.gunLensSettingField = value;
				// nameof keeps the event's property name in step with the property if it is
				// renamed.
				OnPropertyChanged(nameof(GunLensSetting));
			}
		}

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGunLensSetting()
		{
			// Overload resolution picks the ShouldSerializeHelpers.ShouldSerialize overload for
			// double? at compile time; being public virtual, a subclass can override this to force
			// or suppress the element.
			return ShouldSerializeHelpers.ShouldSerialize(this.GunLensSetting);
		}

        /// <summary>
        /// Reference-typed quantity; null means the bias was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage wehneltBiasField;
        /// <summary>
        /// Bias Voltage of the Wehnelt (Thermionic only).
        /// </summary>
        [Description("Bias Voltage of the Wehnelt (Thermionic only).")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage WehneltBias
        {
            // Returns the stored Voltage reference itself, so callers share the instance held
            // here.
            get
            {
                return wehneltBiasField;
            }
            set
            {
                // A null field never short-circuits, so setting null while unset still raises
                // PropertyChanged; once set, Voltage.Equals decides whether the new value counts
                // as unchanged.
                if ((this.wehneltBiasField != null) && (this.wehneltBiasField.Equals(value)))
                {
                    return;
                }
                // No range check: any Voltage, including negative ones, is accepted.
                this.wehneltBiasField = value;
                OnPropertyChanged(nameof(WehneltBias));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeWehneltBias()
		{
			// Receives the Voltage reference as it is, null included.
			return ShouldSerializeHelpers.ShouldSerialize(this.WehneltBias);
		}

        /// <summary>
        /// Null means no extractor voltage was recorded for this acquisition.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage extractorVoltageField;
        /// <summary>
        /// Voltage applied to the extractor electrode to extract electrons from the tip. FEG only.
        /// </summary>
        [Description("Voltage applied to the extractor electrode to extract electrons from the tip. FEG only.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage ExtractorVoltage
        {
            // Also read by the IOptics.ExtractorVoltage member, which converts it to double?.
            get
            {
                return extractorVoltageField;
            }
            set
            {
                // Same rule as the other quantity setters: the early return only happens when a
                // stored Voltage reports equality with the new one.
                if ((this.extractorVoltageField != null) && (this.extractorVoltageField.Equals(value)))
                {
                    return;
                }
                // Stores the reference without copying or validating it.
                this.extractorVoltageField = value;
                OnPropertyChanged(nameof(ExtractorVoltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeExtractorVoltage()
		{
			// Overload chosen for Voltage; the decision is left to ShouldSerializeHelpers.
			return ShouldSerializeHelpers.ShouldSerialize(this.ExtractorVoltage);
		}

        /// <summary>
        /// Null means L1 was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage fibL1VoltageField;
        /// <summary>
        /// Voltage applied to L1 which contributes to BeamCurrent and Focus.
        /// </summary>
        [Description("Voltage applied to L1 which contributes to BeamCurrent and Focus.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage FibL1Voltage
        {
            // Returned unchanged to both the class API and the IOptics double? view.
            get
            {
                return fibL1VoltageField;
            }
            set
            {
                // While unset, assigning null raises PropertyChanged; once set, Voltage.Equals
                // drives the skip.
                if ((this.fibL1VoltageField != null) && (this.fibL1VoltageField.Equals(value)))
                {
                    return;
                }
                this.fibL1VoltageField = value;
                // Listeners get only the property name, not the old or new value.
                OnPropertyChanged(nameof(FibL1Voltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFibL1Voltage()
		{
			// Passes the Voltage reference, possibly null, to the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.FibL1Voltage);
		}

        /// <summary>
        /// Null means L2 was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage fibL2VoltageField;
        /// <summary>
        /// Voltage applied to L2 which contributes to the Focus.
        /// </summary>
        [Description("Voltage applied to L2 which contributes to the Focus.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage FibL2Voltage
        {
            // Plain field read; no lazy creation here.
            get
            {
                return fibL2VoltageField;
            }
            set
            {
                // Equality check guarded by a null test, so an unset field never blocks an
                // assignment.
                if ((this.fibL2VoltageField != null) && (this.fibL2VoltageField.Equals(value)))
                {
                    return;
                }
                this.fibL2VoltageField = value;
                // Raised after storing, so handlers read the new value.
                OnPropertyChanged(nameof(FibL2Voltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFibL2Voltage()
		{
			// Same helper overload as the other Voltage properties.
			return ShouldSerializeHelpers.ShouldSerialize(this.FibL2Voltage);
		}

        /// <summary>
        /// Null means L0 was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage fibL0VoltageField;
        /// <summary>
        /// Voltage applied to L0 which contributes to the Focus. Only applies to some FIB systems.
        /// </summary>
        [Description("Voltage applied to L0 which contributes to the Focus. Only applies to some FIB systems.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage FibL0Voltage
        {
            // Plain field read, shared with the IOptics.FibL0Voltage view.
            get
            {
                return fibL0VoltageField;
            }
            set
            {
                // Unset field always falls through to the store and event.
                if ((this.fibL0VoltageField != null) && (this.fibL0VoltageField.Equals(value)))
                {
                    return;
                }
                this.fibL0VoltageField = value;
                // nameof ties the event text to the property name.
                OnPropertyChanged(nameof(FibL0Voltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFibL0Voltage()
		{
			// Overload for Voltage, resolved at compile time.
			return ShouldSerializeHelpers.ShouldSerialize(this.FibL0Voltage);
		}

        /// <summary>
        /// Nullable struct pairing two Voltage components, one per axis.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Voltage>> fibSteeringField;
        /// <summary>
        /// Voltage applied to steering deflector in the column X [or Y] axis.
        /// </summary>
        [Description("Voltage applied to steering deflector in the column X [or Y] axis.")]
        [Category("Optional")]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Voltage>> FibSteering
        {
            // Returns a copy of the nullable struct, so changing the returned value does not touch
            // this field.
            get
            {
                return fibSteeringField;
            }
            set
            {
                // Nullable<T>.Equals compares presence and then the inner Point values; with the
                // extra HasValue guard, assigning null while unset still raises PropertyChanged.
                if ((this.fibSteeringField.HasValue) && (this.fibSteeringField.Equals(value)))
                {
                    return;
                }
                this.fibSteeringField = value;
                // The event is raised for any change in either axis, since the point is replaced
                // as a whole.
                OnPropertyChanged(nameof(FibSteering));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFibSteering()
		{
			// Passes the nullable point to the overload chosen for its static type.
			return ShouldSerializeHelpers.ShouldSerialize(this.FibSteering);
		}

        /// <summary>
        /// Raw point with no unit; (0, 0) is a real stored value and differs from null, which means
        /// unset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<System.Windows.Point> gunShiftRawField;
        /// <summary>
        /// Shift of the source. (0, 0) is no shift.
        /// </summary>
        [Description("Shift of the source. (0, 0) is no shift.")]
        [Category("Optional")]
        public System.Nullable<System.Windows.Point> GunShiftRaw
        {
            // Returns the nullable point by value.
            get
            {
                return gunShiftRawField;
            }
            set
            {
                // Unlike the HasValue-guarded setters, Nullable<T>.Equals alone treats null and
                // null as equal, so clearing an already empty value raises nothing; (0, 0) over
                // null is a change and raises the event.
                if (this.gunShiftRawField.Equals(value))
                {
                    return;
                }
                // No range check: any coordinates are accepted.
                this.gunShiftRawField = value;
                OnPropertyChanged(nameof(GunShiftRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGunShiftRaw()
		{
			// The helper receives the nullable, so it can tell unset from (0, 0).
			return ShouldSerializeHelpers.ShouldSerialize(this.GunShiftRaw);
		}

        /// <summary>
        /// Raw tilt point; null is unset, while (0, 0) is a recorded no-tilt value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<System.Windows.Point> gunTiltRawField;
        /// <summary>
        /// Tilt of the source. (0, 0) is no tilt.
        /// </summary>
        [Description("Tilt of the source. (0, 0) is no tilt.")]
        [Category("Optional")]
        public System.Nullable<System.Windows.Point> GunTiltRaw
        {
            // Returns the nullable point by value.
            get
            {
                return gunTiltRawField;
            }
            set
            {
                // Same Nullable equality as GunShiftRaw: null over null is silent, any recorded
                // point over null raises PropertyChanged.
                if (this.gunTiltRawField.Equals(value))
                {
                    return;
                }
                // Coordinates are stored without bounds checks.
                this.gunTiltRawField = value;
                OnPropertyChanged(nameof(GunTiltRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGunTiltRaw()
		{
			// Compile-time overload for System.Windows.Point?.
			return ShouldSerializeHelpers.ShouldSerialize(this.GunTiltRaw);
		}

        /// <summary>
        /// Shared with LandingEnergy, which subtracts DecelerationVoltage from it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage accelerationVoltageField;
        /// <summary>
        /// Accelerating voltage from the beam for the charged particle.
        /// </summary>
        [Description("Accelerating voltage from the beam for the charged particle.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage AccelerationVoltage
        {
            // Read by LandingEnergy, so any unset value here makes the landing energy null.
            get
            {
                return accelerationVoltageField;
            }
            set
            {
                // Voltage.Equals decides skips once a value is stored; a null field always stores.
                if ((this.accelerationVoltageField != null) && (this.accelerationVoltageField.Equals(value)))
                {
                    return;
                }
                // Changing this also changes LandingEnergy, but only AccelerationVoltage is named
                // in the event, so listeners of LandingEnergy are not told.
                this.accelerationVoltageField = value;
                OnPropertyChanged(nameof(AccelerationVoltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeAccelerationVoltage()
		{
			// LandingEnergy has no ShouldSerialize method; only the two inputs are candidates for
			// output.
			return ShouldSerializeHelpers.ShouldSerialize(this.AccelerationVoltage);
		}

        /// <summary>
        /// Second input to LandingEnergy; null makes it null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Voltage decelerationVoltageField;
        /// <summary>
        /// The deceleration voltage.
        /// </summary>
        [Description("The deceleration voltage.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Voltage DecelerationVoltage
        {
            // Plain read, used by LandingEnergy and the IOptics view.
            get
            {
                return decelerationVoltageField;
            }
            set
            {
                // Unset field never short-circuits, so null over null raises the event.
                if ((this.decelerationVoltageField != null) && (this.decelerationVoltageField.Equals(value)))
                {
                    return;
                }
                // As with AccelerationVoltage, no PropertyChanged is raised for the derived
                // LandingEnergy.
                this.decelerationVoltageField = value;
                OnPropertyChanged(nameof(DecelerationVoltage));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeDecelerationVoltage()
		{
			// Same Voltage overload as AccelerationVoltage.
			return ShouldSerializeHelpers.ShouldSerialize(this.DecelerationVoltage);
		}

        /// <summary>
        /// Integer index with no range check; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<int> spotIndexField;
        /// <summary>
        /// Setting that affects (L1) Beam Current and Spot Size. But not precise measurement.
        /// </summary>
        [Description("Setting that affects (L1) Beam Current and Spot Size. But not precise measurement.")]
        [Category("Optional")]
        public System.Nullable<int> SpotIndex
        {
            // Returns the nullable int by value.
            get
            {
                return spotIndexField;
            }
            set
            {
                // With 3 stored, assigning 3 returns silently and 4 raises PropertyChanged; while
                // unset, assigning null also raises it.
                if ((this.spotIndexField.HasValue) && (this.spotIndexField.Equals(value)))
                {
                    return;
                }
                this.spotIndexField = value;
                // Any int, negative ones included, is stored.
                OnPropertyChanged(nameof(SpotIndex));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSpotIndex()
		{
			// int? overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.SpotIndex);
		}

        /// <summary>
        /// Three states: true, false, and null for not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<bool> illuminationOnField;
        /// <summary>
        /// Whether optical camera illumination source is active during image capture.
        /// </summary>
        [Description("Whether optical camera illumination source is active during image capture.")]
        [Category("Optional")]
        public System.Nullable<bool> IlluminationOn
        {
            // Returns the nullable bool as stored.
            get
            {
                return illuminationOnField;
            }
            set
            {
                // With false stored, assigning false is skipped; while null, every assignment
                // raises PropertyChanged, null included.
                if ((this.illuminationOnField.HasValue) && (this.illuminationOnField.Equals(value)))
                {
                    return;
                }
                // The field is replaced before the event, so handlers see the new state.
                this.illuminationOnField = value;
                OnPropertyChanged(nameof(IlluminationOn));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeIlluminationOn()
		{
			// Reads the field instead of the property; the getter returns the same field, so the
			// result matches the other ShouldSerialize methods.
			return ShouldSerializeHelpers.ShouldSerialize(this.illuminationOnField);
		}

        /// <summary>
        /// Free text; the TypeConverter attribute on the property affects editing in a designer,
        /// not what the setter accepts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string illuminationTypeField;
        /// <summary>
        /// Name of the type of illumination.
        /// </summary>
        [Description("Name of the type of illumination.")]
        [Category("Optional")]
        [TypeConverter(typeof(IlluminationTypeValuesConverter))]
        public string IlluminationType
        {
            // Returns the stored string reference.
            get
            {
                return illuminationTypeField;
            }
            set
            {
                // string.Equals here is ordinal and case-sensitive, so changing "Ring" to "ring"
                // counts as a change and raises PropertyChanged; a null field never
                // short-circuits.
                if ((this.illuminationTypeField != null) && (this.illuminationTypeField.Equals(value)))
                {
                    return;
                }
                this.illuminationTypeField = value;
                // No validation of the name; any string is stored.
                OnPropertyChanged(nameof(IlluminationType));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeIlluminationType()
		{
			// string overload of the helper, given null when unset.
			return ShouldSerializeHelpers.ShouldSerialize(this.IlluminationType);
		}

        /// <summary>
        /// Percentage scale from 0 to 100 inclusive, or null when not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<double> illuminationIntensityNormalizedField;
        /// <summary>
        /// Illumination intensity normalized to 0-100 where 100 is the maximum possibly intensity for the illumination source in question and 0 is none.
        /// </summary>
        [Description("Illumination intensity normalized to 0-100 where 100 is the maximum possibly intensity for the illumination source in question and 0 is none.")]
        [Category("Optional")]
        public System.Nullable<double> IlluminationIntensityNormalized
        {
            // Returns the stored percentage unchanged.
            get
            {
                return illuminationIntensityNormalizedField;
            }
            set
            {
                // The equality check runs before validation, so reassigning the stored value
                // returns without checking it; while unset, any assignment goes on to validation.
                if ((this.illuminationIntensityNormalizedField.HasValue) && (this.illuminationIntensityNormalizedField.Equals(value)))
                {
                    return;
                }
                // Null skips the range check and clears the setting.
                if (value.HasValue)
                {
                    // Bounds are inclusive: 0 and 100 are stored, while -0.1 or 100.1 throw and
                    // leave the previous value in place with no event.
                    if ((value.Value < 0.0) || (value.Value > 100.0))
                    {
                        throw new System.ArgumentOutOfRangeException(nameof(value), "Normalized value must be between 0 and 100.");
                    }
                }
                // Reached only after the value passed both bounds or was null.
                this.illuminationIntensityNormalizedField = value;
                OnPropertyChanged(nameof(IlluminationIntensityNormalized));
            }
        }

        /// <summary>
        /// Used to dynamically control visibility of serialized elements relating to this extended property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeIlluminationIntensityNormalized()
        {
            // double? overload, with the value already known to lie in range or be null.
            return ShouldSerializeHelpers.ShouldSerialize(this.IlluminationIntensityNormalized);
        }

        /// <summary>
        /// RatioPlusMinus is held by reference; null means the C2 lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus c2LensIntensityField;
        /// <summary>
        /// C2 lens setting ([0-1] interval).
        /// </summary>
        [Description("C2 lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus C2LensIntensity
        {
            // Returns the stored ratio object, shared with the IOptics view.
            get
            {
                return c2LensIntensityField;
            }
            set
            {
                // Casting to object makes the null test a plain reference comparison that bypasses
                // any == operator RatioPlusMinus may define, and Equals((object)value) selects the
                // object overload for the unchanged test.
                if (((object)this.c2LensIntensityField != null) && (this.c2LensIntensityField.Equals((object)value)))
                {
                    return;
                }
                // Nothing here checks the ratio's range; any limits belong to RatioPlusMinus
                // itself.
                this.c2LensIntensityField = value;
                OnPropertyChanged(nameof(C2LensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeC2LensIntensity()
		{
			// Overload chosen for RatioPlusMinus.
			return ShouldSerializeHelpers.ShouldSerialize(this.C2LensIntensity);
		}

        /// <summary>
        /// Null means the C3 lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus c3LensIntensityField;
        /// <summary>
        /// C3 lens setting ([0-1] interval).
        /// </summary>
        [Description("C3 lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus C3LensIntensity
        {
            // Plain read of the ratio reference.
            get
            {
                return c3LensIntensityField;
            }
            set
            {
                // Same object-cast pattern as C2LensIntensity, so the comparisons avoid
                // user-defined operators.
                if (((object)this.c3LensIntensityField != null) && (this.c3LensIntensityField.Equals((object)value)))
                {
                    return;
                }
                // Stored without copying; the caller's instance is kept.
                this.c3LensIntensityField = value;
                OnPropertyChanged(nameof(C3LensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeC3LensIntensity()
		{
			// RatioPlusMinus overload, null when unset.
			return ShouldSerializeHelpers.ShouldSerialize(this.C3LensIntensity);
		}

        /// <summary>
        /// Null means the C1 lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus c1LensIntensityField;
        /// <summary>
        /// C1 lens setting ([0-1] interval).
        /// </summary>
        [Description("C1 lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus C1LensIntensity
        {
            // Shared with IOptics.C1LensIntensity, which unwraps it to double?.
            get
            {
                return c1LensIntensityField;
            }
            set
            {
                // Reference null test via object cast, then Equals(object) for the skip.
                if (((object)this.c1LensIntensityField != null) && (this.c1LensIntensityField.Equals((object)value)))
                {
                    return;
                }
                // Event follows the store, as in every setter here.
                this.c1LensIntensityField = value;
                OnPropertyChanged(nameof(C1LensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeC1LensIntensity()
		{
			// Compile-time overload for RatioPlusMinus.
			return ShouldSerializeHelpers.ShouldSerialize(this.C1LensIntensity);
		}

        /// <summary>
        /// Unlike the other lens intensities this uses RatioExtended, and IOptics writes create
        /// RatioExtended instances for it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioExtended objectiveLensIntensityField;
        /// <summary>
        /// Objective lens setting ([0-1] interval).
        /// </summary>
        [Description("Objective lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioExtended ObjectiveLensIntensity
        {
            // Returns the RatioExtended reference as stored.
            get
            {
                return objectiveLensIntensityField;
            }
            set
            {
                // The object casts keep both the null test and the Equals call off any operators
                // RatioExtended defines.
                if (((object)this.objectiveLensIntensityField != null) && (this.objectiveLensIntensityField.Equals((object)value)))
                {
                    return;
                }
                // Any RatioExtended is stored; limits, if any, belong to that type.
                this.objectiveLensIntensityField = value;
                OnPropertyChanged(nameof(ObjectiveLensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeObjectiveLensIntensity()
		{
			// Overload chosen for RatioExtended, which may differ from the RatioPlusMinus one.
			return ShouldSerializeHelpers.ShouldSerialize(this.ObjectiveLensIntensity);
		}

        /// <summary>
        /// Null means the intermediate lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus intermediateLensIntensityField;
        /// <summary>
        /// Intermediate lens setting ([0-1] interval).
        /// </summary>
        [Description("Intermediate lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus IntermediateLensIntensity
        {
            // Plain read of the ratio reference.
            get
            {
                return intermediateLensIntensityField;
            }
            set
            {
                // Same object-cast equality pattern as the other RatioPlusMinus lenses.
                if (((object)this.intermediateLensIntensityField != null) && (this.intermediateLensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.intermediateLensIntensityField = value;
                OnPropertyChanged(nameof(IntermediateLensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeIntermediateLensIntensity()
		{
			// RatioPlusMinus overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.IntermediateLensIntensity);
		}

        /// <summary>
        /// Null means the diffraction lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus diffractionLensIntensityField;
        /// <summary>
        /// Diffraction lens setting ([0-1] interval).
        /// </summary>
        [Description("Diffraction lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus DiffractionLensIntensity
        {
            // Plain read.
            get
            {
                return diffractionLensIntensityField;
            }
            set
            {
                // Unset field always stores; a stored ratio skips when Equals(object) reports a
                // match.
                if (((object)this.diffractionLensIntensityField != null) && (this.diffractionLensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.diffractionLensIntensityField = value;
                OnPropertyChanged(nameof(DiffractionLensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeDiffractionLensIntensity()
		{
			// RatioPlusMinus overload, null when unset.
			return ShouldSerializeHelpers.ShouldSerialize(this.DiffractionLensIntensity);
		}

        /// <summary>
        /// Null means projector lens 1 was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus projector1LensIntensityField;
        /// <summary>
        /// Projector1 lens setting ([0-1] interval).
        /// </summary>
        [Description("Projector1 lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus Projector1LensIntensity
        {
            // Plain read, also used by the IOptics view.
            get
            {
                return projector1LensIntensityField;
            }
            set
            {
                // Reference null test, then value comparison through Equals(object).
                if (((object)this.projector1LensIntensityField != null) && (this.projector1LensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.projector1LensIntensityField = value;
                OnPropertyChanged(nameof(Projector1LensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeProjector1LensIntensity()
		{
			// Compile-time overload for RatioPlusMinus.
			return ShouldSerializeHelpers.ShouldSerialize(this.Projector1LensIntensity);
		}

        /// <summary>
        /// Null means projector lens 2 was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus projector2LensIntensityField;
        /// <summary>
        /// Projector2 lens setting ([0-1] interval).
        /// </summary>
        [Description("Projector2 lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus Projector2LensIntensity
        {
            // Plain read.
            get
            {
                return projector2LensIntensityField;
            }
            set
            {
                // Same skip rule as Projector1LensIntensity.
                if (((object)this.projector2LensIntensityField != null) && (this.projector2LensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.projector2LensIntensityField = value;
                OnPropertyChanged(nameof(Projector2LensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeProjector2LensIntensity()
		{
			// RatioPlusMinus overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.Projector2LensIntensity);
		}

        /// <summary>
        /// Null means the Lorentz lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus lorentzLensIntensityField;
        /// <summary>
        /// Lorentz lens setting ([0-1] interval).
        /// </summary>
        [Description("Lorentz lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus LorentzLensIntensity
        {
            // Plain read of the stored ratio.
            get
            {
                return lorentzLensIntensityField;
            }
            set
            {
                // Object casts avoid any overloaded == on RatioPlusMinus.
                if (((object)this.lorentzLensIntensityField != null) && (this.lorentzLensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.lorentzLensIntensityField = value;
                OnPropertyChanged(nameof(LorentzLensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeLorentzLensIntensity()
		{
			// RatioPlusMinus overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.LorentzLensIntensity);
		}

        /// <summary>
        /// Null means the minicondenser lens was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RatioPlusMinus miniCondenserLensIntensityField;
        /// <summary>
        /// MiniCondenser lens setting ([0-1] interval).
        /// </summary>
        [Description("MiniCondenser lens setting ([0-1] interval).")]
        [Category("Optional")]
        public RatioPlusMinus MiniCondenserLensIntensity
        {
            // Plain read.
            get
            {
                return miniCondenserLensIntensityField;
            }
            set
            {
                // While unset, null over null still raises PropertyChanged, like the other
                // reference-typed setters.
                if (((object)this.miniCondenserLensIntensityField != null) && (this.miniCondenserLensIntensityField.Equals((object)value)))
                {
                    return;
                }
                this.miniCondenserLensIntensityField = value;
                OnPropertyChanged(nameof(MiniCondenserLensIntensity));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeMiniCondenserLensIntensity()
		{
			// RatioPlusMinus overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.MiniCondenserLensIntensity);
		}

        /// <summary>
        /// Length quantity; null means no spot size was recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length spotSizeField;
        /// <summary>
        /// Spot diameter.
        /// </summary>
        [Description("Spot diameter.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length SpotSize
        {
            // Plain read, converted to double? by IOptics.SpotSize.
            get
            {
                return spotSizeField;
            }
            set
            {
                // Length.Equals decides the skip once a value is stored.
                if ((this.spotSizeField != null) && (this.spotSizeField.Equals(value)))
                {
                    return;
                }
                this.spotSizeField = value;
                OnPropertyChanged(nameof(SpotSize));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSpotSize()
		{
			// Length overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.SpotSize);
		}

        /// <summary>
        /// Current quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Current emissionCurrentField;
        /// <summary>
        /// Source emission current.
        /// </summary>
        [Description("Source emission current.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Current EmissionCurrent
        {
            // Returns the Current reference as stored.
            get
            {
                return emissionCurrentField;
            }
            set
            {
                // A null field never short-circuits; once set, Current.Equals drives the skip.
                if ((this.emissionCurrentField != null) && (this.emissionCurrentField.Equals(value)))
                {
                    return;
                }
                this.emissionCurrentField = value;
                OnPropertyChanged(nameof(EmissionCurrent));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeEmissionCurrent()
		{
			// Current overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.EmissionCurrent);
		}

        /// <summary>
        /// Null means the beam current was not recorded; kept separately from BeamCurrentSelected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Current beamCurrentField;
        /// <summary>
        /// Actual current induced into the sample (cf. Spot). Output from the Beam Limiting Aperture.
        /// </summary>
        [Description("Actual current induced into the sample (cf. Spot). Output from the Beam Limiting Aperture.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Current BeamCurrent
        {
            // Plain read, shared with IOptics.BeamCurrent.
            get
            {
                return beamCurrentField;
            }
            set
            {
                // Same rule as EmissionCurrent.
                if ((this.beamCurrentField != null) && (this.beamCurrentField.Equals(value)))
                {
                    return;
                }
                this.beamCurrentField = value;
                OnPropertyChanged(nameof(BeamCurrent));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamCurrent()
		{
			// Current overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamCurrent);
		}

        /// <summary>
        /// Has no Description or Category attribute, so a property grid shows it without a
        /// description under its default grouping.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Current beamCurrentSelectedField;
        /// <summary>
        /// Separate field from BeamCurrent; setting one never changes the other.
        /// </summary>
        public Rendario.Common.Quantities.Current BeamCurrentSelected
        {
            get
            {
                return beamCurrentSelectedField;
            }
            set
            {
                // Unset field always stores and raises; a stored value skips on Current.Equals.
                if ((this.beamCurrentSelectedField != null) && (this.beamCurrentSelectedField.Equals(value)))
                {
                    return;
                }
                this.beamCurrentSelectedField = value;
                OnPropertyChanged(nameof(BeamCurrentSelected));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamCurrentSelected()
		{
			// Current overload, null when unset.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamCurrentSelected);
		}

        /// <summary>
        /// Length quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length beamDiameterField;
        /// <summary>
        /// Diameter of the beam (m) at the sample.
        /// </summary>
        [Description("Diameter of the beam (m) at the sample.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length BeamDiameter
        {
            get
            {
                return beamDiameterField;
            }
            set
            {
                // Length.Equals decides the skip once a value is stored.
                if ((this.beamDiameterField != null) && (this.beamDiameterField.Equals(value)))
                {
                    return;
                }
                this.beamDiameterField = value;
                OnPropertyChanged(nameof(BeamDiameter));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamDiameter()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamDiameter);
		}

        /// <summary>
        /// Angle quantity; null means no convergence was recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Angle beamConvergenceField;
        /// <summary>
        /// Convergence semi-angle of the beam.
        /// </summary>
        [Description("Convergence semi-angle of the beam.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Angle BeamConvergence
        {
            get
            {
                return beamConvergenceField;
            }
            set
            {
                // Angle.Equals decides the skip; a null field always falls through.
                if ((this.beamConvergenceField != null) && (this.beamConvergenceField.Equals(value)))
                {
                    return;
                }
                this.beamConvergenceField = value;
                OnPropertyChanged(nameof(BeamConvergence));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamConvergence()
		{
			// Angle overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamConvergence);
		}

        /// <summary>
        /// Current quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Current screenCurrentField;
        /// <summary>
        /// Current as measured on the flu screen.
        /// </summary>
        [Description("Current as measured on the flu screen.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Current ScreenCurrent
        {
            get
            {
                return screenCurrentField;
            }
            set
            {
                // Same guarded Equals rule as the other currents.
                if ((this.screenCurrentField != null) && (this.screenCurrentField.Equals(value)))
                {
                    return;
                }
                this.screenCurrentField = value;
                OnPropertyChanged(nameof(ScreenCurrent));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeScreenCurrent()
		{
			// Current overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ScreenCurrent);
		}

        /// <summary>
        /// Kept apart from ScreenCurrent; the two are set independently.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Current lastMeasuredScreenCurrentField;
        /// <summary>
        /// The last measured flu screen current when the screen was inserted.
        /// </summary>
        [Description("The last measured flu screen current when the screen was inserted.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Current LastMeasuredScreenCurrent
        {
            get
            {
                return lastMeasuredScreenCurrentField;
            }
            set
            {
                // Unset field always stores; a stored value skips when Current.Equals matches.
                if ((this.lastMeasuredScreenCurrentField != null) && (this.lastMeasuredScreenCurrentField.Equals(value)))
                {
                    return;
                }
                this.lastMeasuredScreenCurrentField = value;
                OnPropertyChanged(nameof(LastMeasuredScreenCurrent));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeLastMeasuredScreenCurrent()
		{
			// Current overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.LastMeasuredScreenCurrent);
		}

        /// <summary>
        /// Nullable struct of two Length components; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> fullScanFieldOfViewField;
        /// <summary>
        /// The size of the full scan.
        /// </summary>
        [Description("The size of the full scan.")]
        [Category("Optional")]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> FullScanFieldOfView
        {
            get
            {
                return fullScanFieldOfViewField;
            }
            set
            {
                // No HasValue guard, so null over null is skipped silently, as Nullable<T>.Equals
                // treats two nulls as equal.
                if (this.fullScanFieldOfViewField.Equals(value))
                {
                    return;
                }
                this.fullScanFieldOfViewField = value;
                OnPropertyChanged(nameof(FullScanFieldOfView));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFullScanFieldOfView()
		{
			// Nullable Point<Length> overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.FullScanFieldOfView);
		}

        /// <summary>
        /// Independent of FullScanFieldOfView; nothing links or checks the two sizes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> scanFieldOfViewField;
        /// <summary>
        /// The size of the image.
        /// </summary>
        [Description("The size of the image.")]
        [Category("Optional")]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> ScanFieldOfView
        {
            get
            {
                return scanFieldOfViewField;
            }
            set
            {
                // Nullable equality alone, so clearing an empty value raises nothing.
                if (this.scanFieldOfViewField.Equals(value))
                {
                    return;
                }
                this.scanFieldOfViewField = value;
                OnPropertyChanged(nameof(ScanFieldOfView));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeScanFieldOfView()
		{
			// Same overload as FullScanFieldOfView.
			return ShouldSerializeHelpers.ShouldSerialize(this.ScanFieldOfView);
		}

        /// <summary>
        /// Length quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length workingDistanceField;
        /// <summary>
        /// Distance from the pole tip to the focal point of the beam.
        /// </summary>
        [Description("Distance from the pole tip to the focal point of the beam.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length WorkingDistance
        {
            get
            {
                return workingDistanceField;
            }
            set
            {
                // Length.Equals decides the skip once set.
                if ((this.workingDistanceField != null) && (this.workingDistanceField.Equals(value)))
                {
                    return;
                }
                this.workingDistanceField = value;
                OnPropertyChanged(nameof(WorkingDistance));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeWorkingDistance()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.WorkingDistance);
		}

        /// <summary>
        /// Kept separately from WorkingDistance; nothing derives one from the other.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length eucentricWorkingDistanceField;
        /// <summary>
        /// The working distance of the primary beam to the beam intersection.
        /// </summary>
        [Description("The working distance of the primary beam to the beam intersection.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length EucentricWorkingDistance
        {
            get
            {
                return eucentricWorkingDistanceField;
            }
            set
            {
                // Guarded Equals, so null over null raises PropertyChanged.
                if ((this.eucentricWorkingDistanceField != null) && (this.eucentricWorkingDistanceField.Equals(value)))
                {
                    return;
                }
                this.eucentricWorkingDistanceField = value;
                OnPropertyChanged(nameof(EucentricWorkingDistance));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeEucentricWorkingDistance()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.EucentricWorkingDistance);
		}

        /// <summary>
        /// Nullable pair of Angle components; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Angle>> beamTiltField;
        /// <summary>
        /// Tilt of the beam above the sample.
        /// </summary>
        [Description("Tilt of the beam above the sample.")]
        [Category("Optional")]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Angle>> BeamTilt
        {
            get
            {
                return beamTiltField;
            }
            set
            {
                // Nullable<T>.Equals only, so null over null is silent.
                if (this.beamTiltField.Equals(value))
                {
                    return;
                }
                this.beamTiltField = value;
                OnPropertyChanged(nameof(BeamTilt));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamTilt()
		{
			// Nullable Point<Angle> overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamTilt);
		}

        /// <summary>
        /// Nullable pair of Length components; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> imageShiftField;
        /// <summary>
        /// Shift of the Image from the optical axis. TEM only.
        /// </summary>
        [Description("Shift of the Image from the optical axis. TEM only.")]
        [Category("Optional")]
        [RefreshProperties(RefreshProperties.All)]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> ImageShift
        {
            get
            {
                return imageShiftField;
            }
            // The RefreshProperties.All attribute on this property makes a property grid re-read
            // every property after an edit here.
            set
            {
                // Nullable equality only; clearing an already empty shift raises nothing.
                if (this.imageShiftField.Equals(value))
                {
                    return;
                }
                this.imageShiftField = value;
                OnPropertyChanged(nameof(ImageShift));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeImageShift()
		{
			// Nullable Point<Length> overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ImageShift);
		}

        /// <summary>
        /// Also set by the constructor, which always supplies a value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> beamShiftField;
        /// <summary>
        /// Shift of the beam from the optical axis [x,y: m] as applied by the user.
        /// </summary>
        [Description("Shift of the beam from the optical axis [x,y: m] as applied by the user.")]
        [Category("Optional")]
        public System.Nullable<Rendario.Common.Quantities.Point<Rendario.Common.Quantities.Length>> BeamShift
        {
            get
            {
                return beamShiftField;
            }
            set
            {
                // Nullable equality only, so reassigning the same point or null over null raises
                // nothing.
                if (this.beamShiftField.Equals(value))
                {
                    return;
                }
                this.beamShiftField = value;
                OnPropertyChanged(nameof(BeamShift));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeBeamShift()
		{
			// Same overload as ImageShift.
			return ShouldSerializeHelpers.ShouldSerialize(this.BeamShift);
		}

        /// <summary>
        /// Three states: on, off, or null when not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<bool> sampleTiltCorrectionOnField;
        /// <summary>
        /// Whether tilt-correction is turned on.
        /// </summary>
        [Description("Whether tilt-correction is turned on.")]
        [Category("Optional")]
        public System.Nullable<bool> SampleTiltCorrectionOn
        {
            get
            {
                return sampleTiltCorrectionOnField;
            }
            set
            {
                // With true stored, assigning true is skipped; while null, any assignment raises
                // PropertyChanged.
                if ((this.sampleTiltCorrectionOnField.HasValue) && (this.sampleTiltCorrectionOnField.Equals(value)))
                {
                    return;
                }
                this.sampleTiltCorrectionOnField = value;
                OnPropertyChanged(nameof(SampleTiltCorrectionOn));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSampleTiltCorrectionOn()
		{
			// bool? overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.SampleTiltCorrectionOn);
		}

        /// <summary>
        /// Angle quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Angle samplePreTiltAngleField;
        /// <summary>
        /// Inherent Sample Tilt.
        /// The combined sample tilt and stage tilt will be sent to optics for tilt correction.
        /// </summary>
        [Description("Inherent Sample Tilt." + "\r\n" + "The combined sample tilt and stage tilt will be sent to optics for tilt correction.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Angle SamplePreTiltAngle
        {
            get
            {
                return samplePreTiltAngleField;
            }
            set
            {
                // Angle.Equals decides the skip once a value is stored.
                if ((this.samplePreTiltAngleField != null) && (this.samplePreTiltAngleField.Equals(value)))
                {
                    return;
                }
                this.samplePreTiltAngleField = value;
                OnPropertyChanged(nameof(SamplePreTiltAngle));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSamplePreTiltAngle()
		{
			// Angle overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.SamplePreTiltAngle);
		}

        /// <summary>
        /// Raw unitless point; marked Required for grouping, but nothing stops it from being null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<System.Windows.Point> stigmatorRawField;
        /// <summary>
        /// The stigmator strength for SEM or FIB.
        /// Electron Column [-1, 1], Ion Column [-3, 3].
        /// </summary>
        [Description("The stigmator strength for SEM or FIB." + "\r\n" + "Electron Column [-1, 1], Ion Column [-3, 3].")]
        [Category("Required")]
        public System.Nullable<System.Windows.Point> StigmatorRaw
        {
            get
            {
                return stigmatorRawField;
            }
            set
            {
                // The equality check runs before validation, so reassigning the stored point skips
                // the range checks; Nullable equality also makes null over null silent.
                if (this.stigmatorRawField.Equals(value))
                {
                    return;
                }
                // Null skips both range checks and clears the value.
                if (value.HasValue)
                {
                    if ((value.Value.X < -1.0) || (value.Value.X > 1.0))
                    {
                        // A rejected value keeps the earlier setting, and no PropertyChanged is
                        // raised.
                        throw new System.ArgumentOutOfRangeException(nameof(value), "X [Electron Column] Must be between -1 and 1.");
                    }
                    // Checked only after X passed: (0.5, 2.9) is stored, (0.5, -3.5) throws with
                    // the Y message, and (2, 5) reports only the X failure.
                    if ((value.Value.Y < -3.0) || (value.Value.Y > 3.0))
                    {
                        throw new System.ArgumentOutOfRangeException(nameof(value), "Y [Ion Column] Must be between -3 and 3.");
                    }
                }
                // Reached only for null or for a point inside both ranges.
                this.stigmatorRawField = value;
                OnPropertyChanged(nameof(StigmatorRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeStigmatorRaw()
		{
			// System.Windows.Point? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.StigmatorRaw);
		}

        /// <summary>
        /// Nullable struct of two ratios; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<PointRatioPlusMinus> gunStigmatorRawField;
        /// <summary>
        /// Gun stigmator Strength. (optional on Titan).
        /// </summary>
        [Description("Gun stigmator Strength. (optional on Titan).")]
        [Category("Optional")]
        public System.Nullable<PointRatioPlusMinus> GunStigmatorRaw
        {
            get
            {
                return gunStigmatorRawField;
            }
            set
            {
                // Uses the HasValue guard, so unlike the other stigmators, null over null raises
                // PropertyChanged.
                if ((this.gunStigmatorRawField.HasValue) && (this.gunStigmatorRawField.Equals(value)))
                {
                    return;
                }
                this.gunStigmatorRawField = value;
                OnPropertyChanged(nameof(GunStigmatorRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGunStigmatorRaw()
		{
			// PointRatioPlusMinus? overload of the helper.
			return ShouldSerializeHelpers.ShouldSerialize(this.GunStigmatorRaw);
		}

        /// <summary>
        /// Also set by the constructor from its condenserStigmatorRaw argument.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<PointRatioPlusMinus> condenserStigmatorRawField;
        /// <summary>
        /// Stigmator of the beam shape.
        /// </summary>
        [Description("Stigmator of the beam shape.")]
        [Category("Required")]
        public System.Nullable<PointRatioPlusMinus> CondenserStigmatorRaw
        {
            get
            {
                return condenserStigmatorRawField;
            }
            set
            {
                // Nullable equality only: null over null is silent.
                if (this.condenserStigmatorRawField.Equals(value))
                {
                    return;
                }
                this.condenserStigmatorRawField = value;
                OnPropertyChanged(nameof(CondenserStigmatorRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeCondenserStigmatorRaw()
		{
			// PointRatioPlusMinus? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.CondenserStigmatorRaw);
		}

        /// <summary>
        /// Set by the constructor as well; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<PointRatioPlusMinus> objectiveStigmatorRawField;
        /// <summary>
        /// Stigmator of the objective lens (TEM image stigmation).
        /// </summary>
        [Description("Stigmator of the objective lens (TEM image stigmation).")]
        [Category("Required")]
        public System.Nullable<PointRatioPlusMinus> ObjectiveStigmatorRaw
        {
            get
            {
                return objectiveStigmatorRawField;
            }
            set
            {
                // Same Nullable equality rule as CondenserStigmatorRaw.
                if (this.objectiveStigmatorRawField.Equals(value))
                {
                    return;
                }
                this.objectiveStigmatorRawField = value;
                OnPropertyChanged(nameof(ObjectiveStigmatorRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeObjectiveStigmatorRaw()
		{
			// PointRatioPlusMinus? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ObjectiveStigmatorRaw);
		}

        /// <summary>
        /// Set by the constructor as well; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<PointRatioPlusMinus> diffractionStigmatorRawField;
        /// <summary>
        /// Diffraction lens stigmator (Diffraction pattern stigmation).
        /// </summary>
        [Description("Diffraction lens stigmator (Diffraction pattern stigmation).")]
        [Category("Required")]
        public System.Nullable<PointRatioPlusMinus> DiffractionStigmatorRaw
        {
            get
            {
                return diffractionStigmatorRawField;
            }
            set
            {
                // Nullable equality only, so clearing an empty value raises nothing.
                if (this.diffractionStigmatorRawField.Equals(value))
                {
                    return;
                }
                this.diffractionStigmatorRawField = value;
                OnPropertyChanged(nameof(DiffractionStigmatorRaw));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeDiffractionStigmatorRaw()
		{
			// PointRatioPlusMinus? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.DiffractionStigmatorRaw);
		}

        /// <summary>
        /// Length quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length sphericalAberrationField;
        /// <summary>
        /// Spherical aberration of the objective lens (constant) or the spherical aberration set by the aberration corrector. TEM only.
        /// </summary>
        [Description("Spherical aberration of the objective lens (constant) or the spherical aberration set by the aberration corrector. TEM only.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length SphericalAberration
        {
            get
            {
                return sphericalAberrationField;
            }
            set
            {
                // Length.Equals decides the skip once set.
                if ((this.sphericalAberrationField != null) && (this.sphericalAberrationField.Equals(value)))
                {
                    return;
                }
                this.sphericalAberrationField = value;
                OnPropertyChanged(nameof(SphericalAberration));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSphericalAberration()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.SphericalAberration);
		}

        /// <summary>
        /// Length quantity kept apart from STEMFocus and Defocus; nothing keeps the three
        /// consistent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length focusField;
        /// <summary>
        /// Distance from the focus plane to the eucentric focus plane ((S)TEM).
        /// Controlled by the objective lens.
        /// </summary>
        [Description("Distance from the focus plane to the eucentric focus plane ((S)TEM)." + "\r\n" + "Controlled by the objective lens.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length Focus
        {
            get
            {
                return focusField;
            }
            set
            {
                // A null field always falls through to the store and event.
                if ((this.focusField != null) && (this.focusField.Equals(value)))
                {
                    return;
                }
                this.focusField = value;
                OnPropertyChanged(nameof(Focus));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeFocus()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.Focus);
		}

        /// <summary>
        /// Independent of Focus; setting either leaves the other untouched.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length sTEMFocusField;
        /// <summary>
        /// Distance from the focus plane to the eucentric focus plane (STEM).
        /// Controlled by changing intensity.
        /// </summary>
        [Description("Distance from the focus plane to the eucentric focus plane (STEM)." + "\r\n" + "Controlled by changing intensity.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length STEMFocus
        {
            get
            {
                return sTEMFocusField;
            }
            set
            {
                // Guarded Equals, same as Focus.
                if ((this.sTEMFocusField != null) && (this.sTEMFocusField.Equals(value)))
                {
                    return;
                }
                this.sTEMFocusField = value;
                OnPropertyChanged(nameof(STEMFocus));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeSTEMFocus()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.STEMFocus);
		}

        /// <summary>
        /// Length quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length defocusField;
        /// <summary>
        /// Distance from the focus plane to a plane the user chooses. (TEM)
        /// </summary>
        [Description("Distance from the focus plane to a plane the user chooses. (TEM)")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length Defocus
        {
            get
            {
                return defocusField;
            }
            set
            {
                // Length.Equals decides the skip once set.
                if ((this.defocusField != null) && (this.defocusField.Equals(value)))
                {
                    return;
                }
                this.defocusField = value;
                OnPropertyChanged(nameof(Defocus));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeDefocus()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.Defocus);
		}

        /// <summary>
        /// Plain double with a lower bound of zero and no upper bound.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<double> nominalMagnificationField;
        /// <summary>
        /// Magnification to the Plate camera plane. Only for image mode.
        /// </summary>
        [Description("Magnification to the Plate camera plane. Only for image mode.")]
        [Category("Optional")]
        public System.Nullable<double> NominalMagnification
        {
            get
            {
                return nominalMagnificationField;
            }
            set
            {
                // Validation runs before the equality check here, unlike StigmatorRaw; a lifted
                // comparison with null is false, so null passes, 0.0 is stored and -1 throws.
                if ((value < 0.0) && (value.HasValue))
                {
                    // On rejection the earlier value stays, and no PropertyChanged is raised.
                    throw new System.ArgumentOutOfRangeException(nameof(value), "Must be greater than or equal to 0.0.");
                }
                // Only a stored number can short-circuit; while unset, null over null still raises
                // the event.
                if ((this.nominalMagnificationField.HasValue) && (this.nominalMagnificationField.Equals(value)))
                {
                    return;
                }
                this.nominalMagnificationField = value;
                OnPropertyChanged(nameof(NominalMagnification));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeNominalMagnification()
		{
			// double? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.NominalMagnification);
		}

        /// <summary>
        /// Nullable enum; null means the mode was not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private HighMagnificationMode? highMagnificationModeField;
        /// <summary>
        /// Property of the magnification.
        /// </summary>
        [Description("Property of the magnification.")]
        [Category("Optional")]
        public HighMagnificationMode? HighMagnificationMode
        {
            get
            {
                return highMagnificationModeField;
            }
            set
            {
                // Compares the enum values, so reassigning the same member is skipped once one is
                // stored.
                if ((this.highMagnificationModeField.HasValue) && (this.highMagnificationModeField.Equals(value)))
                {
                    return;
                }
                this.highMagnificationModeField = value;
                OnPropertyChanged(nameof(HighMagnificationMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeHighMagnificationMode()
		{
			// Nullable enum overload, resolved for HighMagnificationMode?.
			return ShouldSerializeHelpers.ShouldSerialize(this.HighMagnificationMode);
		}

        /// <summary>
        /// Nullable enum; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private OperatingMode? operatingModeField;
        /// <summary>
        /// Primary operating mode of the column.
        /// </summary>
        [Description("Primary operating mode of the column.")]
        [Category("Optional")]
        public OperatingMode? OperatingMode
        {
            get
            {
                return operatingModeField;
            }
            set
            {
                // HasValue guard, so only a stored mode can short-circuit.
                if ((this.operatingModeField.HasValue) && (this.operatingModeField.Equals(value)))
                {
                    return;
                }
                this.operatingModeField = value;
                OnPropertyChanged(nameof(OperatingMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeOperatingMode()
		{
			// OperatingMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.OperatingMode);
		}

        /// <summary>
        /// Nullable enum; nothing ties it to OperatingMode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private TEMOperatingSubMode? tEMOperatingSubModeField;
        /// <summary>
        /// TEM specific operating mode of the column.
        /// </summary>
        [Description("TEM specific operating mode of the column.")]
        [Category("Optional")]
        public TEMOperatingSubMode? TEMOperatingSubMode
        {
            get
            {
                return tEMOperatingSubModeField;
            }
            set
            {
                // Same HasValue-guarded enum comparison as OperatingMode.
                if ((this.tEMOperatingSubModeField.HasValue) && (this.tEMOperatingSubModeField.Equals(value)))
                {
                    return;
                }
                this.tEMOperatingSubModeField = value;
                OnPropertyChanged(nameof(TEMOperatingSubMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeTEMOperatingSubMode()
		{
			// TEMOperatingSubMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.TEMOperatingSubMode);
		}

        /// <summary>
        /// Free-text preset name; the TypeConverter attribute affects editing only, not what the
        /// setter accepts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private string opticalModeField;
        /// <summary>
        /// Name of the optical preset.
        /// </summary>
        [Description("Name of the optical preset.")]
        [Category("Optional")]
        [TypeConverter(typeof(OpticalModeValuesConverter))]
        public string OpticalMode
        {
            get
            {
                return opticalModeField;
            }
            set
            {
                // Ordinal, case-sensitive comparison once a name is stored; a null field always
                // stores.
                if ((this.opticalModeField != null) && (this.opticalModeField.Equals(value)))
                {
                    return;
                }
                this.opticalModeField = value;
                OnPropertyChanged(nameof(OpticalMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeOpticalMode()
		{
			// string overload, given null when unset.
			return ShouldSerializeHelpers.ShouldSerialize(this.OpticalMode);
		}

        /// <summary>
        /// Nullable enum; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ProjectorMode? projectorModeField;
        /// <summary>
        /// Mode of the projection system.
        /// </summary>
        [Description("Mode of the projection system.")]
        [Category("Optional")]
        public ProjectorMode? ProjectorMode
        {
            get
            {
                return projectorModeField;
            }
            set
            {
                // HasValue-guarded enum comparison.
                if ((this.projectorModeField.HasValue) && (this.projectorModeField.Equals(value)))
                {
                    return;
                }
                this.projectorModeField = value;
                OnPropertyChanged(nameof(ProjectorMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeProjectorMode()
		{
			// ProjectorMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ProjectorMode);
		}

        /// <summary>
        /// Three states: true, false, or null when not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<bool> eFTEMOnField;
        /// <summary>
        /// Whether the magnifications are adapted to the energy filter.
        /// </summary>
        [Description("Whether the magnifications are adapted to the energy filter.")]
        [Category("Optional")]
        public System.Nullable<bool> EFTEMOn
        {
            get
            {
                return eFTEMOnField;
            }
            set
            {
                // With a value stored, the same value is skipped; while null, any assignment
                // raises the event.
                if ((this.eFTEMOnField.HasValue) && (this.eFTEMOnField.Equals(value)))
                {
                    return;
                }
                this.eFTEMOnField = value;
                OnPropertyChanged(nameof(EFTEMOn));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeEFTEMOn()
		{
			// bool? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.EFTEMOn);
		}

        /// <summary>
        /// Nullable enum; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ObjectiveLensMode? objectiveLensModeField;
        /// <summary>
        /// Mode of the objective lens. S/TEM only.
        /// </summary>
        [Description("Mode of the objective lens. S/TEM only.")]
        [Category("Optional")]
        public ObjectiveLensMode? ObjectiveLensMode
        {
            get
            {
                return objectiveLensModeField;
            }
            set
            {
                // HasValue-guarded enum comparison.
                if ((this.objectiveLensModeField.HasValue) && (this.objectiveLensModeField.Equals(value)))
                {
                    return;
                }
                this.objectiveLensModeField = value;
                OnPropertyChanged(nameof(ObjectiveLensMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeObjectiveLensMode()
		{
			// ObjectiveLensMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ObjectiveLensMode);
		}

        /// <summary>
        /// Nullable enum, separate from the IlluminationOn and IlluminationType properties.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private IlluminationMode? illuminationModeField;
        /// <summary>
        /// Illumination/Condenser mode.
        /// </summary>
        [Description("Illumination/Condenser mode.")]
        [Category("Optional")]
        public IlluminationMode? IlluminationMode
        {
            get
            {
                return illuminationModeField;
            }
            set
            {
                // HasValue-guarded enum comparison.
                if ((this.illuminationModeField.HasValue) && (this.illuminationModeField.Equals(value)))
                {
                    return;
                }
                this.illuminationModeField = value;
                OnPropertyChanged(nameof(IlluminationMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeIlluminationMode()
		{
			// IlluminationMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.IlluminationMode);
		}

        /// <summary>
        /// Nullable enum; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ProbeMode? probeModeField;
        /// <summary>
        /// Mode of the minicondenser (type of probe).
        /// </summary>
        [Description("Mode of the minicondenser (type of probe).")]
        [Category("Optional")]
        public ProbeMode? ProbeMode
        {
            get
            {
                return probeModeField;
            }
            set
            {
                // HasValue-guarded enum comparison.
                if ((this.probeModeField.HasValue) && (this.probeModeField.Equals(value)))
                {
                    return;
                }
                this.probeModeField = value;
                OnPropertyChanged(nameof(ProbeMode));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeProbeMode()
		{
			// ProbeMode? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.ProbeMode);
		}

        /// <summary>
        /// Length quantity; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Rendario.Common.Quantities.Length cameraLengthField;
        /// <summary>
        /// "Length" of a virtual camera system (distance between film plate/ccd and the sample).
        /// Only for diffraction.
        /// </summary>
        [Description("\"Length\" of a virtual camera system (distance between film plate/ccd and the sample)." + "\r\n" + "Only for diffraction.")]
        [Category("Optional")]
        public Rendario.Common.Quantities.Length CameraLength
        {
            get
            {
                return cameraLengthField;
            }
            set
            {
                // Length.Equals decides the skip once set.
                if ((this.cameraLengthField != null) && (this.cameraLengthField.Equals(value)))
                {
                    return;
                }
                this.cameraLengthField = value;
                OnPropertyChanged(nameof(CameraLength));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeCameraLength()
		{
			// Length overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.CameraLength);
		}

        /// <summary>
        /// Plain double with no unit or range; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<double> diffractionFocusField;
        /// <summary>
        /// Focus value used in diffraction.
        /// </summary>
        [Description("Focus value used in diffraction.")]
        [Category("Optional")]
        public System.Nullable<double> DiffractionFocus
        {
            get
            {
                return diffractionFocusField;
            }
            set
            {
                // With 0.2 stored, assigning 0.2 is skipped and 0.3 raises PropertyChanged.
                if ((this.diffractionFocusField.HasValue) && (this.diffractionFocusField.Equals(value)))
                {
                    return;
                }
                this.diffractionFocusField = value;
                OnPropertyChanged(nameof(DiffractionFocus));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeDiffractionFocus()
		{
			// double? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.DiffractionFocus);
		}

        /// <summary>
        /// Three states: true, false, or null when not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<bool> crossOverOnField;
        /// <summary>
        /// Whether cross over mode is on.
        /// </summary>
        [Description("Whether cross over mode is on.")]
        [Category("Optional")]
        public System.Nullable<bool> CrossOverOn
        {
            get
            {
                return crossOverOnField;
            }
            set
            {
                // HasValue-guarded bool comparison.
                if ((this.crossOverOnField.HasValue) && (this.crossOverOnField.Equals(value)))
                {
                    return;
                }
                this.crossOverOnField = value;
                OnPropertyChanged(nameof(CrossOverOn));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeCrossOverOn()
		{
			// bool? overload.
			return ShouldSerializeHelpers.ShouldSerialize(this.CrossOverOn);
		}

        /// <summary>
        /// Plain double with no range check; null means not recorded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private System.Nullable<double> gunFilamentSettingField;
        /// <summary>
        /// The setting of the filament heating current.
        /// </summary>
        [Description("The setting of the filament heating current.")]
        [Category("Optional")]
        public System.Nullable<double> GunFilamentSetting
        {
            get
            {
                return gunFilamentSettingField;
            }
            set
            {
                // Only a stored number can short-circuit.
                if ((this.gunFilamentSettingField.HasValue) && (this.gunFilamentSettingField.Equals(value)))
                {
                    return;
                }
                this.gunFilamentSettingField = value;
                OnPropertyChanged(nameof(GunFilamentSetting));
            }
        }

		/// <summary>
		/// Used to dynamically control visibility of serialized elements relating to this extended property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeGunFilamentSetting()
		{
			// double? overload; it is the last ShouldSerialize method in the class.
			return ShouldSerializeHelpers.ShouldSerialize(this.GunFilamentSetting);
		}
        #endregion

        /// <summary>
        /// The LandingEnergy voltage.
        /// </summary>
		[Description("The LandingEnergy voltage.")]
        [XmlIgnore]
        public Quantities.Voltage LandingEnergy
		{
			// Computed on every read and never stored; XmlIgnore keeps it out of XML, and with no
			// setter it cannot be assigned.
			get
			{
				// Each input is read once into a local, so the null test and the subtraction see
				// the same two references.
				var accelerationVoltage = AccelerationVoltage;
				var decelerationVoltage = DecelerationVoltage;
				// Either input missing gives null rather than a partial result.
				if (accelerationVoltage == null || decelerationVoltage == null)
				{
					return null;
				}
				// Uses Voltage's subtraction operator; for example 2000 and 500 give 1500, and a
				// deceleration larger than the acceleration gives a negative result because
				// nothing here checks the order.
				return accelerationVoltage - decelerationVoltage;
			}
		}

		/// <summary>
		/// Exposes the same lazily created collection under the IOptics interface type.
		/// </summary>
		Rendario.Common.Metadata.Interfaces.IApertureCollection Rendario.Common.Metadata.Interfaces.IOptics.Apertures
		{
			get
			{
				// Goes through the lazy getter, so this never returns null.
				return Apertures;
			}

			set
			{
				// The as cast yields null for any IApertureCollection that is not an
				// ApertureCollection, and the next read then creates an empty collection, so the
				// items passed in are not kept.
				Apertures = value as ApertureCollection;
			}
		}

	    /// <summary>
	    /// Numeric view of AccelerationVoltage; writes go through the public setter, so the usual
	    /// skip and event rules apply.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.AccelerationVoltage
	    {
		    get
		    {
			    // The conversion to double? makes an unset voltage read as null.
			    return AccelerationVoltage;
		    }

		    set
		    {
			    // A number such as 30000 becomes new Voltage(30000), while null clears the
			    // property; each write creates a new Voltage instance.
			    AccelerationVoltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
	    }

	    /// <summary>
	    /// Numeric view of BeamConvergence.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.BeamConvergence
	    {
            get
            {
                // Angle's conversion to double? supplies the number.
                return BeamConvergence;
            }

            set
            {
                // Wraps the number in a new Angle; null clears the property.
                BeamConvergence = value != null ? new Quantities.Angle(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of BeamCurrent.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.BeamCurrent
	    {
            get
            {
                // Current's conversion to double? supplies the number.
                return BeamCurrent;
            }

            set
            {
                // Wraps the number in a new Current; null clears the property.
                BeamCurrent = value != null ? new Quantities.Current(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of BeamCurrentSelected, separate from BeamCurrent.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.BeamCurrentSelected
	    {
            get
            {
                // Relies on Current's conversion to double?, as BeamCurrent does above.
                return BeamCurrentSelected;
            }

            set
            {
                // New Current from the number, or null to clear.
                BeamCurrentSelected = value != null ? new Quantities.Current(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of BeamDiameter.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.BeamDiameter
	    {
            get
            {
                return BeamDiameter;
            }

            set
            {
                // New Length from the number, or null to clear.
                BeamDiameter = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Exposes the Point&lt;Length&gt; shift as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.BeamShift
	    {
		    get
		    {
			    var beamShift = this.BeamShift;
			    // The explicit conversion from Point<Length> supplies the two doubles; unset maps
			    // to null.
			    return beamShift.HasValue ? (System.Windows.Point)beamShift.Value : (System.Windows.Point?)null;
            }

		    set
		    {
				// Each coordinate is wrapped in its own Length; for example (1e-6, 2e-6) becomes
				// two Length values built from those numbers.
				this.BeamShift = value.HasValue ? new Quantities.Point<Quantities.Length>(new Quantities.Length(value.Value.X), new Quantities.Length(value.Value.Y)) : ((Quantities.Point<Quantities.Length>?) null);
		    }
	    }

	    /// <summary>
	    /// Exposes the Point&lt;Angle&gt; tilt as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.BeamTilt
	    {
		    get
		    {
			    var beamTilt = this.BeamTilt;
			    // Explicit conversion supplies the doubles; unset maps to null.
			    return beamTilt.HasValue ? (System.Windows.Point)beamTilt.Value : (System.Windows.Point?)null;
            }

		    set
		    {
			    // On a Point? this null test is the same as HasValue; the two branches match the
			    // ternary form used for BeamShift.
			    if (value != null)
			    {
				    // Each coordinate becomes its own Angle.
				    this.BeamTilt = new Quantities.Point<Quantities.Angle>(new Quantities.Angle(value.Value.X), new Quantities.Angle(value.Value.Y));
			    }
			    else
			    {
				    // Clearing goes through the setter, which stays silent when already null.
				    this.BeamTilt = null;
			    }
            }
	    }

		/// <summary>
		/// Numeric view of CameraLength.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.CameraLength
	    {
            get
            {
                return CameraLength;
            }

            set
            {
                // New Length from the number, or null to clear.
                CameraLength = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of DecelerationVoltage; writes here also change LandingEnergy.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.DecelerationVoltage
	    {
            get
            {
                return DecelerationVoltage;
            }

            set
            {
                // New Voltage from the number, or null to clear.
                DecelerationVoltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of Defocus.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.Defocus
	    {
            get
            {
                return Defocus;
            }

            set
            {
                // New Length, or null to clear.
                Defocus = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of EmissionCurrent.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.EmissionCurrent
	    {
            get
            {
                return EmissionCurrent;
            }

            set
            {
                // New Current, or null to clear.
                EmissionCurrent = value != null ? new Quantities.Current(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of EucentricWorkingDistance.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.EucentricWorkingDistance
	    {
            get
            {
                return EucentricWorkingDistance;
            }

            set
            {
                // New Length, or null to clear.
                EucentricWorkingDistance = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of ExtractorVoltage.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.ExtractorVoltage
	    {
            get
            {
                return ExtractorVoltage;
            }

            set
            {
                // New Voltage, or null to clear.
                ExtractorVoltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of FibL1Voltage.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.FibL1Voltage
	    {
            get
            {
                return FibL1Voltage;
            }

            set
            {
                // New Voltage, or null to clear.
                FibL1Voltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of FibL2Voltage.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.FibL2Voltage
	    {
            get
            {
                return FibL2Voltage;
            }

            set
            {
                // New Voltage, or null to clear.
                FibL2Voltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

		/// <summary>
		/// Numeric view of FibL0Voltage.
		/// </summary>
		double? Rendario.Common.Metadata.Interfaces.IOptics.FibL0Voltage
	    {
            get
            {
                return FibL0Voltage;
            }

            set
            {
                // New Voltage, or null to clear.
                FibL0Voltage = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Exposes the Point&lt;Voltage&gt; steering as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.FibSteering
	    {
		    get
		    {
			    var fibSteering = this.FibSteering;
			    // Explicit conversion supplies the doubles; unset maps to null.
			    return fibSteering.HasValue ? (System.Windows.Point)fibSteering.Value : (System.Windows.Point?) null;
            }

		    set
		    {
				// Each axis is wrapped in its own Voltage before the setter compares and stores
				// the whole point.
				this.FibSteering = value.HasValue ? new Quantities.Point<Quantities.Voltage>(new Quantities.Voltage(value.Value.X), new Quantities.Voltage(value.Value.Y)) : ((Quantities.Point<Quantities.Voltage>?)null);
		    }
	    }

	    /// <summary>
	    /// Numeric view of Focus, not of STEMFocus or Defocus.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.Focus
	    {
            get
            {
                return Focus;
            }

            set
            {
                // New Length, or null to clear.
                Focus = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Exposes the full scan size as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.FullScanFieldOfView
	    {
		    get
		    {
			    var fullScanFieldOfView = FullScanFieldOfView;
			    // Explicit conversion from Point<Length>; unset maps to null.
			    return fullScanFieldOfView.HasValue ? (System.Windows.Point)fullScanFieldOfView.Value : (System.Windows.Point?) null;
            }

		    set
		    {
				// Each component becomes its own Length.
				FullScanFieldOfView = value.HasValue ? new Quantities.Point<Quantities.Length>(new Quantities.Length(value.Value.X), new Quantities.Length(value.Value.Y)) : ((Quantities.Point<Quantities.Length>?)null);
		    }
	    }

	    /// <summary>
	    /// Exposes ImageShift as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.ImageShift
	    {
		    get
		    {
			    var imageShift = this.ImageShift;
			    // Explicit conversion from Point<Length>; unset maps to null.
			    return imageShift.HasValue ? (System.Windows.Point)imageShift.Value : (System.Windows.Point?) null;
            }

		    set
		    {
			    if (value != null)
			    {
				    // Each coordinate is wrapped in a Length.
				    this.ImageShift = new Quantities.Point<Quantities.Length>(new Quantities.Length(value.Value.X), new Quantities.Length(value.Value.Y));
                }
			    else
			    {
				    // Clearing through the setter is silent when already null.
				    this.ImageShift = null;
			    }
            }
	    }

	    /// <summary>
	    /// Numeric view of LastMeasuredScreenCurrent.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.LastMeasuredScreenCurrent
	    {
            get
            {
                // Reads Current.Value directly instead of relying on a conversion; a null
                // reference maps to null.
                return this.LastMeasuredScreenCurrent != null ? this.LastMeasuredScreenCurrent.Value : (double?)null;
            }

            set
            {
                // New Current, or null to clear.
                this.LastMeasuredScreenCurrent = value != null ? new Quantities.Current(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of STEMFocus.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.STEMFocus
	    {
            get
            {
                return STEMFocus;
            }

            set
            {
                // New Length, or null to clear.
                STEMFocus = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of SamplePreTiltAngle.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.SamplePreTiltAngle
	    {
            get
            {
                return SamplePreTiltAngle;
            }

            set
            {
                // New Angle, or null to clear.
                SamplePreTiltAngle = value != null ? new Quantities.Angle(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Exposes ScanFieldOfView as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.ScanFieldOfView
	    {
		    get
		    {
			    var scanFieldOfView = ScanFieldOfView;
			    // Explicit conversion; unset maps to null.
			    return scanFieldOfView.HasValue ? (System.Windows.Point)scanFieldOfView.Value : (System.Windows.Point?) null;
            }

		    set
		    {
			    if (value != null)
			    {
				    // Each component becomes its own Length.
				    this.ScanFieldOfView = new Quantities.Point<Quantities.Length>(new Quantities.Length(value.Value.X), new Quantities.Length(value.Value.Y));
                }
			    else
			    {
				    // Clearing is silent when already null, since the setter uses Nullable
				    // equality.
				    this.ScanFieldOfView = null;
			    }
            }
	    }

	    /// <summary>
	    /// Numeric view of ScreenCurrent.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.ScreenCurrent
	    {
            get
            {
                return ScreenCurrent;
            }

            set
            {
                // New Current, or null to clear.
                ScreenCurrent = value != null ? new Quantities.Current(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of SphericalAberration.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.SphericalAberration
	    {
            get
            {
                return SphericalAberration;
            }

            set
            {
                // New Length, or null to clear.
                SphericalAberration = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of SpotSize.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.SpotSize
	    {
            get
            {
                return SpotSize;
            }

            set
            {
                // New Length, or null to clear.
                SpotSize = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of WehneltBias.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.WehneltBias
	    {
            get
            {
                return WehneltBias;
            }

            set
            {
                // New Voltage, or null to clear.
                WehneltBias = value != null ? new Quantities.Voltage(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of WorkingDistance.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.WorkingDistance
	    {
            get
            {
                return WorkingDistance;
            }

            set
            {
                // New Length, or null to clear.
                WorkingDistance = value != null ? new Quantities.Length(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Exposes the ratio-pair stigmator as a plain System.Windows.Point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.CondenserStigmatorRaw
	    {
		    get
		    {
				// Each RatioPlusMinus component is cast to double; unset maps to null.
				return this.CondenserStigmatorRaw != null ? new System.Windows.Point((double)this.CondenserStigmatorRaw.Value.X, (double)this.CondenserStigmatorRaw.Value.Y) : (System.Windows.Point?)null;
            }

		    set
		    {
			    // Each coordinate goes through RatioPlusMinus's explicit conversion from double
			    // before the pair is stored.
			    this.CondenserStigmatorRaw = value != null ? new PointRatioPlusMinus((RatioPlusMinus)value.Value.X, (RatioPlusMinus)value.Value.Y) : (PointRatioPlusMinus?)null;
		    }
	    }

	    /// <summary>
	    /// Ratio-pair stigmator seen as a plain point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.DiffractionStigmatorRaw
	    {
		    get
		    {
				// Components cast to double; unset maps to null.
				return this.DiffractionStigmatorRaw != null ? new System.Windows.Point((double)this.DiffractionStigmatorRaw.Value.X, (double)this.DiffractionStigmatorRaw.Value.Y) : (System.Windows.Point?) null;
            }

		    set
		    {
			    // Each coordinate is converted to RatioPlusMinus; null clears the property.
			    this.DiffractionStigmatorRaw = value != null ? new PointRatioPlusMinus((RatioPlusMinus)value.Value.X, (RatioPlusMinus)value.Value.Y) : (PointRatioPlusMinus?) null;
		    }
	    }

	    /// <summary>
	    /// Ratio-pair gun stigmator seen as a plain point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.GunStigmatorRaw
	    {
		    get
		    {
				// Components cast to double; unset maps to null.
				return this.GunStigmatorRaw != null ? new System.Windows.Point((double)this.GunStigmatorRaw.Value.X, (double)this.GunStigmatorRaw.Value.Y) : (System.Windows.Point?) null;
            }

		    set
		    {
			    // Writes go through the HasValue-guarded setter, so null over null raises
			    // PropertyChanged here.
			    this.GunStigmatorRaw = value != null ? new PointRatioPlusMinus((RatioPlusMinus)value.Value.X, (RatioPlusMinus)value.Value.Y) : (PointRatioPlusMinus?) null;
		    }
	    }

	    /// <summary>
	    /// Numeric view of the C2 lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.C2LensIntensity
	    {
            get
            {
                // The object cast keeps the null test a reference check; a set ratio yields its
                // Value.
                return (object)C2LensIntensity != null ? C2LensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus from the number, or null to clear.
                C2LensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the C3 lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.C3LensIntensity
	    {
            get
            {
                // Reference null test via object, then the ratio's Value.
                return (object)C3LensIntensity != null ? C3LensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                C3LensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the C1 lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.C1LensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)C1LensIntensity != null ? C1LensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                C1LensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the objective lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.ObjectiveLensIntensity
	    {
            get
            {
                // Reads RatioExtended.Value after a reference null test.
                return (object)ObjectiveLensIntensity != null ? ObjectiveLensIntensity.Value : (double?)null;
            }

            set
            {
                // Builds a RatioExtended, not a RatioPlusMinus, to match the property's type.
                ObjectiveLensIntensity = value != null ? new RatioExtended(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the intermediate lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.IntermediateLensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)IntermediateLensIntensity != null ? IntermediateLensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                IntermediateLensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the diffraction lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.DiffractionLensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)DiffractionLensIntensity != null ? DiffractionLensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                DiffractionLensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of projector lens 1.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.Projector1LensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)Projector1LensIntensity != null ? Projector1LensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                Projector1LensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of projector lens 2.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.Projector2LensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)Projector2LensIntensity != null ? Projector2LensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                Projector2LensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the Lorentz lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.LorentzLensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)LorentzLensIntensity != null ? LorentzLensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                LorentzLensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Numeric view of the minicondenser lens ratio.
	    /// </summary>
	    double? Rendario.Common.Metadata.Interfaces.IOptics.MiniCondenserLensIntensity
	    {
            get
            {
                // Reference null test via object, then Value.
                return (object)MiniCondenserLensIntensity != null ? MiniCondenserLensIntensity.Value : (double?)null;
            }

            set
            {
                // New RatioPlusMinus, or null to clear.
                MiniCondenserLensIntensity = value != null ? new RatioPlusMinus(value.Value) : null;
            }
        }

	    /// <summary>
	    /// Ratio-pair objective stigmator seen as a plain point.
	    /// </summary>
	    System.Windows.Point? Rendario.Common.Metadata.Interfaces.IOptics.ObjectiveStigmatorRaw
	    {
		    get
		    {
			    // Components cast to double; unset maps to null.
			    return this.ObjectiveStigmatorRaw != null ? new System.Windows.Point((double)this.ObjectiveStigmatorRaw.Value.X, (double)this.ObjectiveStigmatorRaw.Value.Y) : (System.Windows.Point?) null;
            }

		    set
		    {
			    // Each coordinate is converted to RatioPlusMinus; null clears the property.
			    this.ObjectiveStigmatorRaw = value != null ? new PointRatioPlusMinus((RatioPlusMinus)value.Value.X, (RatioPlusMinus)value.Value.Y) : (PointRatioPlusMinus?) null;
		    }
	    }

		/// <summary>
		/// Same collection as IOptics.Apertures, exposed under the quantified interface type.
		/// </summary>
		Metadata.Interfaces.Quantified.IApertureCollectionQuantified Metadata.Interfaces.Quantified.IOpticsQuantified.Apertures
		{
			get
			{
				// Lazy getter, so never null.
				return Apertures;
			}

			set
			{
				// A collection of any other IApertureCollectionQuantified type becomes null
				// through the as cast, and the next read replaces it with an empty collection.
				Apertures = value as ApertureCollection;
			}
		}

		#region INotifyPropertyChanged
		/// <summary>
		/// Triggered when a property is changed.
		/// </summary>
		[field: System.NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property changed.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional reads the delegate once, so a handler removed between the check
            // and the call cannot cause a NullReferenceException; being virtual, a subclass
            // override also receives the calls made by the constructor.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
		#endregion
		/// <summary>
		/// Reports whether any ShouldSerialize method on this object returns true, which lets a
		/// containing object decide whether to write this optics element at all.
		/// </summary>
		internal bool ShouldSerializeClass()
		{
			// GetMethods with no binding flags returns public methods, inherited ones included, so
			// every public virtual ShouldSerializeX here is found, plus any that a subclass adds.
			var methodInfos = GetType().GetMethods();
			// Names are matched by substring, each match is invoked with no arguments, and Any
			// stops at the first true; since the method order is not defined, which methods run
			// before that stop can vary, and reaching ShouldSerializeApertures creates an empty
			// Apertures collection.
			return methodInfos
				.Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != System.Reflection.MethodInfo.GetCurrentMethod().Name)
				.Any(methodInfo => (bool)methodInfo.Invoke(this, null));
		}
	}
}
