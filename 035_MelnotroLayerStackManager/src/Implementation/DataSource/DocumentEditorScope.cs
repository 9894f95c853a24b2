/*
 * Editor scope for a whole document: it builds its stackup transaction context from the document
 * data context's Stackup and also keeps that DocumentDataContext, so editing code can reach the
 * document's types, type extensions and feature set through the same scope.
 */
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Transactions;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    internal class DocumentEditorScope : EditorScope, IDocumentEditorScope
    {
        public DocumentEditorScope(IStackupDocumentInternal document, DocumentDataContext documentDataContext, IDataTransactionScope transactionScope, ObjectStateTracker transactionStateTracker, ObjectStateTracker scopeStateTracker)
            : base(document, documentDataContext.Stackup, transactionScope, transactionStateTracker, scopeStateTracker)
        {
            DocumentDataContext = documentDataContext;
        }

        public DocumentDataContext DocumentDataContext { get; }
    }
}
