/*
 * Ties a layer stack document to a PCB board. The stackup file is named after the board file, and
 * the stackup document is built from PCB-aware integration services. The document can be added to,
 * compiled in or removed from the board's project in the workspace. It can also merge layer
 * changes from the PCB after the user confirms, recompute impedance, and close itself through a
 * workspace command. When its modified flag changes, and once more on Dispose, it broadcasts a
 * change notification for the parent PCB document.
 */
using System;
using DXP;
using PCBInterfaces;
using RT_ClientServerInterface;
using RT_PCB;
using RT_Workspace;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Infrastructure.Composition;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.LayerStackManager.Integrations.Document;
using Melnotro.LayerStackManager.Module.PcbIntegration;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using Melnotro.LayerStackManager.Module.Properties;
using Rt_EDesignData;
using Rt_LayerStackManager.Interfaces;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class LsmPcbDocument : LsmDocumentBase, ILayerStackServerDocumentHelper
    {
        private const string PcbStackupExtension = ".pcbstackup";
        private const int DesignDocChangeNotification = 11;

        public static string GetStackupFilePath(string pcbFileName)
        {
            // Only the file name part is kept: a board path ending in Board.PcbDoc gives
            // Board.PcbDoc.pcbstackup, with no directory.
            return Path.GetFileName(pcbFileName) + PcbStackupExtension;
        }

        public LsmPcbDocument(IServerModule argServerModule,
            PcbLayerStackProviderManager providerManager, string argKind, string argFileName)
            : base(argServerModule, argKind, GetStackupFilePath(argFileName))
        {
            // The board is null when no board is open at that path or when the board does not
            // implement IPCB_Board4. Only a missing PCB server throws.
            var pcbServer = PCB.GlobalVars.PCBServer;
            var pcbBoard = pcbServer?.GetPCBBoardByPath(argFileName) as IPCB_Board4;

            if (pcbServer == null)
                throw new Exception("PCB server is not available");

            this.pcbBoard = pcbBoard;
            this.providerManager = providerManager;
        }

        public override void Dispose()
        {
            // The notification is sent before the board reference is cleared, because finding the
            // parent PCB document needs the board's file name.
            NotifyModifiedChange();

            pcbBoard = null;

            base.Dispose();
        }

        public string PcbFileName
        {
            get { return pcbBoard?.GetState_FileName(); }
        }

        protected override IStackupDocumentInternal CreateStackupDocument()
        {
            // Derives the stackup path from the board's current file name.
            var provider = new PcbStackupIntegrationServicesProvider(LsmComponent, providerManager, pcbBoard,
                GetStackupFilePath(PcbFileName));

            return LsmComponent.CreateStackupDocument(provider) as IStackupDocumentInternal;
        }

        private IProject PcbDocumentParentProject()
        {
            // Returns null when there is no board, no workspace, or no workspace document at the
            // board's path.
            if (pcbBoard == null)
                return null;

            var doc = DXP.GlobalVars.Client?.GetDXPWorkspace() as IWorkspace;
            var board = doc?.DM_GetDocumentFromPath(pcbBoard.GetState_FileName());

            return board?.DM_Project();
        }

        public void AddToDxpWorkspace()
        {
            // this is workaround to make workspace manager show the newly created document
            // normally, the .pcbstackup document is added to workspace automatically when created by user,
            // but in the other process (e.g. synchronization with PCB)
            // it is necessary to do manually here
            PcbDocumentParentProject()?.DM_AddControlPanel(GetFileName());
        }

        public void RemoveDocumentFromWorkspace()
        {
            PcbDocumentParentProject()?.DM_RemoveSourceDocument(GetFileName());
        }

        public void CompileLsmDocument()
        {
            var doc = DXP.GlobalVars.Client?.GetDXPWorkspace() as IWorkspace;
            // Finds the stackup in the workspace by its own file name and compiles it. Nothing
            // happens if the workspace or the document cannot be found.
            var stackup = doc?.DM_GetDocumentFromPath(GetFileName());

            stackup?.DM_Compile();
        }

        public IServerDocument GetParentPcbDocument()
        {
            if (pcbBoard == null)
                return null;

            return DXP.GlobalVars.Client.GetDocumentByPath(pcbBoard.GetState_FileName());
        }

        public void ComputeImpedance()
        {
            // With no document services there is nothing to calculate. The recalculation runs in
            // an editor scope tagged as an on-save calculation, and only Complete commits it.
            if (StackupDocument?.DocumentServices == null)
                return;

            var calculator = new TransmissionLineCalculator(StackupDocument);

            using (var transaction = StackupDocument.BeginEditorScope(TransmissionCalculationType.OnSave))
            {
                calculator.PostProcessDataChanges(transaction);

                transaction.Complete();
            }
        }

        public bool IsSynchronizationWithPcbNeeded()
        {
            // True only when the data provider supports PCB synchronization and either the PCB
            // state or its layer names have changed relative to the stackup.
            return (StackupDocument.DocumentDataProvider as IPcbLsmSynchronizationDataProvider) is var synchronizationDataProvider &&
                   synchronizationDataProvider != null &&
                   (synchronizationDataProvider.IsPcbStateModified ||
                    synchronizationDataProvider.IsPcbLayerNamesModified(StackupDocument));
        }

        public void SynchronizeDataFromPcb()
        {
            // Returns early when the data provider does not support PCB synchronization.
            if ((StackupDocument.DocumentDataProvider as IPcbLsmSynchronizationDataProvider) is var pcbLsmSynchronizationDataProvider &&
                pcbLsmSynchronizationDataProvider == null)
                return;

            var processFactory = LsmComponent.ComponentContainer.Resolve<IInteractiveProcessFactory>();
            var context = new ConfirmationProcessContext("Warning", Resources.UIAction_Confirmation_SynchronizeWithPCB);
            
            var process = processFactory.CreateFor(context);

            process.Run();

            var confirmationResult = process.Context.Result;
            // Only an explicit No cancels. Any other confirmation result goes on to the merge.
            if (confirmationResult == ConfirmationResult.No)
                return;

            // The merge runs in a single undo scope so it can be undone in one step, and the scope
            // is completed only after the merged data has loaded. Errors are handled by the UI
            // service's exception barrier, and nothing runs when no UI service is available.
            GetUiService()?.ExceptionBarrier(() =>
            {
                using (var scope = GetUndoRecorder().BeginScope(Resources.UIAction_UndoRedo_SynchronizeWithPCB))
                {
                    var mergedDataSource = pcbLsmSynchronizationDataProvider.MergeChanges(StackupDocument);
                    StackupDocument.DocumentEditor.LoadDocumentData(mergedDataSource, false, UpdateDocumentSource.ExternalUpdate);

                    scope.Complete();
                }
            });
        }

        public void CloseDocument()
        {
            // Asks the workspace manager to close this document by its file name, as if the
            // request came from the document bar.
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:CloseObject",
                new StringBuilder("FromDocBar=True|ObjectKind=DocumentList|Document1=" + GetFileName()),
                null);
        }

        protected override LsmDocumentEditorViewBase CreateView(LsmDocumentEditorForm form)
        {
            // The view is named after the document kind with "View" appended.
            return new LsmPcbDocumentEditorView(form, GetKind() + "View", this);
        }

        public override bool GetSupportsOwnSave()
        {
            return true;
        }

        public override void SetModified(bool value)
        {
            // Calls that pass the current value do nothing, so the PCB notification fires only on
            // a real change.
            if (GetModified() != value)
            {
                base.SetModified(value);
                NotifyModifiedChange();
            }
        }

        private void NotifyModifiedChange()
        {
            var pcbDocument = GetParentPcbDocument();

            // Skipped when there is no board or the host has no document at the board's path.
            if (pcbDocument != null)
            {
                var notification = new DocumentNotification(DesignDocChangeNotification, pcbDocument, null);
                DXP.GlobalVars.Client.BroadcastNotification(notification);
            }
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public IPCB_Board GetBoard()
        {
            return pcbBoard;
        }

        private IPCB_Board4 pcbBoard;
        private PcbLayerStackProviderManager providerManager;
    }
}
