/*
 * Connects a stackup document to a PCB board. Loading rebuilds the stackup from board objects and
 * merges in the copy stored in the board's master stack; saving validates the document and exports
 * it back onto the board. A state id read from the master stack is recorded after each load, merge
 * and successful export. IsPcbStateModified compares the board's current id with that recorded
 * value to tell whether the board has changed since. Document names come from the board's file
 * name, and the PCB server is fetched lazily, only when an export needs it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RT_Edp = RT_ClientServerInterface; // was: Melnotro.EDP.Basic (the host client interfaces)
// using RT_PCB = Melnotro.PCB.Basic; (host interop namespace of this name is the global one)
// using PCBInterfaces = Melnotro.PCB.Interfaces; (host interop namespace of this name is the global one)
using Melnotro.LayerStackManager.Services;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    class PcbStackupDataProvider : FileStackupDocumentDataProvider, IPcbLsmSynchronizationDataProvider
    {
        private readonly bool isPcbLibrary;
        private readonly PcbLayerStackProviderManager providerManager;
        private readonly Lazy<RT_PCB.IPCB_ServerInterface> pcbServer;
        private ILayerStackManagerComponent component;
        private int lastPcbStateId;

        public PcbStackupDataProvider(
            RT_Edp.IClient dxpClient,
            PCBInterfaces.IPCB_Board4 pcbBoard,
            ILayerStackManagerComponent component,
            PcbLayerStackProviderManager providerManager,
            IStackupDocumentDataSerializer serializer,
            IInteractiveProcessFactory interactiveProcessFactory,
            ITypeMetadataProvider defaultLayerSchema,
            string filePath) : base(serializer, interactiveProcessFactory, false, false, filePath, null)
        {
            this.DxpClient = dxpClient;
            this.PcbBoard = pcbBoard;
            // A null board counts as not a library; the flag is read once, here.
            this.isPcbLibrary = pcbBoard?.GetState_IsLibrary() ?? false;
            this.DefaultLayerSchema = defaultLayerSchema;
            this.pcbServer = new Lazy<RT_PCB.IPCB_ServerInterface>(GetPcbServer);
            this.component = component;
            this.providerManager = providerManager;

            SetDocumentFileName(filePath);
        }

        protected override int GetMetricPrecision()
        {
            return PcbPrecisionProvider.MetricDigits;
        }

        protected override int GetImperialPrecision()
        {
            return PcbPrecisionProvider.ImperialDigits;
        }

        public override string UnitSystemDesignator
        {
            get
            {
                // Without a board the imperial unit is used, and the unit selects its display
                // string from the host's unit string table.
                var coordsDisplayUnit = PcbBoard?.GetState_DisplayUnit() ?? RT_PCB.TUnit.eImperial;
                return xPCBTypes.Consts.cUnitStrings[coordsDisplayUnit];
            }
        }

        public string PCBFileName
        {
            get
            {
                if(!string.IsNullOrEmpty(PcbBoard?.GetState_FileName()))
                {
                    return Path.GetFileName(PcbBoard.GetState_FileName());
                }
                return string.Empty;
            }
        }

        public override bool IsPcbLibrary
        {
            get
            {
                return this.isPcbLibrary;
            }
        }

        private RT_Edp.IClient DxpClient { get; }

        public PCBInterfaces.IPCB_Board4 PcbBoard { get; }

        private ITypeMetadataProvider DefaultLayerSchema { get; }

        private RT_PCB.IPCB_ServerInterface PcbServer
        {
            get { return this.pcbServer.Value; }
        }

        /// <summary>
        /// Returns null when there is no client. If the PCB server module is not loaded yet, it is
        /// started once and looked up again, and that lookup may still yield null.
        /// </summary>
        private RT_PCB.IPCB_ServerInterface GetPcbServer()
        {
            if(DxpClient == null)
            {
                return null;
            }

            var pcbServer = DxpClient.GetServerModuleByName("PCB") as RT_PCB.IPCB_ServerInterface;
            if (pcbServer == null)
            {
                DxpClient.StartServer("PCB");
                pcbServer = DxpClient.GetServerModuleByName("PCB") as RT_PCB.IPCB_ServerInterface;
            }

            return pcbServer;
        }

        /// <summary>
        /// filePath only decides whether to refresh; the new names are built from the board's file
        /// name, not from filePath.
        /// </summary>
        public override void SetDocumentFileName(string filePath)
        {
            if (filePath != this.DocumentFileName)
            {
                this.UpdateDocumentName();
            }
        }

        private void UpdateDocumentName()
        {
            if(this.PcbBoard == null)
            {
                return;
            }

            // For a board file Board.PcbDoc this gives Board.PcbDoc.pcbstackup and the display
            // name Board.PcbDoc [Stackup]. With no board file name, both start with an empty name.
            this.DocumentFileName = this.PCBFileName + ".pcbstackup";
            this.DocumentName = $"{this.PCBFileName} [Stackup]";
        }

        /// <summary>
        /// The returned document is the one rebuilt from board objects. If the board also carries
        /// embedded stackup data, that copy is merged into it. The copy is marked outdated when its
        /// version is set and differs from the current one. Without embedded data, the mapper fills
        /// in defaults. The finally block records the board state id and the document names even if
        /// an import throws.
        /// </summary>
        protected override IStackupDocumentData GetDocumentDataImpl()
        {
            try
            {
                var pcbBoardXmlImporter = new PcbXmlContainerStackupImporter(PcbBoard, Serializer);
                // The container importer returns null both when the board holds no embedded data
                // and when reading it fails, so a damaged copy is treated as absent.
                var stackupDocumentDataContainer = pcbBoardXmlImporter.Import();

                var importer = new PcbStackupImporter(this.PcbBoard, this.DefaultLayerSchema as ITypeMetadataSource);
                var stackupDocumentDataImported = importer.Import();

                var imported = this.component.CreateStackupDocument(new ReadOnlyStackupDocumentDataProvider(stackupDocumentDataImported));

                var mapper = new DocumentMapper();
                if(stackupDocumentDataContainer != null)
                {
                    var fromContainer = this.component.CreateStackupDocument(new ReadOnlyStackupDocumentDataProvider(stackupDocumentDataContainer));
                    if (stackupDocumentDataContainer.Version != null && stackupDocumentDataContainer.Version != Const.CurrentContextVersion)
                    {
                        this.IsDataOutdated = true;
                    }
                    mapper.Merge(imported, fromContainer);
                }
                else
                {
                    mapper.SetupDefaults(imported);
                }
                
                return imported;
            }
            finally
            {
                UpdateBoardStateId();
                UpdateDocumentName();
            }
        }

        public IEnumerable<ILayerSpanData> GetUsedViasFromDocument(ILayerStack layerStack)
        {
            var pcbStackupImporter = new PcbStackupImporter(this.PcbBoard, this.DefaultLayerSchema as ITypeMetadataSource);
            return pcbStackupImporter.ImportUsedVias(layerStack);
        }

        public bool IsPcbStateModified
        {
            get { return this.lastPcbStateId != this.GetBoardStateId(); }
        }

        /// <summary>
        /// Each master stack layer id string is turned into a Guid, which throws on an invalid
        /// string. Layers missing from the document's default stack are ignored. The first layer
        /// whose name differs returns true.
        /// </summary>
        public bool IsPcbLayerNamesModified(IStackupDocument stackupDocument)
        {
            var masterStackLayers = this.PcbBoard.GetMasterStackLayers<RT_PCB.IPCB_LayerObject2>()
                .Select(l => new { Id = l.Id().ToGuid(), Name = l.GetState_LayerName() }).ToArray();

            foreach (var layer in masterStackLayers)
            {
                ILayer docLayer;
                if(stackupDocument.Stackup.DefaultStack.Layers.TryGetByKey(layer.Id, out docLayer))
                {
                    if (docLayer.Name != layer.Name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the stackup from the board, merges the given document into that fresh copy and
        /// returns the copy. The state id is refreshed, so the board counts as unmodified
        /// afterwards.
        /// </summary>
        public IStackupDocumentData MergeChanges(IStackupDocument stackupDocument)
        {
            PcbStackupImporter importer = new PcbStackupImporter(this.PcbBoard, this.DefaultLayerSchema as ITypeMetadataSource);
            var pcbStackup = importer.Import();
            var documentPcbStackup = this.component.CreateStackupDocument(new ReadOnlyStackupDocumentDataProvider(pcbStackup));

            var mapper = new DocumentMapper();
            mapper.Merge(documentPcbStackup, stackupDocument);

            this.UpdateBoardStateId();

            return documentPcbStackup;
        }

        /// <summary>
        /// Looks for board regions on the multi-layer whose assigned layer stack id equals the
        /// stack id in braces, compared case-insensitively. Guid's default format has no braces, so
        /// they are added here. Without a board, or when no region matches, the base class decides.
        /// </summary>
        public override bool IsStackAssigned(Guid stackId)
        {
            if (this.PcbBoard == null)
            {
                return base.IsStackAssigned(stackId);
            }

            var iterate = this.PcbBoard.BoardIterator_Create();
            try
            {
                var objectSet = new RT_PCB.TObjectSet();
                objectSet.Set(RT_PCB.TObjectId.eRegionObject);
                iterate.AddFilter_ObjectSet(objectSet);
                var layerSet = new RT_PCB.TV6_LayerSet();
                layerSet.Set(RT_PCB.TV6_Layer.eV6_MultiLayer);
                iterate.AddFilter_LayerSet(ref layerSet);
                iterate.AddFilter_Method(RT_PCB.TIterationMethod.eProcessAll);

                for (var pcbObject = iterate.FirstPCBObject(); pcbObject != null; pcbObject = iterate.NextPCBObject())
                {
                    if (pcbObject is RT_PCB.IPCB_BoardRegion)
                    {
                        RT_PCB.IPCB_BoardRegion region = (RT_PCB.IPCB_BoardRegion)pcbObject;
                        if (("{" + stackId + "}").Equals(region.GetState_LayerStack().Id(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            finally
            {
                // Runs even on the early return from inside the loop, so the host iterator is
                // destroyed on every path that entered the try block.
                this.PcbBoard.BoardIterator_Destroy(ref iterate);
            }

            return base.IsStackAssigned(stackId);
        }

        /// <summary>
        /// Only the master stack's StateID is read, so IsPcbStateModified reflects just the changes
        /// that move that id.
        /// </summary>
        private int GetBoardStateId()
        {
            return this.PcbBoard.GetState_MasterStack().StateID();
        }

        public void UpdateBoardStateId()
        {
            this.lastPcbStateId = this.GetBoardStateId();
        }

        /// <summary>
        /// Requires data implementing IStackupDocumentInternal and throws ArgumentException
        /// otherwise.
        /// </summary>
        protected override void SaveDocumentDataImpl(IStackupDocumentData documentData)
        {
            var documentInternal = documentData as IStackupDocumentInternal;
            if(documentInternal == null)
            {
                throw new ArgumentException("documendData must implement IStackupDocumentInternal", nameof(documentData));
            }

            // remove provider that is created by pcb module for lsm integration
            providerManager.RemoveProvider(PcbBoard);

            var exporter = new PcbStackupExporter(this.PcbServer, this.PcbBoard, documentInternal, this.Serializer);

            // Validate my export pcb errors. Before save process
            var exportValidateResult = exporter.ValidateExportErrors();
            // On validation errors the user is shown the error list, if the factory returns a
            // process, and nothing is exported. The recorded state id is left unchanged.
            if (exportValidateResult.HasErrors)
            {
                var warnReg = new MessageProcessContext("Export Error", $"Can't export to PCB because of existing stack errors : \n{exportValidateResult}", MessageType.Error);
                var process = this.InteractiveProcessFactory.CreateFor(warnReg);
                process?.Run();
                return;
            }

            exporter.Export();
            // Makes the board as exported the baseline that IsPcbStateModified compares later
            // state ids against.
            this.UpdateBoardStateId();
        }
    }
}
