/*
 * Runs the layer stack manager as a COM-visible server module inside the host design environment.
 * It creates stand-alone and PCB-linked layer stack documents, and it lets the host's PCB editor
 * fetch layer stack providers and painter views through ILayerStackManager. It tracks host
 * document notifications so that each PCB-linked stackup document follows its board through
 * activation, renaming, showing and destruction. Menu commands are registered once. Most of them
 * are forwarded by name to the ICommandProxyManager or IUndoRedoManager resolved from the active
 * editor view's container, so a view that is not a layer stack editor leaves them disabled, hidden
 * or inert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.ExtensibleLibraries.Abstractions.Dto;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Module.Component;
using Melnotro.LayerStackManager.Module.DxpIntegration;
using Melnotro.LayerStackManager.Module.DxpIntegration.Notifications;
using Melnotro.LayerStackManager.Module.DxpSettings.OptionsPage;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using Melnotro.LayerStackManager.Module.Sdk;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.MaterialLibrary.Abstractions.Models;
using DXP;
using DXO;
using DXOInterfaces;
using PCB;
using PCBInterfaces;
using RT_ClientServerInterface;
using Rt_EDesignData;
using Rt_EDMS;
using Rt_LayerStackManager.Interfaces;
using RT_PCB;

namespace Melnotro.LayerStackManager.Module
{
    // The host's layer stack interfaces (this namespace's own ILayerStack* types would otherwise be taken).
    using ILayerStackManager = Rt_LayerStackManager.Interfaces.ILayerStackManager;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class LayerStackManagerDxpModule : ServerModule, ILayerStackManager, ILayerStackManagerDxpModule
    {
        #region Class Fields - Constants and static

        /// <summary>
        /// Passed to the base ServerModule as the module's server name.
        /// </summary>
        public const string ServerName = "LayerStackManager";

        /// <summary>
        /// Key under which RegisterOptionsPages registers the settings page creator.
        /// </summary>
        private const string LayerStackManagerSettingsOptionsPageName = "LayerStackManagerSettingsOptionsPage";

        /// <summary>
        /// Settings sections, each a (module, path) pair, that the options data manager exports and
        /// imports together. The first group covers module-level view models and the editor tabs,
        /// and the second covers the per-tab grids of the UI module.
        /// </summary>
        private static readonly SettingsSectionId[] settingsToExportImport = new[]
        {
            new SettingsSectionId("LayerStackManagerModule", "/DocumentSettingsDialogViewModel"),
            new SettingsSectionId("LayerStackManagerModule", "/LayerStackVisualizerViewModel"),
            new SettingsSectionId("LayerStackManagerModule", "/LsmPcbDocumentEditor"),
            new SettingsSectionId("LayerStackManagerModule", "/LsmPcbDocumentEditor/DrillSpans"),
            new SettingsSectionId("LayerStackManagerModule", "/LsmPcbDocumentEditor/Impedance"),
            new SettingsSectionId("LayerStackManagerModule", "/LsmPcbDocumentEditor/Stackup"),
            new SettingsSectionId("LayerStackManagerModule", "/LsmPcbDocumentEditor/ViaSpans"),
            new SettingsSectionId("LayerStackManagerModule", "/{14287296-99C7-48D9-B658-BB33616C029D}/{6D4841BF-863E-409C-B969-FF8AA7755C3F}"),
            new SettingsSectionId("LayerStackManagerUI", "/LsmPcbDocumentEditor/DrillSpans/DrillSpansGrid"),
            new SettingsSectionId("LayerStackManagerUI", "/LsmPcbDocumentEditor/Impedance/ImpedanceGrid"),
            new SettingsSectionId("LayerStackManagerUI", "/LsmPcbDocumentEditor/Stackup/StackupGrid"),
            new SettingsSectionId("LayerStackManagerUI", "/LsmPcbDocumentEditor/ViaSpans/ViaSpansGrid")
        };

        #endregion

        #region Class Fields - Other

        /// <summary>
        /// Created on first read of LsmModuleComponent and reused afterwards, so every document and
        /// command shares one component container.
        /// </summary>
        private LayerStackManagerModuleComponent lsmModuleComponent;
        /// <summary>
        /// Created on first read of ProviderManager. The same instance is handed to every
        /// LsmPcbDocument and LayerStackDocument and answers the provider requests made through
        /// ILayerStackManager.
        /// </summary>
        private PcbLayerStackProviderManager providerManager;
        /// <summary>
        /// Filled on first read of DxpServerManager from EDP.Utils and reused afterwards.
        /// </summary>
        private IEDMS_DXPServerManager dxpServerManager;

        #endregion

        #region Class Constructors

        /// <summary>
        /// The client is stored only. Documents, commands and options pages are built later, when
        /// the host calls the overridden hooks.
        /// </summary>
        public LayerStackManagerDxpModule(IClient client)
            : base(ServerName)
        {
            Client = client;
        }

        #endregion

        #region Properties - Public

        /// <summary>
        /// Host client used to show documents, reach the options manager and, when it is an
        /// IProcessLauncher, send process messages.
        /// </summary>
        public IClient Client { get; }
        /// <summary>
        /// Null when no server manager is available, because the null-conditional call is skipped
        /// then.
        /// </summary>
        internal IEDMS_Vault DefaultVault => DxpServerManager?.GetEnterpriseVault();

        /// <summary>
        /// Lazy initialisation: the first access passes this module to the component, and later
        /// accesses return the same instance.
        /// </summary>
        internal LayerStackManagerModuleComponent LsmModuleComponent => lsmModuleComponent ?? (lsmModuleComponent = new LayerStackManagerModuleComponent(this));

        #endregion

        #region Properties - Protected

        /// <summary>
        /// Asked for at most once while it stays non-null. If the helper returns null, the next
        /// access asks again.
        /// </summary>
        protected IEDMS_DXPServerManager DxpServerManager => dxpServerManager ?? (dxpServerManager = EDP.Utils.GetDXPServerManager());

        internal PcbLayerStackProviderManager ProviderManager => providerManager ?? (providerManager = new PcbLayerStackProviderManager());

        #endregion

        #region Other methods

        /// <summary>
        /// Factory the base module calls to build a document of a given kind. "LsmDoc" and
        /// "LsmDocX" produce a plain LsmDocument, "LsmPcbDoc" produces a PCB-bound document that
        /// shares ProviderManager, and any other kind throws.
        /// </summary>
        protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            LsmDocumentBase document;

            switch (argKind)
            {
                case "LsmDoc":
                case "LsmDocX":
                    document = new LsmDocument(this, argKind, argFileName);
                    break;

                case "LsmPcbDoc":
                    document = new LsmPcbDocument(this, ProviderManager, argKind, argFileName);
                    break;

                default:
                    throw new Exception("Unknown document kind: " + argKind);
            }

            // Initialize runs before the document is added to the workspace, so the workspace
            // never receives a document that is only half set up.
            document.Initialize();

            (document as ILayerStackServerDocumentHelper)?.AddToDxpWorkspace();

            return document;
        }

        /// <summary>
        /// Tears down in order: the base module first releases the document, then it is taken out
        /// of the workspace, and disposal comes last so the workspace removal still acts on a live
        /// object.
        /// </summary>
        public override void DestroyDocument(IServerDocument argDocument)
        {
            base.DestroyDocument(argDocument);

            (argDocument as ILayerStackServerDocumentHelper)?.RemoveDocumentFromWorkspace();
            (argDocument as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Linear scan over the open documents for the LsmPcbDocument whose PcbFileName equals the
        /// given path, ignoring case, so "Board.PcbDoc" and "BOARD.PCBDOC" match. Other document
        /// kinds are skipped, and null is returned when nothing matches.
        /// </summary>
        public IServerDocument GetDocumentByPcbFileName(string pcbFileName)
        {
            for (var i = 0; i < DocumentCount; i++)
            {
                var d = GetDocuments(i) as LsmPcbDocument;
                if (d != null && string.Equals(d.PcbFileName, pcbFileName, StringComparison.OrdinalIgnoreCase))
                {
                    return d;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the stackup document bound to a PCB document by comparing the object addresses of
        /// the two boards, which tests object identity rather than file names. A document that is
        /// not a PCB document, or has no board, yields null at once.
        /// </summary>
        public LsmPcbDocument GetChildLsmDocument(IServerDocument pcbDocument)
        {
            var board = (pcbDocument as IPCBDocumentInterface)?.GetIBoard();

            if (board == null)
            {
                return null;
            }

            for (var i = 0; i < DocumentCount; i++)
            {
                var lsmPcbDocument = GetDocuments(i) as LsmPcbDocument;

                // For documents that are not LsmPcbDocument the cast result is null, the lifted
                // comparison with the board address is false, and the loop moves on.
                if (((ILayerStackServerDocumentHelper)lsmPcbDocument)?.GetBoard()?.I_ObjectAddress() == board.I_ObjectAddress())
                {
                    return lsmPcbDocument;
                }
            }

            return null;
        }

        /// <summary>
        /// Only document notifications are handled. The code decides whether a stackup document was
        /// itself activated, or whether a PCB document changed in a way its child stackup document
        /// must follow.
        /// </summary>
        public override void ReceiveNotification(INotification notification)
        {
            var docNotification = notification as IDocumentNotification;

            if (docNotification == null)
            {
                return;
            }

            var code = docNotification.GetCode();
            IServerDocument document = docNotification.GetServerDocument();

            switch (code)
            {
                // Activation of a stackup document tells UI listeners about its unit system and
                // its document id before any one-time or synchronisation work runs.
                case DocumentCh.DOCUMENT_ACTIVATED:
                    var documentBase = document as LsmDocumentBase;
                    if (documentBase != null)
                    {
                        var messenger = LsmModuleComponent?.ComponentContainer.TryResolve<IMessenger>();

                        messenger?.Send(new UnitSystemChangedMessage(documentBase?.StackupDocument));

                        var documentId = ((IStackupDocumentData)documentBase.StackupDocument)?.DocumentId;

                        if (documentId.HasValue && messenger != null)
                        {
                            messenger.Send(new ActiveDocumentChanged(this, documentId.Value));
                        }

                        // The first activation only opens the properties panel and then returns.
                        // Synchronisation from the PCB is attempted only on later activations.
                        if (!documentBase.ActivatedAtLeastOnce)
                        {
                            DisplayPropertiesPanel(documentBase.GetEditorView());

                            documentBase.ActivatedAtLeastOnce = true;
                            return;
                        }

                        var lsmPcbDocument = documentBase as LsmPcbDocument;

                        // Checking IsSynchronizationWithPcbNeeded first means pulling data from
                        // the PCB happens only when the document reports that it is stale. Plain
                        // LsmDocument instances are skipped through the null-conditional.
                        if (lsmPcbDocument?.IsSynchronizationWithPcbNeeded() == true)
                        {
                            lsmPcbDocument.SynchronizeDataFromPcb();
                        }
                    }

                    break;

                // A renamed PCB document moves its child stackup document to the path that
                // GetStackupFilePath derives from the new PCB file name, so the two files stay
                // paired.
                case DocumentCh.DOCUMENT_FILE_NAME:
                {
                    var lsmPcbDocument = GetChildLsmDocument(document);

                    if (lsmPcbDocument != null)
                    {
                        var stackupFilePath = LsmPcbDocument.GetStackupFilePath(document.GetFileName());
                        lsmPcbDocument.SetFileName(stackupFilePath);
                    }

                    break;
                }

                // When a PCB document is destroyed, its child stackup document is removed from the
                // workspace here. Disposal of the child is left to DestroyDocument.
                case DocumentCh.DOCUMENT_DESTROYED:
                    GetChildLsmDocument(document)?.RemoveDocumentFromWorkspace();

                    break;

                // Showing a PCB document adds its child stackup document back to the workspace, if
                // the PCB has one.
                case DocumentCh.DOCUMENT_SHOW:
                {
                    var lsmPcbDocument = GetChildLsmDocument(document);

                    if (lsmPcbDocument == null)
                    {
                        break;
                    }

                    lsmPcbDocument.AddToDxpWorkspace();

                    break;
                }
            }
        }

        /// <summary>
        /// Asks the host, through a process message, to show the interactive properties panel for
        /// the given view without moving focus to it. Nothing is sent when Client does not
        /// implement IProcessLauncher.
        /// </summary>
        private void DisplayPropertiesPanel(IServerDocumentView view)
        {
            var message = new StringBuilder("InteractiveProperties:DisplayInteractivePropertiesPanel");
            var parameter = new StringBuilder("Action=Show|SetFocus=False");
            (Client as IProcessLauncher)?.SendMessage(message, parameter, 10000, view);
        }

        #endregion

        #region ILayerStackManager interface methods

        /// <summary>
        /// The MarshalAs attributes return these objects to COM callers as interface pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerStackDocument ILayerStackManager.CreateDocument()
        {
            // Each call builds a new document object around the shared component and provider
            // manager.
            return new LayerStackDocument(LsmModuleComponent, ProviderManager);
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackupDocumentPainterView ILayerStackManager.CreateLayerStackPainterView()
        {
            return new LayerStackPainterView(new LayerStackPainterForm());
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public ILayerStackProvider GetLayerStackProvider(IPCB_Board board)
        {
            // Provider lookup is delegated to the shared manager, keyed by board.
            return ProviderManager.GetProvider(board);
        }

        public void RemoveLayerStackProvider(IPCB_Board board)
        {
            ProviderManager.RemoveProvider(board);
        }

        #endregion

        #region ILayerStackManagerDxpModule interface methods

        /// <summary>
        /// The base pages are registered first. The lambda defers building the page, and a fresh
        /// data manager, until the host asks for the page.
        /// </summary>
        protected override void RegisterOptionsPages()
        {
            base.RegisterOptionsPages();

            RegisterOptionsPageCreator(LayerStackManagerSettingsOptionsPageName, () => new LayerStackManagerSettingDxpOptionsPage(GetLayerStackManagerSettingsDataManager()));
        }

        /// <summary>
        /// Builds a data manager for the module's settings from the export list, the client's
        /// options manager and the ISettingsDataSource in the component container. Resolve is used
        /// here, not TryResolve.
        /// </summary>
        public IOptionsFormDataManager GetLayerStackManagerSettingsDataManager()
        {
            return new LayerStackManagerSettingDxpOptionsFormDataManager(
                ModuleName,
                settingsToExportImport,
                Client.GetOptionsManager(),
                LsmModuleComponent.ComponentContainer.Resolve<ISettingsDataSource>());
        }

        #endregion

        #region Command menu

        /// <summary>
        /// Binds each host command name to an execute handler and a state handler. The state
        /// handler receives its flags by ref, and the host reads them to set the menu item's
        /// enabled, checked and visible state and its caption.
        /// </summary>
        protected override void InitializeCommands()
        {
            var launcher = (CommandLauncher)CommandLauncher;

            launcher.RegisterCommand("CreateNewDocument", CreateNewDocumentCommand, CreateNewDocumentCommandState);
            launcher.RegisterCommand("OpenPcbLayerStack", OpenPcbLayerStackCommand, OpenPcbLayerStackCommandState);

            launcher.RegisterCommand("Undo", UndoCommand, UndoCommandState);
            launcher.RegisterCommand("Redo", RedoCommand, RedoCommandState);

            launcher.RegisterCommand("Export", ExportCommand, ExportCommandState);
            launcher.RegisterCommand("EditTableSettings", EditTableSettingsCommand, EditTableSettingsCommandState);
            launcher.RegisterCommand("ShowVisualizer", ShowVisualizerCommand, ShowVisualizerCommandState);
            launcher.RegisterCommand("ShowMaterialLibrary", ShowMaterialLibraryCommand, ShowMaterialLibraryCommandState);

            launcher.RegisterCommand("LayerUp", LayerUpCommand, LayerUpCommandState);
            launcher.RegisterCommand("LayerDown", LayerDownCommand, LayerDownCommandState);
            launcher.RegisterCommand("LayerAdd", LayerAddCommand, LayerAddCommandState);
            launcher.RegisterCommand("LayerDelete", LayerDeleteCommand, LayerDeleteCommandState);

            launcher.RegisterCommand("Save", SaveCommand, SaveCommandState);
            launcher.RegisterCommand("SaveCopyToFile", SaveCopyToFileCommand, SaveCopyToFileCommandState);
            launcher.RegisterCommand("SaveCopyToVault", SaveCopyToVaultCommand, SaveCopyToVaultCommandState);

            launcher.RegisterCommand("LoadTemplateFromFile", LoadTemplateFromFileCommand, LoadTemplateFromFileCommandState);
            launcher.RegisterCommand("LoadTemplateFromVault", LoadTemplateFromVaultCommand, LoadTemplateFromVaultCommandState);

            launcher.RegisterCommand("OpenPreset", OpenPresetCommand, OpenPresetCommandState);

            launcher.RegisterCommand("EnableFeature", EnableFeatureCommand, EnableFeatureCommandState);

            launcher.RegisterCommand("SwitchMeasurement", SwitchMeasurementCommand, SwitchMeasurementCommandState);
            launcher.RegisterCommand("ToggleMeasurement", ToggleMeasurementCommand, ToggleMeasurementCommandState);
            launcher.RegisterCommand("LinkDocumentToReleaseVault", LinkDocumentToReleaseVaultCommand, LinkDocumentToReleaseVaultCommandState);

            launcher.RegisterCommand("CreateViaTypesFromUsedVias", CreateViaTypesFromUsedViasCommand, CreateViaTypesFromUsedViasCommandState);
        }

        /// <summary>
        /// Shows the item only when the editor's proxy can run its command, which has a different
        /// internal name. With no proxy, visible becomes false.
        /// </summary>
        private void CreateViaTypesFromUsedViasCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible,
            StringBuilder caption, StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            visible = commandProxy?.CanExecuteCommand("CreateViaTypesFromViasCommand") ?? false;
        }

        private void CreateViaTypesFromUsedViasCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("CreateViaTypesFromViasCommand");
        }

        /// <summary>
        /// Cycles measurement units: the first unit whose "activated" check returns true is taken
        /// as current, and the next index is executed, wrapping to the start. Example with three
        /// units and unit 1 active: next is 2. With unit 2 active, next is 0. With none active,
        /// current defaults to 0, so unit 1 is chosen.
        /// </summary>
        private void ToggleMeasurementCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            // The proxy's command state is a dictionary whose "names" entry lists unit captions
            // and whose "activated" entry holds a matching list of checks. Both are read by
            // position.
            var commandState = (Dictionary<string, object>) commandProxy?.GetCommandState("ChangeMeasurementUnits");

            if (commandState != null)
            {
                var count = ((List<string>) commandState["names"]).Count;
                var activatedList = (List<Func<bool>>) commandState["activated"];

                var currentIndex = 0;
                for (var i = 0; i < count; i++)
                {
                    if (activatedList[i]())
                    {
                        currentIndex = i;
                        break;
                    }
                }

                var nextIndex = currentIndex + 1;

                if (nextIndex > count - 1)
                {
                    nextIndex = 0;
                }

                commandProxy.ExecuteCommand("ChangeMeasurementUnits", nextIndex);
            }
        }

        /// <summary>
        /// Always enabled. An invalid context is handled inside the execute handler, because it
        /// does nothing when no command state is available.
        /// </summary>
        private void ToggleMeasurementCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            enabled = true;
        }

        /// <summary>
        /// No flag is assigned, so the host keeps whatever values it passed in.
        /// </summary>
        private void LinkDocumentToReleaseVaultCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
        }

        /// <summary>
        /// Only free binary documents are linked. The vault, item and revision GUIDs are read from
        /// the "|"-separated parameters and written to the document, and a missing parameter is
        /// passed on as null.
        /// </summary>
        private void LinkDocumentToReleaseVaultCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            if (argcontext.GetOwnerDocument() is IFreeBinaryDocument documentToLink)
            {
                var args = argparameters.ToString();

                var vaultGuid = GetParameterValue("VaultGUID", args);
                var itemGuid = GetParameterValue("ItemGUID", args);
                var revisionGuid = GetParameterValue("RevisionGUID", args);

                documentToLink.SetVaultGUID(vaultGuid);
                documentToLink.SetItemGUID(itemGuid);
                documentToLink.SetRevisionGUID(revisionGuid);
            }
        }

        /// <summary>
        /// Executes the unit change for the index given in the "Index" parameter, for example
        /// "Index=1". The parse happens before the proxy is looked up.
        /// </summary>
        private void SwitchMeasurementCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var index = int.Parse(GetParameterValue("Index", argparameters.ToString()));

            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("ChangeMeasurementUnits", index);
        }

        /// <summary>
        /// Builds one menu entry per unit. The "Index" parameter picks the entry, an unparsable or
        /// too large index hides it, and otherwise the caption is replaced with the unit name and
        /// the item is checked when that unit is active.
        /// </summary>
        private void SwitchMeasurementCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);
            var commandState = (Dictionary<string, object>) commandProxy?.GetCommandState("ChangeMeasurementUnits");

            if (commandState != null)
            {
                int index;

                if (!int.TryParse(GetParameterValue("Index", argparameters.ToString()), out index))
                {
                    visible = false;
                }
                else
                {
                    var measurementNames = (List<string>) commandState["names"];

                    if (index >= measurementNames.Count)
                    {
                        visible = false;
                    }
                    else
                    {
                        var activatedList = (List<Func<bool>>) commandState["activated"];

                        @checked = index >= measurementNames.Count || activatedList[index]();
                        // Enablement comes from the proxy for this specific index, so a unit the
                        // current document cannot switch to is greyed out but still listed.
                        enabled = commandProxy.CanExecuteCommand("ChangeMeasurementUnits", index);

                        caption.Clear();
                        caption.Append(measurementNames[index]);
                    }
                }
            }
            else
            {
                visible = false;
            }
        }

        /// <summary>
        /// Same per-index pattern as SwitchMeasurementCommandState, for features. Here
        /// CanExecuteCommand drives visibility instead of enablement, so a feature that cannot be
        /// toggled is hidden rather than greyed out.
        /// </summary>
        private void EnableFeatureCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);
            var commandState = (Dictionary<string, object>) commandProxy?.GetCommandState("EnableFeature");

            if (commandState != null)
            {
                int index;

                if (!int.TryParse(GetParameterValue("Index", argparameters.ToString()), out index))
                {
                    visible = false;
                }
                else
                {
                    var featureNames = (List<string>) commandState["names"];

                    if (index >= featureNames.Count)
                    {
                        visible = false;
                    }
                    else
                    {
                        var activatedList = (List<Func<bool>>) commandState["activated"];

                        @checked = index >= featureNames.Count || activatedList[index]();
                        visible = commandProxy.CanExecuteCommand("EnableFeature", index);

                        caption.Clear();
                        caption.Append(featureNames[index]);
                    }
                }
            }
            else
            {
                visible = false;
            }
        }

        private void EnableFeatureCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var index = int.Parse(GetParameterValue("Index", argparameters.ToString()));

            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("EnableFeature", index);
        }

        /// <summary>
        /// Per-index entry for adding a layer. The caption is the name at that index in the proxy's
        /// "names" list, and enablement comes from CanExecuteCommand for that index. This state has
        /// no checked handling.
        /// </summary>
        private void LayerAddCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);
            var commandNames = (Dictionary<string, object>) commandProxy?.GetCommandState("LayerAdd");

            if (commandNames != null)
            {
                var commandIndex = GetParameterValue("Index", argparameters.ToString());
                int index;

                if (!int.TryParse(commandIndex, out index))
                {
                    visible = false;
                    return;
                }

                var layerNames = (List<string>) commandNames["names"];
                var isLayerThere = index < layerNames.Count;

                if (!isLayerThere)
                {
                    visible = false;
                }
                else
                {
                    enabled = commandProxy.CanExecuteCommand("LayerAdd", index);

                    caption.Clear();
                    caption.Append(((List<string>) commandNames["names"])[index]);
                }
            }
            else
            {
                visible = false;
            }
        }

        private void LayerAddCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            // The execute handler re-reads the index from the same "Index" parameter the state
            // handler used, so the caption and the action refer to the same list entry.
            var index = int.Parse(GetParameterValue("Index", argparameters.ToString()));

            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("LayerAdd", index);
        }

        /// <summary>
        /// Per-index entry for presets, following the LayerAdd pattern against the proxy's
        /// "OpenPresetCommand" state and command.
        /// </summary>
        private void OpenPresetCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);
            var commandNames = (Dictionary<string, object>) commandProxy?.GetCommandState("OpenPresetCommand");

            if (commandNames != null)
            {
                var commandIndex = GetParameterValue("Index", argparameters.ToString());
                int index;

                if (!int.TryParse(commandIndex, out index))
                {
                    visible = false;
                    return;
                }

                var presetNames = (List<string>) commandNames["names"];
                var isPresetThere = index < presetNames.Count;

                if (!isPresetThere)
                {
                    visible = false;
                }
                else
                {
                    enabled = commandProxy.CanExecuteCommand("OpenPresetCommand", index);

                    caption.Clear();
                    caption.Append(((List<string>) commandNames["names"])[index]);
                }
            }
            else
            {
                visible = false;
            }
        }

        private void OpenPresetCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var index = int.Parse(GetParameterValue("Index", argparameters.ToString()));

            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("OpenPresetCommand", index);
        }

        /// <summary>
        /// Returns the value of the first "|"-separated entry that begins with paramName, taking
        /// the text after its first "=". With "Index=2|Mode=x" and "Index" the result is "2". The
        /// result is null when no entry begins with the name or the entry has no "=".
        /// </summary>
        private string GetParameterValue(string paramName, string sourceParams)
        {
            var paramString = sourceParams.Split('|').FirstOrDefault(x => x.StartsWith(paramName));

            if (paramString == null)
            {
                return null;
            }

            var splitParamArr = paramString.Split('=');

            return splitParamArr.Length < 2 ? null : splitParamArr[1];
        }

        /// <summary>
        /// The host's template commands map to the proxy's OpenFromVault and OpenFromFile commands,
        /// and the save-copy commands map to SaveToVault and SaveToFile.
        /// </summary>
        private void LoadTemplateFromVaultCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible,
            StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("OpenFromVault") ?? false;
        }

        private void LoadTemplateFromVaultCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("OpenFromVault");
        }

        private void LoadTemplateFromFileCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible,
            StringBuilder caption, StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("OpenFromFile") ?? false;
        }

        private void LoadTemplateFromFileCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("OpenFromFile");
        }

        private void SaveCopyToVaultCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("SaveToVault") ?? false;
        }

        private void SaveCopyToVaultCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("SaveToVault");
        }

        private void SaveCopyToFileCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("SaveToFile") ?? false;
        }

        private void SaveCopyToFileCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("SaveToFile");
        }

        /// <summary>
        /// Save, layer move, add and delete, table settings and material library all forward to the
        /// proxy under the same or a near name. In each case a missing proxy leaves the state false
        /// and makes execution a no-op.
        /// </summary>
        private void SaveCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("Save");
        }

        private void SaveCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("Save") ?? false;
        }

        private void LayerDeleteCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("LayerDelete") ?? false;
        }

        private void LayerDeleteCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("LayerDelete");
        }

        private void LayerDownCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("LayerDown") ?? false;
        }

        private void LayerDownCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("LayerDown");
        }

        private void LayerUpCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("LayerUp") ?? false;
        }

        private void LayerUpCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("LayerUp");
        }

        /// <summary>
        /// For the material library, the proxy check drives visibility, not enablement.
        /// </summary>
        private void ShowMaterialLibraryCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            visible = commandProxy?.CanExecuteCommand("OpenMaterialLibrary") ?? false;
        }

        private void ShowMaterialLibraryCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            commandProxy?.ExecuteCommand("OpenMaterialLibrary");
        }

        /// <summary>
        /// The visualizer is asked of the owning document itself, not of the proxy, so it also
        /// works for any LsmDocumentBase view.
        /// </summary>
        private void ShowVisualizerCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            visible = (argcontext?.GetOwnerDocument() as LsmDocumentBase)?.CanShowVisualizer() ?? false;
        }

        private void ShowVisualizerCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var lsmDocumentBase = argcontext?.GetOwnerDocument() as LsmDocumentBase;
            lsmDocumentBase?.ShowVisualizerWindow();
        }

        private void EditTableSettingsCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            enabled = commandProxy?.CanExecuteCommand("EditTableSettings") ?? false;
        }

        private void EditTableSettingsCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);
            commandProxy?.ExecuteCommand("EditTableSettings");
        }

        /// <summary>
        /// The whole parameter string, upper-cased, selects the export: "csv" maps to ExportCsv and
        /// "Simbeor" to ExportToSimbeor. Any other value leaves an empty command name, and that
        /// empty name is what the proxy is then asked to check or run.
        /// </summary>
        private void ExportCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imagefile)
        {
            var commandProxy = GetCommandProxy(argcontext);

            var commandName = string.Empty;

            switch (argparameters.ToString().ToUpperInvariant())
            {
                case "CSV":
                    commandName = "ExportCsv";
                    break;

                case "SIMBEOR":
                    commandName = "ExportToSimbeor";
                    break;
            }

            enabled = commandProxy?.CanExecuteCommand(commandName) ?? false;
        }

        private void ExportCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var commandProxy = GetCommandProxy(argcontext);

            var commandName = string.Empty;

            switch (argparameters.ToString().ToUpperInvariant())
            {
                case "CSV":
                    commandName = "ExportCsv";
                    break;

                case "SIMBEOR":
                    commandName = "ExportToSimbeor";
                    break;
            }

            commandProxy?.ExecuteCommand(commandName);
        }

        /// <summary>
        /// Undo and redo use the IUndoRedoManager from the view's container. A view of another kind
        /// has no manager, which disables both items.
        /// </summary>
        private void RedoCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            var manager = GetUndoRedoManager(argcontext);

            enabled = manager?.CanRedo ?? false;
        }

        private void RedoCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var manager = GetUndoRedoManager(argcontext);
            manager?.Redo();
        }

        private void UndoCommandState(IServerDocumentView argcontext, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            var manager = GetUndoRedoManager(argcontext);

            enabled = manager?.CanUndo ?? false;
        }

        private void UndoCommand(IServerDocumentView argcontext, StringBuilder argparameters)
        {
            var manager = GetUndoRedoManager(argcontext);
            manager?.Undo();
        }

        /// <summary>
        /// Only layer stack editor views carry a document UI container. Every other view, and null,
        /// yields null through the null-conditional chain.
        /// </summary>
        private IUndoRedoManager GetUndoRedoManager(IServerDocumentView documentView)
        {
            var lsmView = documentView as LsmDocumentEditorViewBase;

            var container = lsmView?.GetDocumentUIContainer();

            return container?.TryResolve<IUndoRedoManager>();
        }

        /// <summary>
        /// Same lookup as GetUndoRedoManager, for the command proxy that all forwarded commands
        /// share.
        /// </summary>
        private ICommandProxyManager GetCommandProxy(IServerDocumentView documentView)
        {
            var lsmView = documentView as LsmDocumentEditorViewBase;

            var container = lsmView?.GetDocumentUIContainer();

            return container?.TryResolve<ICommandProxyManager>();
        }

        /// <summary>
        /// Requests a new layer stack document through the workspace manager's OpenObject command
        /// with kind LsmDoc. The view argument is not used.
        /// </summary>
        private void CreateNewDocumentCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            DxpHelper.SendCommandToModule("WorkspaceManager", "OpenObject", "ObjectKind=NewAnything|Kind=LsmDoc|Source=Rcs");
        }

        /// <summary>
        /// No flag is assigned, so the host's incoming values for the item stand.
        /// </summary>
        private void CreateNewDocumentCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imageFile)
        {
            return;
        }

        /// <summary>
        /// Valid only from a PCB or PCB library document. It reuses the stackup document already
        /// open for that PCB file, or creates one of kind LsmPcbDoc named after the PCB file, and
        /// then shows it.
        /// </summary>
        private void OpenPcbLayerStackCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            var pcbServerDocument = document?.GetOwnerDocument();
            var pcbDocKind = pcbServerDocument?.GetKind();

            if (pcbDocKind != "PCB" && pcbDocKind != "PCBLIB")
            {
                return;
            }

            var pcbFileName = pcbServerDocument.GetFileName();
            var lsmDocument = GetDocumentByPcbFileName(pcbFileName);

            if (lsmDocument == null)
            {
                lsmDocument = CreateDocumentShowOrHide("LsmPcbDoc", pcbFileName, false);
            }

            // An optional "tabindex" argument, for example "TabIndex=2", sets the editor's startup
            // tab before the document is shown. The int round-trip turns "02" into "2".
            if (argParameters != null)
            {
                var parameters = ParseArguments(argParameters.ToString());

                if (parameters?.ContainsKey(TabIndexKey) == true)
                {
                    var editorView = (lsmDocument as LsmPcbDocument)?.GetEditorView();

                    var navigationManager = new NavigationManager();
                    navigationManager.SetStartupTab(int.Parse(parameters[TabIndexKey]).ToString());

                    editorView?.SetNavigationManager(navigationManager);
                }
            }

            // Shown last, so that a startup tab chosen above is already set on the editor view
            // when it appears.
            Client.ShowDocument(lsmDocument);
        }

        /// <summary>
        /// Splits "|"-separated key=value pairs at the first "=" only, so a value may itself
        /// contain "=". Keys are trimmed and lower-cased, which makes matching against TabIndexKey
        /// case-insensitive. An empty or null string gives null.
        /// </summary>
        private Dictionary<string, string> ParseArguments(string argParameters)
        {
            if (string.IsNullOrEmpty(argParameters))
            {
                return null;
            }

            return argParameters.Split('|')
                .Select(x => x.Split(new[] { '='}, 2))
                .ToDictionary(x => x[0].Trim().ToLower(), x => x[1].Trim());
        }

        /// <summary>
        /// Lower-case, because ParseArguments lower-cases every key it stores.
        /// </summary>
        private const string TabIndexKey = "tabindex";

        /// <summary>
        /// Enables the command only when the view's owning document is of kind "PCB" or "PCBLIB",
        /// the same check the execute handler makes.
        /// </summary>
        private void OpenPcbLayerStackCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption,
            StringBuilder imageFile)

        {
            var pcbServerDocument = document?.GetOwnerDocument();
            var pcbDocKind = pcbServerDocument?.GetKind();

            enabled = pcbDocKind == "PCB" || pcbDocKind == "PCBLIB";
        }

        #endregion
    }
}
