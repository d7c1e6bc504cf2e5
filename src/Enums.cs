namespace Rendario.Common.Metadata
{
    // The values are written to XML by name. ShouldSerializeHelpers writes an enum value only when
    // it is a named member, so a value with no name is left out.

    /// <summary>
    /// The type of aperture.
    /// </summary>
    public enum ApertureType
    {
        /// <summary>A circular aperture; its size is the diameter.</summary>
        Circular,
        /// <summary>A rectangular aperture.</summary>
        Rectangular
    }

    /// <summary>
    /// The type of aperture mechanism.
    /// </summary>
    public enum ApertureMechanismType
    {
        /// <summary>The aperture cannot be moved or changed.</summary>
        Fixed,
        /// <summary>The aperture is moved or selected by a motor.</summary>
        Motorized
    }

    /// <summary>
    /// Whether the needle of the GIS was Inserted into the vacuum system or Withdrawn out of it.
    /// The numbering starts at 1, so the default value 0 has no name and counts as unset: a
    /// needle state that was never assigned is not written.
    /// </summary>
    public enum NeedleState
    {
        /// <summary>The needle is inserted into the vacuum system.</summary>
        Inserted = 1,
        /// <summary>The needle is withdrawn out of the vacuum system.</summary>
        Withdrawn
    }

    /// <summary>
    /// The type of dark gain correction applied. The numbering starts at 1, so the default value 0
    /// has no name and counts as unset: a correction type that was never assigned is not written.
    /// </summary>
    public enum DarkGainCorrectionType
    {
        /// <summary>No correction was applied.</summary>
        None = 1,
        /// <summary>Only the dark correction was applied.</summary>
        Dark,
        /// <summary>Both the dark and the gain correction were applied.</summary>
        DarkGain
    }

    /// <summary>
    /// The state of the mechanical shutter.
    /// </summary>
    public enum ShutterState
    {
        /// <summary>The shutter is open.</summary>
        Open,
        /// <summary>The shutter is closed.</summary>
        Closed
    }

    /// <summary>
    /// Mode the vacuum is in.
    /// </summary>
    public enum VacuumMode
    {
        /// <summary>High vacuum.</summary>
        HighVacuum,
        /// <summary>Low vacuum.</summary>
        LowVacuum
    }

    /// <summary>
    /// TEM specific operating mode of the column.
    /// </summary>
    public enum TEMOperatingSubMode
    {
        /// <summary>Image mode.</summary>
        Imaging,
        /// <summary>Diffraction mode.</summary>
        Diffraction
    }

    /// <summary>
    /// Type of source of the microscope.
    /// </summary>
    public enum SourceType
    {
        /// <summary>Field emission gun.</summary>
        FEG,
        /// <summary>Thermionic source.</summary>
        Thermionic
    }

    /// <summary>
    /// Mode of the projection system.
    /// </summary>
    public enum ProjectorMode
    {
        /// <summary>Image mode.</summary>
        Imaging,
        /// <summary>Diffraction mode.</summary>
        Diffraction
    }

    /// <summary>
    /// Mode of the minicondenser (type of probe).
    /// </summary>
    public enum ProbeMode
    {
        /// <summary>Microprobe.</summary>
        Microprobe,
        /// <summary>Nanoprobe.</summary>
        Nanoprobe
    }

    /// <summary>
    /// Primary operating mode of the column.
    /// </summary>
    public enum OperatingMode
    {
        /// <summary>TEM.</summary>
        TEM,
        /// <summary>STEM.</summary>
        STEM
    }

    /// <summary>
    /// Mode of the objective lens. S/TEM only.
    /// </summary>
    public enum ObjectiveLensMode
    {
        /// <summary>The objective lens is used normally.</summary>
        Normal,
        /// <summary>Lorentz mode.</summary>
        Lorentz
    }

    /// <summary>
    /// Illumination/Condenser mode.
    /// </summary>
    public enum IlluminationMode
    {
        /// <summary>Parallel illumination.</summary>
        Parallel,
        /// <summary>Convergent illumination.</summary>
        Convergent
    }

    /// <summary>
    /// Property of the magnification.
    /// </summary>
    public enum HighMagnificationMode
    {
        /// <summary>Low magnification range.</summary>
        LowMagnification,
        /// <summary>High magnification range.</summary>
        HighMagnification
    }

    /// <summary>
    /// Exposure mode of an imaging detector.
    /// </summary>
    public enum ExposureMode
    {
        /// <summary>One exposure per frame.</summary>
        Single,
        /// <summary>Dual exposure, with a second exposure time.</summary>
        Dual
    }

    /// <summary>
    /// The configuration of the Entrance Aperture.
    /// </summary>
    public enum EntranceApertureType
    {
        /// <summary>A fixed entrance aperture.</summary>
        Fixed,
        /// <summary>One of several entrance apertures can be selected.</summary>
        Selectable,
        /// <summary>The entrance aperture can be retracted.</summary>
        Retractable
    }

    /// <summary>
    /// The type of particle used as primary acquisition of the image.
    /// </summary>
    public enum BeamType
    {
        /// <summary>Electron beam.</summary>
        Electron,
        /// <summary>Ion beam.</summary>
        Ion
    }
}
