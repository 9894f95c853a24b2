namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Interfaces
{
    /// <summary>
    /// Interface to listen to Options Page events.
    /// </summary>
    public interface IOptionsPageListener
    {
        /// <summary>
        /// Loading is reported as a start and end pair; saving is reported only at its start.
        /// </summary>
        void NotifyOptionsLoadingInProgress();
        void NotifyOptionsLoadingIsDone();

        void NotifyOptionsSaveStarting();
    }
}
