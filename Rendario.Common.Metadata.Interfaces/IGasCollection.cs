/*
 * Ordered list of IGas with no members of its own.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IGasCollection : System.Collections.Generic.IList<IGas>
    {
    }
}
