/*
 * Connects a layer stack document to the host's server document model. It owns the stackup
 * document, its editor view and an optional 3D visualizer window, and it gives the host vault
 * identifiers, the current selection, undo and redo command names, and saving. Derived classes
 * supply the stackup document and the view. Initialize must run after construction and before
 * anything reads StackupDocument or the editor view. Event handlers keep the host's file name and
 * display name in step with the stackup. Dispose removes the views, then the stackup document,
 * then the visualizer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Logging.Abstractions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.DataImpl;
using Melnotro.LayerStackManager.EditorUI;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.Document;
using Melnotro.LayerStackManager.Services;
using DXP;
using Rt_EDesignData;
using RT_ClientServerInterface;
using RT_Core;
using rt_basic;
using System.Windows;
using System.Collections.Concurrent;
using Melnotro.LayerStackManager.Module.Properties;
using Window = System.Windows.Window;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract partial class LsmDocumentBase: ServerDocument, IDisposable, IFreeBinaryDocument, ILayerStackServerDocument,
        IUndoRedoSupport
    {
        /// <summary>
        /// When the kind matches this value, compared case-insensitively through ToUpper, a save
        /// goes to the plain Save command instead of a silent file save.
        /// </summary>
        private const string BinaryFileType = "BINARY";
        /// <summary>
        /// A stackup file name ending with this suffix counts as temporary and is always saved
        /// directly, without the command proxy.
        /// </summary>
        private const string TemporaryFileNameExtension = ".$$$";
        private const string UndoCommandName = "LayerStackManager:Undo";
        private const string RedoCommandName = "LayerStackManager:Redo";
        private const string SaveCommandName = "Save";
        private const string SaveToFileSilentCommandName = "SaveToFileSilent";
        private const int DesignIntLibSetupNotification = 36;

        private LsmDocumentEditorViewBase documentEditorView;
        private Window visualizerWindow;

        public LsmDocumentBase(IServerModule argServerModule, string argKind, string argFileName)
            : base(argServerModule, argKind, argFileName)
        {
        }

        protected abstract IStackupDocumentInternal CreateStackupDocument();
        protected abstract LsmDocumentEditorViewBase CreateView(LsmDocumentEditorForm form);

        public void Initialize()
        {
            // The stackup document is created first because the overridden SetFileName below reads
            // its data provider.
            StackupDocument = CreateStackupDocument();

            SetFileName(StackupDocument.DocumentFileName);
            SetDisplayName(StackupDocument.DocumentName);

            var form = new LsmDocumentEditorForm();

            // The view is kept in a field as well as added to the host, so visualizer, undo, UI
            // service and save lookups can reach its UI container.
            documentEditorView = CreateView(form);

            AddView(documentEditorView);

            // Later renames of the stackup flow back to the host's file and display name. The
            // handlers are anonymous, so they are never detached.
            StackupDocument.DocumentFileNameChangedEvent +=
                delegate { SetFileName(StackupDocument.DocumentFileName); };

            StackupDocument.DocumentNameChangedEvent +=
                delegate { SetDisplayName(StackupDocument.DocumentName); };

            // this notification is required to trigger .pcbstackup compilation status check
            var docNotification = new DocumentNotification(DesignIntLibSetupNotification, this, null);

            DXP.GlobalVars.Client.BroadcastNotification(docNotification);
        }

        public bool ActivatedAtLeastOnce { get; set; }

        public virtual void Dispose()
        {
            // Removes the view at index 0 until none remain and disposes each one that implements
            // IDisposable, so no view is skipped as the indices shift.
            while (GetCount() > 0)
            {
                var view = GetView(0);

                RemoveView(view);

                (view as IDisposable)?.Dispose();
            }

            // The editor view field is disposed and cleared on its own, and the stackup document
            // is released only after the views.
            if (documentEditorView != null)
            {
                documentEditorView.Dispose();
                documentEditorView = null;
            }


            if (StackupDocument != null)
            {
                StackupDocument.Dispose();
                StackupDocument = null;
            }

            CleanupVisualizerWindow();
        }

        /// <summary>
        /// Casts the owning server module, so this throws if the document belongs to a module of
        /// another type.
        /// </summary>
        internal LayerStackManagerDxpModule LsmDxpModule
        {
            get { return (LayerStackManagerDxpModule) GetServerModule(); }
        }

        protected ILayerStackManagerComponent LsmComponent
        {
            get { return LsmDxpModule.LsmModuleComponent.LsmComponent; }
        }

        internal IStackupDocumentInternal StackupDocument { get; private set; }

        [return: MarshalAs(UnmanagedType.BStr)]
        string IFreeBinaryDocument.GetVaultGUID()
        {
            // Vault identifiers are stored on the stackup document, so these accessors pass values
            // straight through and need Initialize to have run.
            return StackupDocument.VaultGuid;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        string IFreeBinaryDocument.GetItemGUID()
        {
            return StackupDocument.VaultItemGuid;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        string IFreeBinaryDocument.GetRevisionGUID()
        {
            return StackupDocument.VaultRevisionGuid;
        }

        void IFreeBinaryDocument.GetItems([In, MarshalAs(UnmanagedType.Interface)] IInterfaceList argItems)
        {
        }

        void IFreeBinaryDocument.SetVaultGUID([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID)
        {
            StackupDocument.VaultGuid = argVaultGUID;
        }

        void IFreeBinaryDocument.SetItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID)
        {
            StackupDocument.VaultItemGuid = argItemGUID;
        }

        void IFreeBinaryDocument.SetRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID)
        {
            StackupDocument.VaultRevisionGuid = argRevisionGUID;
        }

        void IFreeBinaryDocument.SetItems([In, MarshalAs(UnmanagedType.Interface)] IInterfaceList argItems)
        {
        }

        /// <summary>
        /// The visualizer is offered only when the 3D visualization component is present and the
        /// stackup is not of the System type.
        /// </summary>
        internal bool CanShowVisualizer()
        {
            var lsmComponent = LsmDxpModule.LsmModuleComponent;

            return lsmComponent.ThreeDVisualizationComponent != null &&
                   StackupDocument.Stackup.Type != StackupType.System;
        }

        internal void ShowVisualizerWindow()
        {
            // The window is built once from the editor's UI container and then reused. Its Closed
            // handler drops the reference, so the next call builds a fresh window.
            if (visualizerWindow == null)
            {
                var lsmComponent = LsmDxpModule.LsmModuleComponent;
                visualizerWindow =
                    lsmComponent.ThreeDVisualizationComponent.GetVisualizerContent(
                        documentEditorView.GetDocumentUIContainer());

                visualizerWindow.Closed += VisualizerWindow_Closed;
            }

            // A hidden window is shown, and a window that is already visible is brought to the
            // front.
            if (!visualizerWindow.IsVisible)
                visualizerWindow.Show();
            else
                visualizerWindow.Activate();
        }

        protected IUndoRecorder GetUndoRecorder()
        {
            // Both lookups return null when there is no view or no UI container yet, so callers
            // must handle null.
            return GetEditorView()?.GetDocumentUIContainer()?.Resolve<IUndoRecorder>();
        }

        protected IUIService GetUiService()
        {
            return GetEditorView()?.GetDocumentUIContainer()?.Resolve<IUIService>();
        }

        private void CleanupVisualizerWindow()
        {
            if (visualizerWindow != null)
            {
                // The handler is unhooked before Close so that closing from Dispose does not raise
                // Closed back into this method.
                visualizerWindow.Closed -= VisualizerWindow_Closed;

                visualizerWindow.Close();
                visualizerWindow = null;
            }
        }

        private void VisualizerWindow_Closed(object sender, EventArgs e)
        {
            CleanupVisualizerWindow();
        }

        // ILayerStackServerDocument interface
        public virtual ILayerStackEntity[] GetSelectedEntities()
        {
            // Asks for the selection under this document's id, using Guid.Empty when there is no
            // stackup. It returns an empty array, not null, when the view has no integration
            // service.
            return documentEditorView.GetIntegrationService()?.GetSelectedEntities(StackupDocument?.DocumentId ?? Guid.Empty) ?? new ILayerStackEntity[]{};
        }

        public LsmDocumentEditorViewBase GetEditorView()
        {
            return documentEditorView;
        }

        // IUndoRedoSupport interface
        public string GetCommandName_Undo()
        {
            return UndoCommandName;
        }

        public string GetCommandName_Redo()
        {
            return RedoCommandName;
        }
        
        private bool SaveDocumentUseCommandProxy(string argKind, ICommandProxyManager commandProxy)
        {
            // The kind comparison ignores case, so "binary" and "Binary" both take the Save
            // branch.
            if (argKind.ToUpper() == BinaryFileType)
            {
                // Binary Document (vault or released) 
                commandProxy?.ExecuteCommand(SaveCommandName, null);
            }
            else
            {
                // Temporary File Document
                commandProxy?.ExecuteCommand(SaveToFileSilentCommandName, GetFileName());
            }

            // The modified flag is cleared right after the command is dispatched, whatever the
            // command does, and the method always reports success.
            SetModified(false);

            return true;
        }

        private bool SaveDocumentWithoutUI(string argKind)
        {
            try
            {
                // Writes the stackup in the default format with no dialogs. Any exception is
                // caught and turned into false, which leaves the modified flag set.
                StackupDocument.SaveSilentToFile(StackupDocumentFormats.Default);
                SetModified(false);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsTemporary
        {
            get
            {
                // For example, "Board.$$$" is temporary. The check is case-sensitive and uses the
                // stackup's file name, not the host's.
                return StackupDocument.DocumentFileName.EndsWith(TemporaryFileNameExtension);
            }
        }

        public override string SetFileName(string argFileName)
        {
            // The host's name is updated first. A file-backed data provider is then pointed at the
            // same path so later silent saves write there, and other providers are left unchanged.
            base.SetFileName(argFileName);

            if (StackupDocument.DocumentDataProvider is IFileStackupDocumentDataProvider fileProvider)
                fileProvider.SetDocumentFileName(argFileName);

            return argFileName;
        }

        public override bool DoFileSave(string argKind)
        {
            // Without a stackup document nothing is saved and false is returned.
            if (StackupDocument != null)
            {
                ICommandProxyManager commandProxy = GetEditorView()?.GetDocumentUIContainer()?.TryResolve<ICommandProxyManager>();
                // Falls back to a direct file save when no command proxy can be resolved from the
                // view's container or when the file is temporary. Otherwise the save goes through
                // the proxy.
                if (commandProxy == null || IsTemporary)
                    return SaveDocumentWithoutUI(argKind);
            
                return SaveDocumentUseCommandProxy(argKind, commandProxy);
            }

            return false;
        }
    }
}
