/*
 * Wraps an in-memory document as a read-only provider. The base returns the wrapped data on first
 * access, and the base read-only check refuses any Save before it reaches this class.
 */
using System;

namespace Melnotro.LayerStackManager.Implementation
{
    public class ReadOnlyStackupDocumentDataProvider : StackupDocumentDataProviderBase
    {
        private readonly IStackupDocumentData documentData;

        public ReadOnlyStackupDocumentDataProvider(IStackupDocumentData documentData)
            : base(null, null, true, false)
        {
            this.documentData = documentData;
        }

        protected override IStackupDocumentData GetDocumentDataImpl()
        {
            return documentData;
        }

        protected override void SaveDocumentDataImpl(IStackupDocumentData documentData)
        {
            throw new NotSupportedException();
        }
    }
}
