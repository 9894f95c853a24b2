/*
 * Gives editing code one view of a transaction: the owning document, a StackupDataModel built
 * fresh around the given stackup, the tracker recording object changes, and flags read live from
 * the transaction scope. IsUndoRedo reports whether the scope is applying or reverting a
 * reversible operation, which is separate from IsRollingBack.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Transactions;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    public class StackupDataTransactionContext : IStackupDataTransactionContext
    {
        internal StackupDataTransactionContext(IStackupDocumentInternal document, Stackup stackup, IDataTransactionScope transactionScope, ObjectStateTracker transactionStateTracker)
        {
            Document = document;
            StackupDataModel = new StackupDataModel(document, stackup);            
            TransactionScope = transactionScope;
            TransactionStateTracker = transactionStateTracker;
        }

        public IStackupDocumentInternal Document { get; }

        public StackupDataModel StackupDataModel { get; }

        public IStackup Stackup => StackupDataModel.Stackup;

        protected IDataTransactionScope TransactionScope { get; }

        public object TransactionScopeContext => TransactionScope.Context;

        public ObjectStateTracker TransactionStateTracker { get; }

        public bool IsRollingBack => TransactionScope.IsRollingBack;

        public bool IsUndoRedo => TransactionScope.IsReversibleApplyOperation || TransactionScope.IsReversibleRevertOperation;

        public EditorSettings EditorSettings
        {
            get
            {
                var key = typeof(EditorSettings);
                // EditorSettings is stored in the scope's Items with its own type as the key and
                // is created on first read. Every context sharing one transaction scope therefore
                // gets the same instance, and later reads return that same object.
                if (!TransactionScope.Items.TryGetValue(key, out object value))
                {
                    value = new EditorSettings();
                    TransactionScope.Items[key] = value;
                }
                return (EditorSettings)value;
            }
        }
    }
}
