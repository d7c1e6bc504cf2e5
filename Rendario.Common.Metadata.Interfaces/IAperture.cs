/*
 * One aperture: a nullable diameter and a nullable position offset stored as a pair of doubles.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IAperture
    {
        double? Diameter { get; set; }
        System.Windows.Point? PositionOffset { get; set; }
    }
}
