/*
 * Ordered list of IAperture with no members of its own.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IApertureCollection : System.Collections.Generic.IList<IAperture>
    {
    }
}
