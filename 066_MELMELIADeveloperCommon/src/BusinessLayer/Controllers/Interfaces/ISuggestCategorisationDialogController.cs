using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    /// <summary>
    /// Controller contract behind the categorisation-suggestion dialog. The analysis runs as a task
    /// that the caller can cancel through the token, and it reports progress as an integer. Each
    /// inner list of the result holds the cells of one grid row.
    /// </summary>
    public interface ISuggestCategorisationDialogController
    {
        /// <summary>
        /// Analyzes the supplied devices and produces a list of suggestions for categorising them
        /// </summary>
        /// <param name="devices">The collection of devices to analyze</param>
        /// <param name="deviceType">The type of the model on which to perform the analysis</param>
        /// <param name="cancel">Cancellation of the analysis process</param>
        /// <param name="progress">Callback to report progress of the analysis process</param>
        /// <returns>The list of suggestions</returns>
        Task<List<List<IGridCell>>> CreateSuggestions(IEnumerable<DeviceDescriptor> devices, SuggestedDeviceType deviceType, CancellationToken cancel, IProgress<int> progress);
    }
}
