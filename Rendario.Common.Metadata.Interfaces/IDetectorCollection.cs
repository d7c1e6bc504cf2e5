/*
 * Ordered list of IDetector with no members of its own.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IDetectorCollection : System.Collections.Generic.IList<IDetector>
    {
    }
}
