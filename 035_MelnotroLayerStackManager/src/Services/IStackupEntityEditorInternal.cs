/*
 * The internal base for entity editors. It links each editor back to its internal document and
 * adds a post-processing hook for transaction changes.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupEntityEditorInternal : IStackupEntityEditor
    {
        IStackupDocumentInternal Document { get; }

        void PostProcessDataChanges(IStackupDataTransactionContext transactionContext);
    }
}
