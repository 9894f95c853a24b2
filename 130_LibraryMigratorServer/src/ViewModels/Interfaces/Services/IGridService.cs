/*
 * Abstracts a grid: syncing the excluded-group row with a show-excluded flag, plus Begin/EndUpdate
 * calls.
 */
namespace LibraryMigrator.Server.ViewModels.Interfaces.Services
{
    public interface IGridService
    {
        void SynchronizeExcludedGroupRowState(bool isShowExcluded);
        void BeginUpdate();
        void EndUpdate();
    }
}
