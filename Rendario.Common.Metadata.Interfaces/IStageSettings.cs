/*
 * A nullable holder temperature and a non-nullable StagePosition, whose default value reports
 * IsEmpty.
 */
namespace Rendario.Common.Metadata.Interfaces
{
    public interface IStageSettings
    {
        double? HolderTemperature { get; set; }
        StagePosition StagePosition { get; set; }
    }
}
