using LayerStackManager.Abstractions.Models;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers.Models;
using Rt_LayerStackManager.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.Implementation;
using PCBInterfaces;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    // The host's layer stack interfaces (this namespace's own ILayerStack* types would otherwise be taken).
    using ILayerStackInfo = Rt_LayerStackManager.Interfaces.ILayerStackInfo;

    /// <summary>
    /// <see cref="PcbLayerStackProvider"/> class is responsible for retrieving information about pcb layerstacks and passing it to commands controllers.
    /// </summary>
    public class PcbLayerStackProvider : ILayerStackProvider
    {
        private readonly List<ILayerStackInfo> layerStacks = new List<ILayerStackInfo>();
        private PcbLayerStackInfo defaultStack;

        /// <summary>
        /// Builds the stack list once: saved stack settings from the board's XML container, if
        /// present, are merged into the stack data read from the board itself.
        /// </summary>
        public void Initialize(IPCB_Board4 board)
        {
            var diContainer = new SimpleInjectionContainer();
            // Serializers must be registered before the serializer below is built from this
            // container.
            ConfigureDependencies(diContainer);


            var serializer = new StackupDocumentDataSerializer(diContainer);
            ITypeMetadataSource typeMetadataSource = new SimpleTypeMetadataSource();

            // Import state of the document if any
            var xmlDocumentDataImporter = new PcbXmlContainerStackupImporter(board, serializer);
            // Null when the board has no saved stack settings or they are not StackupDocumentData;
            // that case takes the defaults branch.
            var xmlDocumentData = xmlDocumentDataImporter.Import() as StackupDocumentData;

            var pcbStackupImporter = new PcbStackupImporter(board, typeMetadataSource);
            PcbToLsmStackupMapping pcbToLsmMapping;
            StackupDocumentData pcbDocumentData = pcbStackupImporter.Import(default(ImportSettings), out pcbToLsmMapping) as StackupDocumentData;

            var mapper = new SimpleDocumentMapper();
            // Saved settings override board values, but defaults are applied only when no saved
            // settings exist, so older designs get copper orientation filled in.
            if (xmlDocumentData != null)
            {
                mapper.Merge(pcbDocumentData, xmlDocumentData);
            }
            else
            {
                mapper.SetupDefaults(pcbDocumentData);
            }

            // Set default stack
            defaultStack = new PcbLayerStackInfo(pcbDocumentData.Stackup.Stacks.FirstOrDefault(), pcbToLsmMapping);
            layerStacks.Add(defaultStack);

            // Every other stack inherits properties it lacks from the default stack, so the
            // default must be built first.
            foreach (var stack in pcbDocumentData.Stackup.Stacks.Skip(1))
            {
                layerStacks.Add(new PcbLayerStackInfo(stack, pcbToLsmMapping, defaultStack));
            }
        }

        private void ConfigureDependencies(IDIContainer container)
        {
            // register own serializers
            DataSerializerConfig.SetupSerializers(container);
        }

        #region ILayerStackProvider implementing


        /// <summary>
        /// Implementation of ILayerStackProvider::GetDefaultStack method.
        /// </summary>
        /// <returns></returns>
        public ILayerStackInfo GetDefaultStack()
        {
            return defaultStack;
        }

        /// <summary>
        /// Implementation of ILayerStackProvider::GetLayerStacksCount method.
        /// </summary>
        /// <returns>Amount of existing pcb layerstacks.</returns>
        public int GetLayerStacksCount()
        {
            return layerStacks.Count;
        }

        /// <summary>
        /// Implementation of ILayerStackProvider::GetLayerStackInfo method.
        /// </summary>
        /// <param name="position">Layerstack index (read about indexing rule in ILayerStackProvider).</param>
        /// <returns><see cref="Rt_LayerStackManager.Interfaces.ILayerStackInfo"/> that correspond to layerstack specified by selected index or null, if the layerstack with the specified index does not exist.</returns>
        public ILayerStackInfo GetLayerStackInfo(int position)
        {
            // Out-of-range positions give null rather than throwing.
            if (position < 0 || position >= layerStacks.Count)
            {
                return null;
            }
            return layerStacks[position];
        }
        #endregion
    }
}
