using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.LayerStackManager.Services;
using PCBInterfaces;
using RT_PCB;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Editors
{
    /// <summary>
    /// Integration editor that post process changes in stackup, check of deleted primitives on PCB
    /// </summary>
    internal partial class PcbStackupIntegrationEditor : IStackupIntegrationEditor
    {
        /// <summary>
        /// PCB inetgration layer editor
        /// </summary>
        private readonly PcbStackupIntegrationLayerEditor pcbLayerEditor;

        /// <summary>
        /// PCB integration via span editor
        /// </summary>
        private readonly PcbStackupIntegrationViaSpanEditor pcbViaSpanEditor;

        /// <summary>
        /// PCB integration drill span editor
        /// </summary>
        private readonly PcbStackupIntegrationDrillSpanEditor pcbDrillSpanEditor;

        /// <summary>
        /// Create instance of <see cref="PcbStackupIntegrationEditor"/>
        /// </summary>
        /// <param name="pcbServerInterface">Pcb server interface</param>
        /// <param name="pcbBoard">Pcb board</param>
        public PcbStackupIntegrationEditor(IPCB_ServerInterface pcbServerInterface, IPCB_Board4 pcbBoard)
        {
            // The layer editor keeps confirmed layer ids between transactions, so one instance is
            // held for the editor's lifetime.
            pcbLayerEditor = new PcbStackupIntegrationLayerEditor(pcbServerInterface, pcbBoard);
            pcbViaSpanEditor = new PcbStackupIntegrationViaSpanEditor();
            pcbDrillSpanEditor = new PcbStackupIntegrationDrillSpanEditor();
        }

        public bool LayerHaveDependencies(LayerId layerId, IStackupDocumentInternal document)
        {
            return pcbLayerEditor.LayerContainsPrimitives(layerId, document);
        }

        public void LayerEditorPostProcessChanges(IStackupDataTransactionContext transactionContext)
        {
            pcbLayerEditor.PostProcessChanges(transactionContext);
        }

        /// <summary>
        /// Post process all data (vias and stacks) changes in document
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        public void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            // A new context per call keeps via and drill results of one transaction apart from the
            // next.
            var integrationContext = new PcbStackupIntegrationTransactionContext();
            pcbViaSpanEditor.PostProcessChanges(transactionContext, integrationContext);
            pcbDrillSpanEditor.PostProcessChanges(transactionContext, integrationContext);
            // Both span editors must run before this, since the prompt combines their flags and
            // names.
            AskConfirmationSymmetryChangedIfNeeded(transactionContext, integrationContext);
        }

        /// <summary>
        /// Ask confirmation from user if spans symmetry changes will affects for another via and drill that connected to it
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="integrationContext">Integration service transaction context</param>
        private void AskConfirmationSymmetryChangedIfNeeded(IStackupDataTransactionContext transactionContext, PcbStackupIntegrationTransactionContext integrationContext)
        {
            // No dialog unless at least one via or drill span lost symmetry.
            if (!integrationContext.DrillSpanSymmetryHasAffected && !integrationContext.ViaSpanSymmetryHasAffected)
            {
                return;
            }
            var confirmationInteractiveProcess = GetConfirmationSymmetryChangedInteractiveProcess(transactionContext, integrationContext);
            confirmationInteractiveProcess.Run();

            var processResult = confirmationInteractiveProcess.Context.Result;
            if (processResult == ConfirmationResult.No)
            {
                // Throwing cancels the whole data transaction when the user refuses.
                throw new OperationCanceledByUserException();
            }
        }

        /// <summary>
        /// Get interactive process for confirm via span and drill span symmetry disabling
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="integrationContext">Integration service transaction context</param>
        /// <returns>Instance of <see cref="IInteractiveProcess{TContext}"/></returns>
        private IInteractiveProcess<ConfirmationProcessContext> GetConfirmationSymmetryChangedInteractiveProcess(
            IStackupDataTransactionContext transactionContext,
            PcbStackupIntegrationTransactionContext integrationContext)
        {
            string message;
            string title;
            GetConfirmationSymmetryChangedMessageAndTitle(integrationContext, out message, out title);
            return transactionContext.Document.InteractiveProcessFactory.CreateFor(
                        new ConfirmationProcessContext(title, message, ConfirmationResult.No));
        }
        
        /// <summary>
        /// Get message for confirm dialog and dialog title
        /// </summary>
        /// <param name="integrationContext">Integration service transaction context</param>
        /// <param name="message">Result message</param>
        /// <param name="title">Result title</param>
        private void GetConfirmationSymmetryChangedMessageAndTitle(PcbStackupIntegrationTransactionContext integrationContext, out string message, out string title)
        {
            var viaConfimationPart = string.Empty;
            // Exactly one fragment is chosen: both lists, via only or drill only; it is then
            // wrapped in the common message. E.g. vias "V1,V2" and drill "D1" use the combined
            // fragment.
            if (integrationContext.ViaSpanSymmetryHasAffected && integrationContext.DrillSpanSymmetryHasAffected)
            {
                viaConfimationPart = string.Format(Properties.Resources.UIAction_SpansDisablingStackSymmetryConfirmation_ViaAndDrillPart,
                                                  string.Join(",", integrationContext.ViaSpanSymmetryAffectedNames),
                                                  string.Join(",", integrationContext.DrillSpanSymmetryAffectedNames));
            }
            else if (integrationContext.ViaSpanSymmetryHasAffected)
            {
                viaConfimationPart = string.Format(Properties.Resources.UIAction_SpansDisablingStackSymmetryConfirmation_ViaPart,
                                                  string.Join(",", integrationContext.ViaSpanSymmetryAffectedNames));
            }
            else if (integrationContext.DrillSpanSymmetryHasAffected)
            {
                viaConfimationPart = string.Format(Properties.Resources.UIAction_SpansDisablingStackSymmetryConfirmation_DrillPart,
                                                  string.Join(",", integrationContext.DrillSpanSymmetryAffectedNames));
            }
            message = string.Format(Properties.Resources.UIAction_SpansDisablingStackSymmetryConfirmation,
                                    viaConfimationPart);
            title = Properties.Resources.UIAction_SpansDisablingStackSymmetryTitle;
        }

        public void ResetChanges()
        {
            // Only the layer editor keeps state across transactions; the span editors hold none.
            pcbLayerEditor.ResetChanges();
        }
    }
}
