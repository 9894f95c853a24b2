/*
 * An internal transaction context that adds the document data context and a flag telling whether
 * the feature set changed.
 */
using Melnotro.LayerStackManager.Implementation.DataSource;

namespace Melnotro.LayerStackManager.Services
{
    interface IStackupDocumentDataTransactionContext : IStackupDataTransactionContext
    {
        DocumentDataContext DocumentDataContext { get; }
        bool IsFeatureSetChanged { get; }
    }
}
