/*
 * Ordered list of IGis entries with no members of its own.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IGasInjectionSystemCollection : System.Collections.Generic.IList<IGis>
    {
    }
}
