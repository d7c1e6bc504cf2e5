/*
 * Holds scan-engine acquisition settings as change-notifying properties that a property grid can
 * edit and XmlSerializer can write. Each setter compares the new value with the stored one, stores
 * it, then raises PropertyChanged. Each public ShouldSerializeX method tells the serializer
 * whether X carries a real value, using the extension helpers. ShouldSerializeClass finds those
 * methods by reflection and reports whether any of them is true. Explicit IScanSettings members
 * expose the times and the angle as plain doubles and the area as a Rectangle, converting on every
 * get and set.
 */
using System;
using System.Linq;
using System.Drawing;
using Rendario.Common.Quantities;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using Rendario.Common.Metadata.Interfaces;
using Rendario.Common.Metadata.Interfaces.Quantified;

namespace Rendario.Common.Metadata
{
    [Description("Settings of the Scan Engine.")]
    [Serializable]
    [XmlType("ScanSettings")]
    [TypeConverter(typeof(ScanSettingsConverter))]
    public class ScanSettingsQuantified : INotifyPropertyChanged, IScanSettingsQuantified, IScanSettings
    {
        #region Constructors
        /// <summary>
        /// Leaves every field at its default, so LineIntegrationCount and LineInterlacing start as
        /// null here rather than the 1 that the other constructors set.
        /// </summary>
        internal ScanSettingsQuantified() { }

        /// <summary>
        /// Chains to the two-argument constructor with no rotation, so ScanRotation starts as null.
        /// </summary>
        public ScanSettingsQuantified(Size scanSize)
            : this(scanSize, null)
        { }

        public ScanSettingsQuantified(Size scanSize, Angle scanRotation)
        {
            // The counts are written to the fields rather than through the setters, so no
            // PropertyChanged is raised for them. They start at 1 to match the DefaultValue
            // attributes below.
            lineIntegrationCountField = 1;
            lineInterlacingField = 1;
            ScanSize = scanSize;
            ScanRotation = scanRotation;
        }
        #endregion

        #region Properties
        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time dwellTimeField;
        /// <summary>
        /// The setter skips the update only when a stored value exists and equals the new one.
        /// While the field is null, every assignment, null included, stores and raises
        /// PropertyChanged. LineTime, FrameTime, AcquisitionTime and ScanRotation follow the same
        /// pattern.
        /// </summary>
        [Category("Optional")]
        [Description("Time to scan one pixel. (Scan only)")]
        public Time DwellTime { get { return dwellTimeField; } set { if (dwellTimeField != null && dwellTimeField.Equals(value)) return; dwellTimeField = value; OnPropertyChanged("DwellTime"); } }

        /// <summary>
        /// XmlSerializer and the property grid consult this method because of its
        /// ShouldSerialize-plus-property-name form. ShouldSerializeClass also finds it by that
        /// prefix. It delegates to the extension helper for the field's type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeDwellTime() { return dwellTimeField.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Size scanSizeField;
        /// <summary>
        /// Size is a struct, so the setter compares it directly. The helper treats an empty Size, 0
        /// by 0, as not worth serializing.
        /// </summary>
        [Category("Required")]
        [Description("Total size of the frame (scan only) Width, Height [pixels]. Total size possible.\r\nAlso spans the resolution of the pixel series or spectrum series.")]
        [TypeConverter(typeof(SizeConverter))]
        public Size ScanSize { get { return scanSizeField; } set { if (scanSizeField.Equals(value)) return; scanSizeField = value; OnPropertyChanged("ScanSize"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeScanSize() { return ScanSize.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private RectangleI? scanAreaField;
        /// <summary>
        /// The getter never returns null. Reading an unset area stores and returns a new RectangleI
        /// without raising PropertyChanged. ShouldSerializeScanArea then depends on whether that
        /// rectangle is empty.
        /// </summary>
        [Category("Optional")]
        [Description("Rectangular area of the scan. The actual captured area, which must be <= the Scan Size.\r\nexpressed in pixel units as defined by the scan size.\r\nIf the ScanArea is not provided then it is assumed to be the Scan Size with 0,0 for X, Y.")]
        public RectangleI? ScanArea { get { if (scanAreaField == null) return scanAreaField = new RectangleI(); return scanAreaField; } set { if (scanAreaField != null && scanAreaField.Equals(value)) return; scanAreaField = value; OnPropertyChanged("ScanArea"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeScanArea() { return ScanArea.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private bool? mainsLockOnField;
        /// <summary>
        /// Null means not stated. The helper serializes true and false alike and omits only null.
        /// </summary>
        [Category("Optional")]
        [Description("If on (true), the image line or frame scan frequency is synced with the power supply frequency.")]
        public bool? MainsLockOn { get { return mainsLockOnField; } set { if (mainsLockOnField != null && mainsLockOnField.Equals(value)) return; mainsLockOnField = value; OnPropertyChanged("MainsLockOn"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMainsLockOn() { return MainsLockOn.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time lineTimeField;
        [Category("Optional")]
        [Description("Time to scan one line including flyback time.(Scan Only)")]
        public Time LineTime { get { return lineTimeField; } set { if (lineTimeField != null && lineTimeField.Equals(value)) return; lineTimeField = value; OnPropertyChanged("LineTime"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeLineTime() { return lineTimeField.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int? lineIntegrationCountField;
        /// <summary>
        /// DefaultValue(1) is the value a property grid treats as the default when showing and
        /// resetting this property.
        /// </summary>
        [Category("Optional")]
        [Description("The number of lines that you average before you proceed to the next line. Default value is 1.")]
        [System.ComponentModel.DefaultValue(1)]
        public int? LineIntegrationCount
        {
            get
            {
                return this.lineIntegrationCountField;
            }
            set
            {
                // The setter returns early only when both the old and new values are present and
                // equal. A change to or from null, or from null to null, stores and raises
                // PropertyChanged.
                if ((((this.lineIntegrationCountField.HasValue == true)
                            && (value.HasValue == true))
                            && this.lineIntegrationCountField.Equals(value)))
                {
                    return;
                }
                this.lineIntegrationCountField = value;
                this.OnPropertyChanged("LineIntegrationCount");
            }
        }

        /// <summary>
        /// The helper omits null and Int32.MinValue. Any other count, 1 included, makes this method
        /// return true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeLineIntegrationCount() { return LineIntegrationCount.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private int? lineInterlacingField;
        [Category("Optional")]
        [Description("The number of partial frames to get one total frame. Default value is 1.")]
        [System.ComponentModel.DefaultValue(1)]
        public int? LineInterlacing
        {
            get
            {
                return this.lineInterlacingField;
            }
            set
            {
                if ((((this.lineInterlacingField.HasValue == true)
                            && (value.HasValue == true))
                            && this.lineInterlacingField.Equals(value)))
                {
                    return;
                }
                this.lineInterlacingField = value;
                this.OnPropertyChanged("LineInterlacing");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeLineInterlacing() { return LineInterlacing.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time frameTimeField;
        [Category("Optional")]
        [Description("Time to scan one frame, including flyback times. (scan only)")]
        public Time FrameTime { get { return frameTimeField; } set { if (frameTimeField != null && frameTimeField.Equals(value)) return; frameTimeField = value; OnPropertyChanged("FrameTime"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeFrameTime() { return frameTimeField.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Time acquisitionTimeField;
        [Category("Optional")]
        [Description("Total time taken to acquire the image/result. Always >= the frame time, but may be larger due to post processing or multi-frame compositing.")]
        public Time AcquisitionTime { get { return acquisitionTimeField; } set { if (acquisitionTimeField != null && acquisitionTimeField.Equals(value)) return; acquisitionTimeField = value; OnPropertyChanged("AcquisitionTime"); } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAcquisitionTime() { return acquisitionTimeField.ShouldSerialize(); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private Angle scanRotationField;
        [Category("Optional")]
        [Description("The rotation angle of the scan.")]
        public Angle ScanRotation { get { return scanRotationField; } set { if (scanRotationField != null && scanRotationField.Equals(value)) return; scanRotationField = value; OnPropertyChanged("ScanRotation"); } }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeScanRotation() { return scanRotationField.ShouldSerialize(); }
        
        
        /// <summary>
        /// The getter relies on Time converting to double?. On set, null clears the property and
        /// any number is wrapped in a new Time, which goes through the typed setter so
        /// PropertyChanged is raised.
        /// </summary>
        double? IScanSettings.AcquisitionTime { get { return AcquisitionTime; } set { AcquisitionTime = value == null ? null : new Time(value.Value); } }

        double? IScanSettings.DwellTime { get { return DwellTime; } set { DwellTime = value == null ? null : new Time(value.Value); } }

        double? IScanSettings.FrameTime { get { return FrameTime; } set { FrameTime = value == null ? null : new Time(value.Value); } }

        double? IScanSettings.LineTime { get { return LineTime; } set { LineTime = value == null ? null : new Time(value.Value); } }
        
        /// <summary>
        /// Converts between the drawing Rectangle and RectangleI with casts in both directions. The
        /// getter reads through ScanArea, so it never yields null and may create the default area.
        /// </summary>
        Rectangle? IScanSettings.ScanArea { get { return (Rectangle?)ScanArea; } set { ScanArea = (RectangleI?)value; } }

        /// <summary>
        /// Uses the same null-or-wrap mapping as the time members, with Angle in place of Time.
        /// </summary>
        double? IScanSettings.ScanRotation { get { return ScanRotation; } set { ScanRotation = value == null ? null : new Angle(value.Value); } }
        #endregion


        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly, because bindings and property
        /// grids match on it. With no subscribers, nothing happens.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        #endregion

        /// <summary>
        /// Reports whether any setting would be written. GetType() gives the runtime type, so
        /// public ShouldSerialize methods added by a subclass are checked too, and GetMethods lists
        /// only public methods. The name filter keeps this method itself out. Any stops at the
        /// first method that returns true. Invoke passes no arguments, so every matched method must
        /// take none.
        /// </summary>
        internal bool ShouldSerializeClass()
        {
            MethodInfo[] methodsInfo = this.GetType().GetMethods();
            return
                methodsInfo
                .Where(methodInfo => methodInfo.Name.Contains("ShouldSerialize") && methodInfo.Name != System.Reflection.MethodBase.GetCurrentMethod().Name)
                .Any(methodInfo => (bool)methodInfo.Invoke(this, null));
        }

    }
}
