/*
 * Extends the stackup transaction context with the document data context. It uses the
 * transaction's state tracker to report whether the feature set or any type extension metadata was
 * modified during the transaction.
 */
using System.Linq;
using Melnotro.LayerStackManager.Services;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Transactions;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    internal class StackupDocumentDataTransactionContext : StackupDataTransactionContext, IStackupDocumentDataTransactionContext
    {
        public StackupDocumentDataTransactionContext(IStackupDocumentInternal document, DocumentDataContext documentDataContext, IDataTransactionScope transactionScope, ObjectStateTracker transactionStateTracker)
            : base(document, documentDataContext.Stackup, transactionScope, transactionStateTracker)
        {
            DocumentDataContext = documentDataContext;
        }

        public DocumentDataContext DocumentDataContext { get; }

        /// <summary>
        /// A null state from the tracker, meaning the feature set has no recorded state, is treated
        /// as unchanged.
        /// </summary>
        public bool IsFeatureSetChanged => TransactionStateTracker.GetState(DocumentDataContext.FeatureSet)?.IsModified ?? false;

        public bool IsTypeExtensionsChanged
        {
            get
            {
                // True if the tracker lists any affected extension, extension property collection
                // or property metadata object; the checks stop at the first match.
                return TransactionStateTracker.GetAffectedObjects<TypeExtensionMetadata>().Any()
                || TransactionStateTracker.GetAffectedObjects<TypeExtensionPropertyCollection>().Any()
                || TransactionStateTracker.GetAffectedObjects<PropertyMetadata>().Any();
            }
        }
    }
}
