/*
 * Common base for the stackup correctors. It keeps the owning document and reaches the document's
 * services and the stackup info service through it. Both are looked up again on every access
 * rather than cached.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using LayerStackManager.Services;

    using StackupManagerApi;

    public abstract class StackupEntityCorrectorBase
    {
        public StackupEntityCorrectorBase(IStackupDocumentInternal document)
        {
            Document = document;
        }

        protected IStackupDocumentInternal Document { get; }

        protected IStackupDocumentServicesProvider DocumentServices => Document.DocumentServices;

        protected IStackupInfoService StackupInfoService => DocumentServices.StackupInfoService;
    }
}
