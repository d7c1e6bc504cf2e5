/*
 * Empty base interface shared by the analytical, imaging and scanning detectors.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IDetector
    {
    }
}
