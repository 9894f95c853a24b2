namespace Melnotro.BOM.Export
{
    using System.Threading.Tasks;

    /// <summary>
    /// Base class for custom BOM exporters.
    /// </summary>
    public abstract class BomExporterImpl : Disposable
    {
        /// <summary>
        /// Exports BOM document synchronously.
        /// </summary>
        /// <returns>Path(s) to BOM documents.</returns>
        public abstract string[] Export();

        /// <summary>
        /// Exports BOM document asynchronously.
        /// </summary>
        /// <returns>Path(s) to BOM documents.</returns>
        public abstract Task<string[]> ExportAsync();

        /// <summary>
        /// Called when exporter's parameters are becoming finalized and so exporter can be initialized.
        /// Shouldn't be called outside of <see cref="BomExportManager"/> class.
        /// </summary>
        public void Initialize(IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
        {
            // Stored as given with no null check, so derived exporters see whatever the caller
            // passed.
            Manager = manager;
            Configuration = configuration;
            // A null progress becomes a no-op callback, so derived exporters can call Progress
            // without checking for null.
            Progress = progress ?? new DummyProgress();
        }

        /// <summary>
        /// Whether exporter supports generic XLS template format.
        /// </summary>
        public abstract bool SupportsTemplate { get; }

        /// <summary>
        /// Is export available for given arguments.
        /// </summary>
        /// <param name="unavailabilityReason">Reason for exporter unavailablity.</param>
        /// <returns>Does this exporter instance support exporting?</returns>
        public virtual bool IsExportAvailable(out string unavailabilityReason)
        {
            // By default every exporter reports itself as available with no reason; derived
            // classes override to refuse.
            unavailabilityReason = null;
            return true;
        }

        /// <summary>
        /// Access to Manager.
        /// </summary>
        protected IBomManager Manager { get; private set; }

        /// <summary>
        /// Access to export configuration data.
        /// </summary>
        protected IBomExportConfiguration Configuration { get; private set; }

        /// <summary>
        /// Access to progress callback.
        /// </summary>
        protected IProgressCallback Progress { get; private set; }

        /// <summary>
        /// No-op progress callback used when the caller passes none; all three members do nothing.
        /// </summary>
        class DummyProgress : IProgressCallback
        {
            public void Init(string initialString, int totalCount) { }

            public void Update(int amountToIncrement) { }

            public void Finish() { }
        }
    }
}
