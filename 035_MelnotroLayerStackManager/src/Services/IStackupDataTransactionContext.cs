using Melnotro.Infrastructure.Data;
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Represents additional context that is available whenever editor work is done
    /// </summary>
    public interface IStackupDataTransactionContext
    {
        /// <summary>
        /// Document being edited within this transaction.
        /// </summary>
        IStackupDocumentInternal Document { get; }
        IStackup Stackup { get; }
        StackupDataModel StackupDataModel { get; }

        /// <summary>
        /// Context object given to BeginEditorScope, or null when none was given.
        /// </summary>
        object TransactionScopeContext { get; }
        ObjectStateTracker TransactionStateTracker { get; }
        /// <summary>
        /// Post-processing code can check these flags so it does not redo corrections while changes
        /// are rolled back or during undo/redo.
        /// </summary>
        bool IsRollingBack { get; }
        bool IsUndoRedo { get; }
        EditorSettings EditorSettings { get; }
    }
}
