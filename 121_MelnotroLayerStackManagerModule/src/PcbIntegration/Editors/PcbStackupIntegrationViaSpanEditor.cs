/*
 * Scans a finished stackup data transaction for via spans whose IsSymmetric flag was turned off,
 * and stores their auto names and a flag in the shared PcbStackupIntegrationTransactionContext.
 * PcbStackupIntegrationEditor reads these after drill spans are checked, to build a single
 * confirmation. Transactions started by an IPP change of a via span's IsSymmetric property are
 * skipped.
 */
using System.Linq;
using Melnotro.Infrastructure.Data;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Editors
{
    /// <summary>
    /// Integration via span changes editor
    /// </summary>
    internal class PcbStackupIntegrationViaSpanEditor
    {
        /// <summary>
        /// Post process changes on data in document
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="integrationContext">Integration service transaction context</param>
        internal void PostProcessChanges(IStackupDataTransactionContext transactionContext, PcbStackupIntegrationTransactionContext integrationContext)
        {
            GetSymmetryAffectedViaSpans(transactionContext, integrationContext);
        }

        private void GetSymmetryAffectedViaSpans(IStackupDataTransactionContext transactionContext, PcbStackupIntegrationTransactionContext integrationContext)
        {
            // Reset up front so every early return reports no affected via spans.
            integrationContext.ViaSpanSymmetryHasAffected = false;
            // A scope context of any other type becomes null here and the full check runs.
            var ippTransactionContext = transactionContext.TransactionScopeContext as IppTransactionContext;
            if (ippTransactionContext != null &&
                ippTransactionContext.SourceObjectType == Integrations.ObjectType.ViaSpan &&
                ippTransactionContext.SourcePropertyChanged == "IsSymmetric")
            {
                //change source of via span symmetry - no need post process changes in transaction
                return;
            }
            var stateTracker = transactionContext.TransactionStateTracker;
            // Example: a via span switched from symmetric to non-symmetric qualifies; one switched
            // on, or with only other properties changed, is left out.
            var modifiedVias = stateTracker.GetModifiedObjects<IViaSpan>().Where(via => IsViaSymmetricDisabled(stateTracker, via)).ToArray();
            if (!modifiedVias.Any())
            {
                return;
            }
            // The names are written before the flag is raised, so the confirmation text can rely
            // on them when the flag is true.
            integrationContext.ViaSpanSymmetryAffectedNames = modifiedVias.Select(via => via.AutoName).ToArray();
            integrationContext.ViaSpanSymmetryHasAffected = true;
        }

        private bool IsViaSymmetricDisabled(ObjectStateTracker stateTracker, IViaSpan via)
        {
            var state = stateTracker.GetState(via);
            // The current value must be false and IsSymmetric must be among the properties
            // recorded as modified in this transaction.
            return !via.IsSymmetric && state.GetModifiedProperties().Contains("IsSymmetric");
        }
    }
}
