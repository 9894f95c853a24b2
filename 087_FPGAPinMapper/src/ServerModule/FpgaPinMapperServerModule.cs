/*
 * Host server module for the pin mapper. It creates server documents, saves and loads
 * PinInfoDocument files through PinInfoDocumentSerializator, and answers lookups by path or by
 * document id. Lookups prefer documents open in the editor and fall back to files on disk, caching
 * what they load so that later id lookups can find it. It also registers the ShowPinMapper
 * command, which builds a model and shows the WPF view, and implements the model editor entry
 * points used for schematic implementations and library datafiles.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DXP;
using FPGA.PinMapper.Adapters;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.ModelBuilder;
using FPGA.PinMapper.PinInfoDataModel;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.Serialization;
using FPGA.PinMapper.ViewModel;
using FPGA.PinMapper.WpfView;
using Rt_MelnotroLibrary;
using RT_ClientServerInterface;
using Rt_EDMS;
using RT_IntegratedLibrary;
using Rt_Schematic;
using Rt_UnifiedDataModel;
using Rt_Util;
using RT_Workspace;
using Rt_PinInfo.Interfaces;
using TPaintScaleMode = rt_basic.TPaintScaleMode;

namespace FPGA.PinMapper.ServerModule
{
    /// <summary>
    /// Server module for the FpgaPinMapper
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FpgaPinMapperServerModule : DXP.ServerModule, IFpgaPinMapperServerModule, IModelEditor
    {
        /// <summary>
        /// Holds documents that were loaded from disk for lookups and are not owned by any open
        /// server document; GetDocumentDataByDocumentId searches here after the open documents.
        /// </summary>
        private readonly PinInfoDocumentCache dataCache = new PinInfoDocumentCache();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="client"></param>
        public FpgaPinMapperServerModule(IClient client) : base("FpgaPinMapper")
        {
        }

        /// <summary>
        /// Override this DXP will use to create a new instance of a Server Document.
        /// </summary>
        /// <param name="kind">The kind.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            var serverDocument = new ServerDocument.FpgaPinMapperServerDocument(this, kind, fileName);
            // Every new server document is announced with a broadcast notification that carries
            // the document.
            DxpHelper.BroadcastNotification(new DocumentNotification(36, serverDocument, null));
            return serverDocument;
        }

        /// <summary>
        /// A new serializer per call is enough because the serializer keeps no state between calls;
        /// kind is not passed on.
        /// </summary>
        public bool SaveData(PinInfoDocument data, string fileName, string kind)
        {
            var serializator = new PinInfoDocumentSerializator();
            return serializator.SaveDocument(data, fileName);
        }

        /// <summary>
        /// Throws InformationMessageException for unreadable or too-new files, and can return null
        /// when the archive has no data.json.
        /// </summary>
        public PinInfoDocument LoadData(string fileName)
        {
            var serializator = new PinInfoDocumentSerializator();
            return serializator.LoadDocument(fileName);
        }

        /// <summary>
        /// A linear scan over the open documents, comparing paths with StringHelper.SameText; the
        /// matching document is cast to IPinInfoServerDocument.
        /// </summary>
        private IPinInfoServerDocument GetServerDocumentByPath(string path)
        {
            for (var i = 0; i < DocumentCount; ++i)
            {
                var document = GetDocuments(i);
                var fileName = document.GetFileName();
                if (StringHelper.SameText(path, fileName))
                    return (IPinInfoServerDocument)document;
            }
            return null;
        }

        public IPinInfoDocument GetDocumentDataByPath(string argPath)
        {
            // An open document takes priority, so callers see its current in-memory state rather
            // than the file on disk.
            var serverDocument = GetServerDocumentByPath(argPath);
            if (serverDocument != null)
                return serverDocument.GetData();

            if (!File.Exists(argPath))
                return null;

            var data = LoadData(argPath);
            if (data == null)
                return null;

            // The loaded document is cached so that GetDocumentDataByDocumentId can later find it
            // even though no editor holds it. Load exceptions from LoadData are not caught here.
            dataCache.AddOrSet(data);
            return AdapterFactory.GetAdapter<IPinInfoDocument>(data);
        }

        public IPinInfoDocument GetDocumentDataByDocumentId(int argId)
        {
            for (var i = 0; i < DocumentCount; ++i)
            {
                // Each open document is asked for its data, and documents with no loaded data are
                // skipped.
                var document = ((IPinInfoServerDocument)GetDocuments(i)).GetData();
                if (document != null && document.GetDocumentId() == argId)
                    return document;
            }

            // Falls back to documents cached by GetDocumentDataByPath, and returns null when the
            // cache yields nothing.
            var data = this.dataCache[argId];
            return data == null ? null : AdapterFactory.GetAdapter<IPinInfoDocument>(data);
        }

        /// <summary>
        /// Registers commands for use.
        /// </summary>
        protected override void InitializeCommands()
        {
            ((DXP.CommandLauncher)CommandLauncher).RegisterCommand("ShowPinMapper", ShowPinMapperCommand, ShowPinMapperCommandState);
        }

        private void ShowPinMapperCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, 
            ref bool @checked,
            ref bool visible, 
            StringBuilder caption, 
            StringBuilder imageFile)
        {
            // The command is always offered as enabled and visible, and the other state outputs
            // are left unchanged.
            enabled = true;
            visible = true;
        }

        private void ShowPinMapperCommand(IServerDocumentView argServerDocumentView, 
            StringBuilder argParameters)
        {
            var server = SchHelper.GetServer();
            // Without a schematic server, the command does nothing.
            if (server == null)
                return;

            // Scrap compilation stays disabled while the model is built and the view is shown. The
            // finally block re-enables it on every exit, including the early return when no model
            // is built and any exception.
            server.DisableScrapCompile();
            try
            {
                var model = PinMapperModelFactory.BuildModel(argServerDocumentView, argParameters);
                if (model == null)
                    return;

                var viewModel = new PinMapperViewModel(model);
                WpfView.ViewLocator.ShowPinMapper(viewModel);
            }
            finally
            {
                server.EnableScrapCompile();
            }
        }

        public bool EditModel(ISch_Implementation sch_implementation, ISch_Component sch_component, TModelEditContext context)
        {
            if (sch_implementation == null)
                return false;

            if (sch_component == null)
                return false;

            // Only a single .PinInfo file can be picked; cancelling returns false and leaves the
            // implementation unchanged.
            var dialogService = new OpenFileDialogService
            {
                Filter = "Fpga Pin Info Model File (*.PinInfo)|*.PinInfo",
                FilterIndex = 1,
                Multiselect = false
            };
            if (!((IOpenFileDialogService)dialogService).ShowDialog())
                return false;

            var modelFullPath = ((IOpenFileDialogService)dialogService).GetFullFileName();
            // The chosen path becomes the implementation's data file; if that step fails, nothing
            // else is changed.
            if (!DataModelHelper.SetDataFile(sch_implementation, modelFullPath))
                return false;
            
            // When the component has exactly one FPGA pin info implementation, this one is made
            // current; with two or more, the current choice is left as it is.
            if (FpgaPinMapperHelper.GetFpgaPinInfoImplementations(sch_component).Count() == 1)
                sch_implementation.SetState_IsCurrent(true);

            return true;
        }


        public bool EditModel(IModel model, IDItemRevision itemRevision, IMelnotroLibrary melnotroLibrary)
        {
            throw new NotImplementedException(nameof(EditModel));
        }

        public IModelDatafile CreateDatafile(StringBuilder datafilePath)
        {
            var path = datafilePath.ToString();
            // An empty or missing path gives null, as does a file from which no document can be
            // obtained.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;

            var document = FpgaPinMapperHelper.GetPinInfoDocument(path);
            if (document == null)
                return null;

            // The datafile lists one entity per component, named by its key, in component index
            // order.
            var result = new ModelDatafile(path);
            var count = document.GetComponentInfoCount();
            for (var index = 0; index < count; ++index)
            {
                var component = document.GetComponentInfo(index);
                result.AddEntity(component.GetKey());
            }

            return result;
        }

        public void StartingLibraryCompile()
        {
        }

        public void FinishedLibraryCompile()
        {
        }

        public bool PrepareModel(IComponentImplementation model)
        {
            // A relative data file location at index 0 is rewritten as an absolute path built from
            // the owning document's path. Absolute or empty locations, or a missing owner path,
            // leave it unchanged.
            var datafilePath = model.DM_DatafileLocation(0);
            if (!string.IsNullOrEmpty(datafilePath) && !PathHelper.IsAbsolutePath(datafilePath))
            {
                var ownerDocumentPath = model.DM_OwnerDocumentFullPath();
                if (!string.IsNullOrEmpty(ownerDocumentPath))
                {
                    var fullPath = PathHelper.GetAbsolutePath(ownerDocumentPath, datafilePath);
                    model.DM_SetDatafileLocation(0, fullPath);
                }
            }

            // Success is reported whether or not the location was changed.
            return true;
        }

        public IServerModel CreateServerModel(IComponentImplementation model)
        {
            return null;
        }

        public IExternalForm GetExternalForm()
        {
            throw new NotImplementedException(nameof(GetExternalForm));
        }

        public void DrawModel(IExternalForm externalForm, StringBuilder modelName, StringBuilder datafilePath)
        {
            throw new NotImplementedException(nameof(DrawModel));
        }

        public string GetEntityParameters(string entityName, string datafilePath)
        {
            throw new NotImplementedException(nameof(GetEntityParameters));
        }

        public bool SetDefaultModelState(ISch_Implementation schModel, ISch_Component schComp, bool isLibrary)
        {
            throw new NotImplementedException(nameof(SetDefaultModelState));
        }

        public void CrossProbeEntity(string entityName, string datafilePath)
        {
            throw new NotImplementedException(nameof(CrossProbeEntity));
        }

        public void DrawModelToMetaFile(string fileName, string modelName, string datafilePath, TPaintColorMode paintColorMode,
            TPaintScaleMode paintScaleMode)
        {
            throw new NotImplementedException(nameof(DrawModelToMetaFile));
        }

        public bool DrawModel_FromModel(IExternalForm externalForm, IModel model)
        {
            throw new NotImplementedException(nameof(DrawModel_FromModel));
        }

        public bool DrawModel_FromSchImpl(IExternalForm externalForm, ISch_Component schComp, ISch_Implementation schImpl)
        {
            throw new NotImplementedException(nameof(DrawModel_FromSchImpl));
        }

        public bool EditModelMap(IULB_ItemRevision modelRevision, IEDMS_Vault vault, ISch_Component schComp, ref string mapAsString,
            ref string excludedParts)
        {
            throw new NotImplementedException(nameof(EditModelMap));
        }

        public bool DrawModel_FromStepFile(IExternalForm externalForm, string stepFilePath)
        {
            throw new NotImplementedException(nameof(DrawModel_FromStepFile));
        }
    }
}
