/*
 * Combines a stackup transaction context with control over its transaction scope. Complete and
 * Dispose forward straight to the scope passed in, so disposing this editor scope also ends that
 * transaction scope.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Transactions;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    public class EditorScope : StackupDataTransactionContext, IEditorScope
    {
        internal EditorScope(IStackupDocumentInternal document, Stackup stackup, IDataTransactionScope transactionScope, ObjectStateTracker transactionStateTracker, ObjectStateTracker scopeStateTracker)
            : base(document, stackup, transactionScope, transactionStateTracker)
        {
        }

        public void Dispose()
        {
            TransactionScope.Dispose();
        }

        public void Complete()
        {
            TransactionScope.Complete();
        }
    }
}
