/*
 * Looks through a finished stackup data transaction for drill spans whose IsSymmetric flag was
 * switched off. Their auto names and a flag go into the shared
 * PcbStackupIntegrationTransactionContext, which PcbStackupIntegrationEditor reads to decide
 * whether to ask for confirmation. Transactions started by an IPP change of a drill span's
 * IsSymmetric property are skipped.
 */
using System.Linq;
using Melnotro.Infrastructure.Data;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Editors
{
    /// <summary>
    /// Integration drill span changes editor
    /// </summary>
    internal class PcbStackupIntegrationDrillSpanEditor
    {
        /// <summary>
        /// Post process changes on data in document
        /// </summary>
        /// <param name="transactionContext">Transaction context</param>
        /// <param name="integrationContext">Integration service transaction context</param>
        internal void PostProcessChanges(IStackupDataTransactionContext transactionContext, PcbStackupIntegrationTransactionContext integrationContext)
        {
            GetAffectedSymmetryDrillSpans(transactionContext, integrationContext);
        }

        private void GetAffectedSymmetryDrillSpans(IStackupDataTransactionContext transactionContext, PcbStackupIntegrationTransactionContext integrationContext)
        {
            // Cleared first so each early return leaves the flag false and no drill span
            // confirmation is requested.
            integrationContext.DrillSpanSymmetryHasAffected = false;
            // Other scope contexts cast to null and fall through to the full check.
            var ippTransactionContext = transactionContext.TransactionScopeContext as IppTransactionContext;
            if (ippTransactionContext != null && 
                ippTransactionContext.SourceObjectType == Integrations.ObjectType.DrillSpan &&
                ippTransactionContext.SourcePropertyChanged == "IsSymmetric")
            {
                //change source it's dirll span symmetric flag - no need post process changes in transaction
                return;
            }
            var stateTracker = transactionContext.TransactionStateTracker;
            // Example: a drill span changed from symmetric to non-symmetric in this transaction
            // qualifies; one made symmetric, or changed only in other properties, does not.
            var modifiedDrills = stateTracker.GetModifiedObjects<IDrillSpan>().Where(drill => IsDrillSymmetricDisabled(stateTracker, drill)).ToArray();
            if (!modifiedDrills.Any())
            {
                return;
            }
            // Names are set before the flag, so they are present whenever this method reports
            // drill spans as affected.
            integrationContext.DrillSpanSymmetryAffectedNames = modifiedDrills.Select(via => via.AutoName).ToArray();
            integrationContext.DrillSpanSymmetryHasAffected = true;
        }

        private bool IsDrillSymmetricDisabled(ObjectStateTracker stateTracker, IDrillSpan via)
        {
            var state = stateTracker.GetState(via);
            // Both tests are needed: the current value alone would also match spans that were
            // non-symmetric already and changed only elsewhere.
            return !via.IsSymmetric && state.GetModifiedProperties().Contains("IsSymmetric");
        }
    }
}
