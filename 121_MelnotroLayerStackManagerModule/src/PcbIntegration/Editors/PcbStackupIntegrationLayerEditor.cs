using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
using PCBInterfaces;
using RT_PCB;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Editors
{
    /// <summary>
    /// Integration layer changes editor
    /// </summary>
    internal class PcbStackupIntegrationLayerEditor
    {
        /// <summary>
        /// PCB server used to export the stackup
        /// </summary>
        private readonly IPCB_ServerInterface pcbServer;

        /// <summary>
        /// PCB board used to get export errors
        /// </summary>
        private readonly IPCB_Board4 pcbBoard;

        /// <summary>
        /// Layers ids that confirmed for deletion from PCB if primitive is not deleted by check changes on layer
        /// </summary>
        private readonly HashSet<string> confirmedDeletionLayersIds = new HashSet<string>(); 

        /// <summary>
        /// Create instance of <see cref="PcbStackupIntegrationLayerEditor"/>
        /// </summary>
        /// <param name="pcbServer">Pcb server instance</param>
        /// <param name="pcbBoard">Pcb board instance</param>
        public PcbStackupIntegrationLayerEditor(IPCB_ServerInterface pcbServer, IPCB_Board4 pcbBoard)
        {
            this.pcbServer = pcbServer;
            this.pcbBoard = pcbBoard;
        }

        /// <summary>
        /// Post process changes on data in document
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        public void PostProcessChanges(IStackupDataTransactionContext transactionContext)
        {
            ConfirmIfPrimitivesDeletedOnModifiedLayers(transactionContext);
        }

        /// <summary>
        /// Clear changes
        /// </summary>
        public void ResetChanges()
        {
            // Forgets earlier confirmations so the next change asks again for every affected
            // layer.
            confirmedDeletionLayersIds.Clear();
        }

        /// <summary>
        /// Store confirmed for deletion layer ids
        /// </summary>
        /// <param name="affectedLayersIds">Layers ids that confirmed for deletion</param>
        private void StoreConfirmedForDeletionLayersIds(string[] affectedLayersIds)
        {
            foreach (var layerId in affectedLayersIds)
            {
                confirmedDeletionLayersIds.Add(layerId);
            }
        }

        /// <summary>
        /// Get layers by name that have errors
        /// </summary>
        /// <param name="context">Transaction context</param>
        /// <param name="layerNames">Layer names that have errors</param>
        /// <param name="affectedLayersIds">Layers ids that have errors</param>
        /// <returns>True if layers have erros on export</returns>
        private bool TryGetExportErrors(IStackupDataTransactionContext context, out string[] layerNames, out string[] affectedLayersIds)
        {
            // A fresh exporter is built per check so the mapping reflects the document as changed
            // by the current transaction; InitMapping must run before the layer query.
            var stackupExporter = new PcbStackupExporter(pcbServer, pcbBoard, context.Document, null);
            stackupExporter.InitMapping();
            // Layers already confirmed earlier in this session are filtered out, so the user is
            // asked only once per layer until ResetChanges clears the set.
            var affectedLayers = stackupExporter.GetPcbLayersWithPrimitivesNotMapped(context.Document.Stackup.DefaultStack).Where(layer => !this.confirmedDeletionLayersIds.Contains(layer.Id())).ToArray();
            affectedLayersIds = affectedLayers.Select(layer => layer.Id()).ToArray();
            // Names and ids come from the same filtered array, so index i in both outputs refers
            // to the same layer.
            layerNames = affectedLayers.Select(c => c.GetState_LayerDisplayName(TLayerNameDisplayMode.eLayerNameDisplay_Long)).ToArray();
            return affectedLayers.Any();
        }

        /// <summary>
        /// Returns true when the board has primitives on the layer whose id matches; ids are
        /// compared as Guids, so text case in layer.Id() does not matter.
        /// </summary>
        public bool LayerContainsPrimitives(LayerId layerId, IStackupDocumentInternal document)
        {
            var stackupExporter = new PcbStackupExporter(pcbServer, pcbBoard, document, null);
            stackupExporter.InitMapping();
            var layers = stackupExporter.GetPcbLayersWithPrimitives(document.Stackup.DefaultStack).Where(
                    layer => new Guid(layer.Id()) == layerId.Id).ToArray();
            return layers.Length != 0;
        }

        /// <summary>
        /// Is needed to check export erros on changes in data
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <returns>True if it need to check</returns>
        private bool NeedToCheckExportErrors(IStackupDataTransactionContext transactionContext)
        {
            // Only removed or modified layers can leave board primitives unmapped; added layers
            // alone skip the costly exporter check.
            return transactionContext.TransactionStateTracker.GetRemovedObjects<ILayer>().Any() ||
                   transactionContext.TransactionStateTracker.GetModifiedObjects<ILayer>().Any();
        }

        /// <summary>
        /// Confirm from user if layers have primitives on PCB that will be deleted
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        private void ConfirmIfPrimitivesDeletedOnModifiedLayers(IStackupDataTransactionContext transactionContext)
        {
            if (!NeedToCheckExportErrors(transactionContext))
            {
                return;
            }
            string[] layerNames;
            string[] affectedLayersIds;
            if (TryGetExportErrors(transactionContext, out layerNames, out affectedLayersIds))
            {
                var confirmationInteractiveProcess = GetConfirmationInteractiveProcess(transactionContext, layerNames);
                confirmationInteractiveProcess.Run();

                var processResult = confirmationInteractiveProcess.Context.Result;
                // Cancelling throws so the caller's transaction is abandoned; confirmed ids are
                // stored only after a non-No answer, so a refusal leaves nothing remembered.
                if (processResult == ConfirmationResult.No)
                {
                    throw new OperationCanceledByUserException();
                }
                // Remembering these ids stops the same prompt from repeating on later transactions
                // while the layers stay unmapped.
                StoreConfirmedForDeletionLayersIds(affectedLayersIds);
            }
        }

        /// <summary>
        /// Get interactive process for confirm that primitives on PCB under specified layers will desctoed
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="affectedLayerNames">Name of layers that affected by changes in stackup document</param>
        /// <returns>Instance of <see cref="IInteractiveProcess{TContext}"/></returns>
        private IInteractiveProcess<ConfirmationProcessContext> GetConfirmationInteractiveProcess(
            IStackupDataTransactionContext transactionContext, 
            string[] affectedLayerNames)
        {
            string message;
            string title;
            GetConfirmationDialogMessageAndTitle(transactionContext, affectedLayerNames, out message, out title);
            return transactionContext.Document.InteractiveProcessFactory.CreateFor(
                        new ConfirmationProcessContext(title, message, ConfirmationResult.No));
        }

        /// <summary>
        /// Get message for confirm dialog and dialog title
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="affectedLayerNames">Name of affected layers</param>
        /// <param name="message">Result message</param>
        /// <param name="title">Result title</param>
        private void GetConfirmationDialogMessageAndTitle(IStackupDataTransactionContext transactionContext, string[] affectedLayerNames, out string message, out string title)
        {
            // The scope context may be any object; the nullable cast yields null when it is not an
            // UpdateDocumentSource.
            var updateStackupSource = transactionContext.TransactionScopeContext as UpdateDocumentSource?;
            if (updateStackupSource != null)
            {
                // A preset load gets a fixed message without layer names, since it can replace
                // many layers at once.
                if (updateStackupSource == UpdateDocumentSource.PresetChange)
                {
                    message = Properties.Resources.UIAction_PrimitiveRemoveOnPresetLoadConfirmation;
                    title = Properties.Resources.UIAction_PrimitiveRemoveOnPresetLoadTitle;
                    return;
                }
            }
            // Layer names are joined with a bare comma, e.g. "Top,Mid1" for two layers.
            message = string.Format(Properties.Resources.UIAction_PrimitiveRemoveOnLayerChangedConfirmation,
                string.Join(",", affectedLayerNames));
            title = Properties.Resources.UIAction_PrimitiveRemoveOnLayerChangedTitle;
        }
    }
}
