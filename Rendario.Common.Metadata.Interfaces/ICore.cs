/*
 * Carries one Guid; being non-nullable, it always holds a value.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface ICore
    {
        System.Guid Guid { get; set; }
    }
}
