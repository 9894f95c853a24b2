using Melnotro.Infrastructure.Design.PcbDocumentModel;
using Melnotro.Infrastructure.Logging;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.UI.Services;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// <summary>
    /// Defines a provider service that manages stack up synchronization with UI
    /// </summary>
    internal interface IPcbLsmSynchronizationDataProvider
    {
        /// <summary>
        /// Merges LayerStackManager's dictionary into ILayerObject's dictionary
        /// </summary>
        /// <param name="stackupDocument">The interface of Layer Stack Manager's representation of a user stackup</param>
        /// <returns>Returns merged IStackupDocumentData</returns>
        IStackupDocumentData MergeChanges(IStackupDocument stackupDocument);

        /// <summary>
        /// Checks if the pcb is modified hence, that name change detected
        /// </summary>
        /// <param name="stackupDocument">The interface of Layer Stack Manager's representation of a user stackup</param>
        /// <returns>Returns true if modification did accour</returns>
        bool IsPcbLayerNamesModified(IStackupDocument stackupDocument);

        /// <summary>
        /// Gets a value indicating whether pcb is in modified state
        /// </summary>
        bool IsPcbStateModified { get; }

        /// <summary>
        /// Gets via data using pcb documents vias
        /// </summary>
        /// <returns>Returns the used via layer spans</returns>
        IEnumerable<ILayerSpanData> GetUsedViasFromDocument(ILayerStack layerStack);
    }
}
