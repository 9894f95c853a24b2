/*
 * Declares disposable editor scopes that carry the transaction context and a Complete call. The
 * internal variant adds the document data context.
 */
using System;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    interface IDocumentEditorScope : IEditorScope
    {
        DocumentDataContext DocumentDataContext { get; }
    }

    public interface IEditorScope : IDisposable, IStackupDataTransactionContext
    {
        void Complete();
    }
}
