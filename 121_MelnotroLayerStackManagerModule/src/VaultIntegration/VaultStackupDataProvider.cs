/*
 * A stackup data provider that reads and writes document data through the vault. Reading goes
 * through VaultStackupImporter, which also names the document after the vault item's display name.
 * Saving goes through VaultStackupExporter under the current file name. Both get the module and
 * the serializer this provider was built with.
 */
using System.IO;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Services;
using Rt_LayerStackCore;

namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    internal class VaultStackupDataProvider : StackupDocumentDataProviderBase
    {
        public VaultStackupDataProvider(LayerStackManagerDxpModule dxpModule, IStackupDocumentDataSerializer serializer, IInteractiveProcessFactory interactiveProcessFactory,
            bool isReadOnly, bool createNewDocument) : base(serializer, interactiveProcessFactory, isReadOnly, createNewDocument)
        {
            this.DxpModule = dxpModule;
        }

        private LayerStackManagerDxpModule DxpModule { get; }

        /// <summary>
        /// The reference comes back through an out parameter. When it is null the document keeps
        /// its current name and file name.
        /// </summary>
        protected override IStackupDocumentData GetDocumentDataImpl()
        {
            var vaultImporter = new VaultStackupImporter(DxpModule, this.Serializer);
            VaultDocumentReference docReference;
            var documentData = vaultImporter.Import(out docReference);
            if (docReference != null)
            {
                // Path.ChangeExtension adds the default stackup extension, or replaces whatever
                // follows the last dot in the display name. For example, "Main.v2" would lose
                // ".v2".
                this.DocumentFileName = Path.ChangeExtension(docReference.DisplayName, StackupDocumentFormats.Default.DefaultFileExtension);
                this.DocumentName = docReference.DisplayName;
            }
            return documentData;
        }

        protected override void SaveDocumentDataImpl(IStackupDocumentData documentData)
        {
            var vaultExporter = new VaultStackupExporter(DxpModule, this.Serializer);
            // Only the file name part is passed, so any directory in DocumentFileName is dropped.
            vaultExporter.Export(Path.GetFileName(this.DocumentFileName), documentData);
        }
    }
}
