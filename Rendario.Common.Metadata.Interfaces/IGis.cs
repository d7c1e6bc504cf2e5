/*
 * One injection system: a nullable needle temperature and its nested gas collection.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IGis
    {
        double? NeedleTemperature { get; set; }
        IGasCollection Gases { get; set; }
    }
}
