/*
 * Hosts the system design editor inside the DXP server framework. It builds a MEF container and
 * fills its imported services, then initializes them in the constructor. It registers every editor
 * command with a paired state handler, and it creates and disposes the server documents. Almost
 * every command handler casts the incoming view to SystemDesignServerDocumentEditorView and
 * forwards to its Actions object. Save notifications are used to keep the editor project and its
 * documents saved together. The ISystemDesignServerModule methods look up document data by path or
 * id, first among the open documents and then through a cache of documents loaded from disk.
 */
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Melnotro.Designer.SystemDesign.External.Dxp;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Hosting;
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Services.Settings;
using Melnotro.Designer.SystemDesign.UI;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.Validators;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Validators;
using RT_ClientServerInterface;
using RT_Workspace;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Rt_SystemDesign.Interfaces;

using RT_SystemDesign.ECO;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Preferences.UI;
using System.IO;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class SystemDesignServerModule : DXP.ServerModule, ISystemDesignServerModule
    {
        /// <summary>
        /// The imported services are null until the constructor calls SatisfyImportsOnce on this
        /// instance, so no member that uses them may run before composition has finished.
        /// </summary>
        [Import]
        private IHostingInteractionService hostingInteractionService;
        [Import]
        private IPrimitiveDefaultsService primitiveDefaultsService;
        [Import]
        private IUiService uiService;
        [Import]
        private IDataSerializationService dataSerializationService;
        [Import]
        private IValidationService validationService;
        [Import]
        private IAdvancedSettingsService advancedSettingsService;

        /// <summary>
        /// Name handed to CreateOptionsPage for the primitive defaults page; the host registers
        /// that page under the separate key PrimitiveDefaultsWPF in RegisterOptionsPages.
        /// </summary>
        private const string PrimitiveDefaultsPageName = "PrimitiveDefaults";

        /// <summary>
        /// Entry point for host notifications: every notification is forwarded to the UI service,
        /// and only document notifications go on to the code switch below.
        /// </summary>
        public override void ReceiveNotification(INotification notification)
        {
            // The base handler runs first, so the framework has processed the notification before
            // the UI service and the save logic see it.
            base.ReceiveNotification(notification);
            // This call comes before the type check, so the UI service receives all notifications,
            // including those that are not document notifications.
            this.uiService.PropagateDxpNotification(notification);
            // Any notification that does not implement IDocumentNotification ends here after being
            // propagated.
            IDocumentNotification notificationOfDocument = notification as IDocumentNotification;
            if (notificationOfDocument == null)
                return;
            // Only code 10 is handled and routed to OnDocumentSaved; every other document
            // notification code falls through the switch with no effect.
            switch (notificationOfDocument.GetCode())
            {
                case 10:
                    OnDocumentSaved(notificationOfDocument);
                    break;
            }
        }

        /// <summary>
        /// Keeps the editor project and its editor documents saved together, in two directions. A
        /// saved SdDoc document causes its owning SystemDesign project to be saved, and a saved
        /// SystemDesign project causes each of its SdDoc documents to be saved.
        /// </summary>
        private void OnDocumentSaved(IDocumentNotification notification)
        {
            var serverDocument = notification.GetServerDocument();
            // A notification without a server document carries nothing to act on, so it returns
            // before reading the kind.
            if (serverDocument == null) return;

            // The document kind picks the branch; kinds other than SdDoc and SystemDesign cause no
            // save.
            var kind = serverDocument.GetKind();
            if (StringHelper.SameText("SdDoc", kind))
            {
                // A document that belongs to no project returns early, and nothing is saved.
                IProject edpProject = EdpHelper.GetProject(serverDocument);
                if (edpProject == null) return;
                var edpProjectKind = edpProject.GetDocumentKind();
                // The owning project is saved only when its kind is SystemDesign, so an SdDoc that
                // sits in another kind of project saves nothing more.
                if (StringHelper.SameText("SystemDesign", edpProjectKind))
                {
                    EdpHelper.Save(edpProject);
                }
            }
            else if (StringHelper.SameText("SystemDesign", kind)) // editor project, save all its editor documents
            {
                // The project is looked up in the workspace by the saved file's name, so a file
                // that no workspace project claims ends the method at the null check below.
                string path = serverDocument.GetFileName();
                IProject edpProject = EdpHelper.Workspace.DM_GetProjectFromPath(path);
                if (edpProject == null) return;
                // The SdDoc documents are copied to an array first, so the loop walks a fixed
                // snapshot while each document is saved.
                foreach (IDocument edpDocument in edpProject.LogicalDocuments("SdDoc").ToArray())
                {
                    // Only documents whose full path yields a non-empty directory name are saved;
                    // any other document is skipped.
                    if (string.IsNullOrEmpty(edpDocument.DM_FullPath().GetDirectoryName()))
                        continue;
                    EdpHelper.Save(edpDocument);
                }
            }
        }

        /// <summary>
        /// Each registration binds a command name to an execute handler and a state handler. The
        /// host calls the state handler to fill the enabled, checked and visible flags, and most
        /// handlers below set only enabled.
        /// </summary>
        protected override void InitializeCommands()
        {
            // The registration API used here is on the concrete DXP.CommandLauncher, so the
            // inherited launcher must be of that type or the cast throws.
            var commandLauncher = (DXP.CommandLauncher)this.CommandLauncher;

            commandLauncher.RegisterCommand("CreateNewDocument", CreateNewDocumentCommand, CreateNewDocumentCommandState);
            commandLauncher.RegisterCommand("DocumentOptions", DocumentOptionsCommand, DocumentOptionsCommandState);
            commandLauncher.RegisterCommand("EditSelectedItemProperties", EditSelectedItemPropertiesCommand, EditSelectedItemPropertiesCommandState);
            commandLauncher.RegisterCommand("ToggleMeasurementUnits", ToggleMeasurementUnitsCommand, ToggleMeasurementUnitsCommandState);
            commandLauncher.RegisterCommand("ExportToPdf", ExportToPdfCommand, ExportToPdfCommandState);
            commandLauncher.RegisterCommand("ImportFromDxf", ImportFromDxfCommand, ImportFromDxfCommandState);
            commandLauncher.RegisterCommand("Print", PrintCommand, PrintCommandState);
            commandLauncher.RegisterCommand("Undo", UndoCommand, UndoCommandState);
            commandLauncher.RegisterCommand("Redo", RedoCommand, RedoCommandState);
            commandLauncher.RegisterCommand("Cut", CutCommand, CutCommandState);
            commandLauncher.RegisterCommand("Copy", CopyCommand, CopyCommandState);
            commandLauncher.RegisterCommand("Paste", PasteCommand, PasteCommandState);
            commandLauncher.RegisterCommand("DeleteSelectedDrawingItems", DeleteItemsCommand, DeleteItemsCommandState);
            commandLauncher.RegisterCommand("SelectAll", SelectAllCommand, SelectAllCommandState);
            // All drawing insert commands share InsertDrawingObjectCommandState, so their
            // availability depends only on the license check, never on the current selection or
            // view state.
            commandLauncher.RegisterCommand("InsertLine", InsertLineCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertRectangle", InsertRectangleCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertCircle", InsertCircleCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertText", InsertTextCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertPicture", InsertPictureCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertCallout", InsertCalloutCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertNote", InsertNoteCommand, InsertDrawingObjectCommandState);
            // The region and arc commands use On-prefixed handlers but register the same way as
            // the other insert commands.
            commandLauncher.RegisterCommand("InsertRegion", OnInsertRegionCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertArc", OnInsertArcCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertArc3Point", OnInsertArc3PointCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("FitSelected", FitSelectedCommand, FitSelectedCommandState);
            commandLauncher.RegisterCommand("FitSheet", FitSheetCommand, FitSheetCommandState);
            commandLauncher.RegisterCommand("ViewFit", ViewFitCommand, ViewFitCommandState);
            commandLauncher.RegisterCommand("ViewPan", ViewPanCommand, ViewPanCommandState);
            commandLauncher.RegisterCommand("ToggleSnapping", ToggleSnappingCommand, ToggleSnappingCommandState);

            // Flip and rotate commands come as execute and state pairs; both rotate commands share
            // one state handler.
            commandLauncher.RegisterCommand("FlipByX", FlipByXCommand, FlipByXCommandState);
            commandLauncher.RegisterCommand("FlipByY", FlipByYCommand, FlipByYCommandState);
            commandLauncher.RegisterCommand("RotateSelection", RotateSelectionCommand, RotateSelectionCommandState);
            commandLauncher.RegisterCommand("RotateSelectionClockwise", RotateSelectionClockwiseCommand, RotateSelectionCommandState);

            // The connection inserts below route through InsertConnectionCommandImpl with a
            // TSdConnectionType value, so adding a connection type needs only a new wrapper and a
            // registration.
            commandLauncher.RegisterCommand("InsertModule", InsertModuleCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertModuleEntry", InsertModuleEntryCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertDirectConnection", InsertDirectConnectionCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertWireConnection", InsertWireConnectionCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertHarnessConnection", InsertHarnessConnectionCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertCableConnection", InsertCableConnectionCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertPowerPort", InsertPowerPortCommand, InsertDrawingObjectCommandState);
            commandLauncher.RegisterCommand("InsertFunctionalBlock", InsertFunctionalBlockCommand, InsertDrawingObjectCommandState);

            // The three crossprobe commands call one Crossprobe action with a CrossProbeDirection
            // value, and each has its own Can flag for state.
            commandLauncher.RegisterCommand("CrossprobeToPCB", CrossprobeToPCBCommand, CrossprobeToPCBCommandState);
            commandLauncher.RegisterCommand("CrossprobeToSCH", CrossprobeToSCHCommand, CrossprobeToSCHCommandState);
            commandLauncher.RegisterCommand("CrossprobeToMBA", CrossprobeToMBACommand, CrossprobeToMBACommandState);
            commandLauncher.RegisterCommand("ShowConnectionManager", ShowConnectionManagerCommand, ShowConnectionManagerCommandState);
            // This state handler sets visible instead of enabled, so the command is hidden rather
            // than greyed out when it does not apply.
            commandLauncher.RegisterCommand("ToggleConnectionBranchDesignator", ToggleConnectionBranchDesignatorCommand, ToggleConnectionBranchDesignatorCommandState);
            commandLauncher.RegisterCommand("Compare", CompareCommand, CompareCommandState);
        }

        /// <summary>
        /// Clockwise rotation passes true to RotateSelection, while RotateSelectionCommand passes
        /// false; the two otherwise take the same path.
        /// </summary>
        private void RotateSelectionClockwiseCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            // Like every handler that casts, this assumes the host passes the editor view; any
            // other view type makes the cast throw InvalidCastException.
            var svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.RotateSelection(true);
        }

        private void RotateSelectionCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.RotateSelection(false);
        }

        /// <summary>
        /// Shared by both rotate commands, so both turn on and off together with CanRotate.
        /// </summary>
        private void RotateSelectionCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            enabled = svd.Actions.CanRotate;
        }

        /// <summary>
        /// The flips are gated separately, so one axis can be available while the other is not.
        /// </summary>
        private void FlipByXCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            enabled = svd.Actions.CanFlipByX;
        }

        private void FlipByYCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            enabled = svd.Actions.CanFlipByY;
        }

        private void FlipByYCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.FlipByY();
        }

        private void FlipByXCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            var svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.FlipByX();
        }

        /// <summary>
        /// Clipboard commands forward to the view's Actions, and their state handlers read the
        /// matching Can properties, so availability follows the current selection and clipboard
        /// content as Actions reports them.
        /// </summary>
        private void CopyCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.CopyToClipboard();
        }

        private void CopyCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCopyToClipboard;
        }

        /// <summary>
        /// The view passed in is not used: a new SdDoc is requested by sending OpenObject to the
        /// WorkspaceManager module with a fixed argument string.
        /// </summary>
        private void CreateNewDocumentCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            const string moduleName = "WorkspaceManager";
            const string commandName = "OpenObject";
            // Pipe-separated key=value pairs telling the workspace manager which kind of new
            // object to open.
            const string arguments = "ObjectKind=NewAnything|Kind=SdDoc|Source=Rcs";
            DxpHelper.SendCommandToModule(moduleName, commandName, arguments);
        }

        /// <summary>
        /// Creating a document is allowed only while the license check reports valid; no view is
        /// needed, so this handler does not cast.
        /// </summary>
        private void CreateNewDocumentCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = this.hostingInteractionService.IsAdLicenseValid();
        }

        private void CutCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.CutToClipboard();
        }

        private void CutCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCutToClipboard;
        }

        /// <summary>
        /// Deletion acts only on the selected drawing items, and CanDeleteSelectedDrawingItems
        /// gates it in the state handler.
        /// </summary>
        private void DeleteItemsCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.DeleteSelectedDrawingItems();
        }

        private void DeleteItemsCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanDeleteSelectedDrawingItems;
        }

        private void DocumentOptionsCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.ShowDocumentOptionsUI();
        }

        /// <summary>
        /// The document options command is always enabled for the editor view.
        /// </summary>
        private void DocumentOptionsCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = true;
        }

        private void EditSelectedItemPropertiesCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.EditSelectedItemProperties();
        }

        /// <summary>
        /// Enabled whenever SelectedItems is non-null, so an empty but non-null selection still
        /// leaves the command enabled.
        /// </summary>
        private void EditSelectedItemPropertiesCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.UI.Editing.SelectedItems != null;
        }

        /// <summary>
        /// Chooses between an interactive export and a silent one. With no argument text, or with
        /// no Path value in it, ExportDocumentToPdf runs. An argument string such as Path=out.pdf
        /// parses to the path out.pdf, and ExportDocumentToPdfSilent writes there.
        /// </summary>
        private void ExportToPdfCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            // A null StringBuilder becomes a null string here, so null and empty arguments take
            // the same interactive route.
            var argParametersString = argParameters != null ? argParameters.ToString() : null;
            if (string.IsNullOrEmpty(argParametersString))
                actualView.Actions.ExportDocumentToPdf();
            else
            {
                var parameterList = new DXP.ParameterList(argParametersString);
                // The null-conditional covers a missing Path parameter: GetParameter may yield
                // null, and then outputPath is null and the interactive export runs.
                var outputPath = parameterList.GetParameter("Path")?.Value;
                if (string.IsNullOrEmpty(outputPath))
                    actualView.Actions.ExportDocumentToPdf();
                else
                    actualView.Actions.ExportDocumentToPdfSilent(outputPath);
            }
        }

        private void ExportToPdfCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        private void FitSelectedCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.FitSelected();
        }

        private void FitSelectedCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        private void FitSheetCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.FitSheet();
        }

        private void FitSheetCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        /// <summary>
        /// Only IOException is caught, and its message is shown in an error box; any other
        /// exception from the import leaves this handler.
        /// </summary>
        private void ImportFromDxfCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            try
            {
                actualView.Actions.ImportFromDxf();
            }
            catch (IOException ex)
            {
                // The error message is shown in a modal box with an OK button, and the command
                // then ends normally without rethrowing.
                Melnotro.Controls.Wpf.MessageBox.Show(ex.Message, "Exception", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ImportFromDxfCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        private void InsertCalloutCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertCallout();
        }

        private void InsertCircleCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertCircle();
        }

        private void InsertDirectConnectionCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            InsertConnectionCommandImpl(document, TSdConnectionType.Direct);
        }

        private void InsertWireConnectionCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            InsertConnectionCommandImpl(document, TSdConnectionType.Wire);
        }

        private void InsertCableConnectionCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            InsertConnectionCommandImpl(document, TSdConnectionType.Cable);
        }

        private void InsertHarnessConnectionCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            InsertConnectionCommandImpl(document, TSdConnectionType.Harness);
        }

        /// <summary>
        /// Shared body of the four connection insert commands; the connection type chosen by the
        /// wrapper is the only thing that differs between them.
        /// </summary>
        private void InsertConnectionCommandImpl(IServerDocumentView document, TSdConnectionType connectionType)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            // The cast and forward here mirror the other insert handlers, so connection inserts
            // keep the same editor view precondition.
            actualView.Actions.InsertConnection(connectionType);
        }

        private void InsertFunctionalBlockCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertFunctionalBlock();
        }

        private void InsertLineCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertLine();
        }

        private void InsertModuleCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertModule();
        }

        private void InsertModuleEntryCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertModuleEntry();
        }

        private void InsertNoteCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertNote();
        }

        /// <summary>
        /// Three-point arc insertion; it shares the license-based state handler with the other
        /// insert commands.
        /// </summary>
        private void OnInsertArc3PointCommand(
          IServerDocumentView document, StringBuilder argparameters)
        {
            SystemDesignServerDocumentEditorView svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.InsertArc3PointArc();
        }

        /// <summary>
        /// Drawing inserts depend only on the license check, so when it fails every insert command
        /// registered with this handler is disabled together.
        /// </summary>
        private void InsertDrawingObjectCommandState(IServerDocumentView document, StringBuilder argparameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            enabled = this.hostingInteractionService.IsAdLicenseValid();
        }

        /// <summary>
        /// Arc insertion forwards to InsertArc; the three-point variant above uses a separate
        /// action.
        /// </summary>
        private void OnInsertArcCommand(
          IServerDocumentView document, StringBuilder argparameters)
        {
            SystemDesignServerDocumentEditorView svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.InsertArc();
        }

        /// <summary>
        /// Region insertion forwards to InsertRegion and shares the license-based state handler.
        /// </summary>
        private void OnInsertRegionCommand(
          IServerDocumentView document, StringBuilder argparameters)
        {
            SystemDesignServerDocumentEditorView svd = (SystemDesignServerDocumentEditorView)document;
            svd.Actions.InsertRegion();
        }

        private void InsertPictureCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertPicture();
        }


        /// <summary>
        /// Power port insertion follows the same cast-and-forward pattern as the other insert
        /// commands.
        /// </summary>
        private void InsertPowerPortCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertPowerPort();
        }

        private void InsertRectangleCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertRectangle();
        }

        private void InsertTextCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.InsertText();
        }

        /// <summary>
        /// Paste forwards to PasteFromClipboard, and PasteCommandState enables it through
        /// CanPasteFromClipboard.
        /// </summary>
        private void PasteCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.PasteFromClipboard();
        }

        private void PasteCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanPasteFromClipboard;
        }

        /// <summary>
        /// Printing is always enabled; the action receives no arguments from the command.
        /// </summary>
        private void PrintCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.PrintDocument();
        }

        private void PrintCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        /// <summary>
        /// Redo and Undo forward to Actions, and their state handlers read CanRedo and CanUndo, so
        /// availability follows the view's history.
        /// </summary>
        private void RedoCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Redo();
        }

        private void RedoCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanRedo;
        }

        /// <summary>
        /// Select all acts on the current editor view and is always enabled.
        /// </summary>
        private void SelectAllCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.SelectAll();
        }

        private void SelectAllCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = true;
        }

        /// <summary>
        /// Crossprobing to the board design uses CrossProbeDirection.PCB; the state handler gates
        /// it with CanCrossprobeToPCB.
        /// </summary>
        private void CrossprobeToPCBCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Crossprobe(CrossProbeDirection.PCB);
        }

        private void CrossprobeToPCBCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCrossprobeToPCB;
        }

        /// <summary>
        /// Crossprobing to the schematic uses CrossProbeDirection.SCH and is gated by
        /// CanCrossprobeToSCH.
        /// </summary>
        private void CrossprobeToSCHCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Crossprobe(CrossProbeDirection.SCH);
        }

        private void CrossprobeToSCHCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCrossprobeToSCH;
        }

        /// <summary>
        /// The MBA direction follows the same pattern, gated by CanCrossprobeToMBA.
        /// </summary>
        private void CrossprobeToMBACommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Crossprobe(CrossProbeDirection.MBA);
        }

        private void CrossprobeToMBACommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imagefile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCrossprobeToMBA;
        }

        /// <summary>
        /// The connection manager can always be opened from an editor view; its state handler sets
        /// enabled to true.
        /// </summary>
        private void ShowConnectionManagerCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView view = (SystemDesignServerDocumentEditorView)document;
            view.Actions.ShowConnectionManager();
        }

        private void ShowConnectionManagerCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        /// <summary>
        /// Toggles the branch designator through Actions; whether the command shows at all is
        /// decided by CanToggleConnectionBranchDesignator in the state handler.
        /// </summary>
        private void ToggleConnectionBranchDesignatorCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView view = (SystemDesignServerDocumentEditorView)document;
            view.Actions.ToggleConnectionBranchDesignator();
        }

        private void ToggleConnectionBranchDesignatorCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var view = (SystemDesignServerDocumentEditorView)document;
            // Only visible is written; enabled keeps whatever value the host passed in.
            visible = view.Actions.CanToggleConnectionBranchDesignator();
        }

        /// <summary>
        /// Measurement unit toggling is always enabled and forwards without arguments.
        /// </summary>
        private void ToggleMeasurementUnitsCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.ToggleMeasurementUnits();
        }

        private void ToggleMeasurementUnitsCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = true;
        }

        /// <summary>
        /// Snapping toggling is always enabled.
        /// </summary>
        private void ToggleSnappingCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.ToggleSnapping();
        }

        private void ToggleSnappingCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        private void UndoCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Undo();
        }

        private void UndoCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanUndo;
        }

        /// <summary>
        /// ViewFit calls Fit, which is a different action from FitSelected and FitSheet, though all
        /// three are always enabled.
        /// </summary>
        private void ViewFitCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Fit();
        }

        private void ViewFitCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        /// <summary>
        /// Pan forwards to the view's Pan action and is always enabled.
        /// </summary>
        private void ViewPanCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Pan();
        }

        private void ViewPanCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = true;
        }

        /// <summary>
        /// The raw argument text, or null when there is none, is passed along with the view itself,
        /// so Compare can read both its options and the view it runs in.
        /// </summary>
        private void CompareCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            actualView.Actions.Compare(argParameters?.ToString(), document);
        }

        /// <summary>
        /// Availability depends on the same argument text passed to CanCompare, so the same command
        /// can be enabled for one argument set and disabled for another.
        /// </summary>
        private void CompareCommandState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            SystemDesignServerDocumentEditorView actualView = (SystemDesignServerDocumentEditorView)document;
            enabled = actualView.Actions.CanCompare(argParameters?.ToString());
        }

        /// <summary>
        /// Set only in the constructor from Compose and then handed to each new document and to the
        /// templates options page, so all of them resolve parts from one container.
        /// </summary>
        public IComponentCompositionService ComponentCompositionService { get; }

        /// <summary>
        /// Holds logical documents loaded from disk for files that are not open, so
        /// GetDocumentDataByDocumentId can find them by id after GetDocumentDataByPath has loaded
        /// them.
        /// </summary>
        private readonly LogicalDocumentCache logicalDocumentCache = new LogicalDocumentCache();

        /// <summary>
        /// Construction order matters: composition must run first because SatisfyImportsOnce is
        /// what fills the imported service fields used by every following Initialize call.
        /// </summary>
        public SystemDesignServerModule(IClient client, bool noUiMode)
            : base("SystemDesigner")
        {
            // Builds the container and keeps its composition service before the imports are
            // requested from it.
            ComponentCompositionService = Compose();
            ComponentCompositionService.SatisfyImportsOnce(this);

            InitWinFormsThemes(client);

            // Advanced settings are initialized from the client's internal options before the
            // other services.
            this.advancedSettingsService.Initialize(client.GetInternalOptions());

            this.primitiveDefaultsService.Initialize();

            // The validation service receives a fresh ValidationServiceInitializer to set itself
            // up.
            this.validationService.Initialize(new ValidationServiceInitializer());

            // The UI service gets this module and the noUiMode flag, so how UI is shown in this
            // module follows that flag.
            this.uiService.Initialize(this, noUiMode);

            // The hosting interaction service is initialized last; the command state handlers that
            // call IsAdLicenseValid rely on it.
            this.hostingInteractionService.Initialize(this);
        }

        /// <summary>
        /// Turns on DevExpress form skins and forces a look-and-feel change notification; the
        /// client argument is not read here.
        /// </summary>
        private void InitWinFormsThemes(IClient client)
        {
            DevExpress.Skins.SkinManager.EnableFormSkins();
            DevExpress.LookAndFeel.LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
        }

        /// <summary>
        /// Builds one MEF container over five assemblies: this module's own assembly plus the
        /// assemblies that define DialogDirector, ObservableObject, IComponentCompositionService
        /// and IValidationService. The true argument makes the container thread-safe.
        /// </summary>
        private IComponentCompositionService Compose()
        {
            // Compose MEF
            var container = new CompositionContainer(
                new AggregateCatalog
                {
                    Catalogs =
                {
                    new AssemblyCatalog(GetType().Assembly.Location),
                    new AssemblyCatalog(typeof(DialogDirector).Assembly.Location), // Melnotro.Designer.SystemDesign.UI.dll
                    new AssemblyCatalog(typeof(ObservableObject).Assembly.Location), // Melnotro.Designer.SystemDesign.Common.dll
                    new AssemblyCatalog(typeof(IComponentCompositionService).Assembly.Location), // Melnotro.Infrastructure.Composition.dll
                    new AssemblyCatalog(typeof(IValidationService).Assembly.Location), // Melnotro.Infrastructure.dll: validation and property access
                }
                }, true);
            // add some extra exports
            AttributedModelServices.ComposeExportedValue<ExportProvider>(container, container);
            // The container is exported under both ExportProvider and CompositionContainer, so
            // parts can import it by either type.
            AttributedModelServices.ComposeExportedValue<CompositionContainer>(container, container);

            // GetExportedValue needs exactly one matching export; zero or several
            // IComponentCompositionService exports make it throw, and the constructor fails with
            // it.
            return container.GetExportedValue<IComponentCompositionService>();
        }

        /// <summary>
        /// Both pages are registered as factory lambdas, so each options page is built only when
        /// the host asks for it.
        /// </summary>
        protected override void RegisterOptionsPages()
        {
            // The primitive defaults page wraps the imported primitiveDefaultsService in a
            // PrimitiveDefaultsActions instance at the moment the page is created.
            RegisterOptionsPageCreator("PrimitiveDefaultsWPF", () => CreateOptionsPage(PrimitiveDefaultsPageName, new PrimitiveDefaultsActions(primitiveDefaultsService)));
            // The drawing templates page is a form hosted in DXP.OptionsPage and receives the
            // composition service.
            RegisterOptionsPageCreator("SystemDesignerDrawingTemplates", () => new DXP.OptionsPage(new PreferencesTemplatesForm(ComponentCompositionService)));
        }

        /// <summary>
        /// Every server document is created with this module, its kind, its file name and the
        /// shared composition service.
        /// </summary>
        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            return new SystemDesignServerDocument(this, kind, fileName, this.ComponentCompositionService);
        }

        /// <summary>
        /// A document that implements IDisposable is disposed before the base class removes it;
        /// other documents go straight to the base call.
        /// </summary>
        public override void DestroyDocument(IServerDocument document)
        {
            (document as IDisposable)?.Dispose();
            base.DestroyDocument(document);
        }

        #region ISystemDesignServerModule

        /// <summary>
        /// Linear scan of the open documents that returns the first whose file name matches path
        /// under StringHelper.SameText, or null when none matches.
        /// </summary>
        public ISystemDesignServerDocument GetDocumentByPath(string path)
        {
            for (int i = 0; i < DocumentCount; i++)
            {
                IServerDocument document = GetDocuments(i);
                string filePath = document.GetFileName();
                if (StringHelper.SameText(path, filePath))
                {
                    // Every open document must implement ISystemDesignServerDocument, or this cast
                    // throws.
                    return (ISystemDesignServerDocument)document;
                }
            }
            return null;
        }

        /// <summary>
        /// An open document answers first from its live data. Otherwise, for a file that exists on
        /// disk, the file is loaded through the serialization service, stored in the cache and
        /// returned wrapped as an ISdDocument. A path that is neither open nor on disk gives null.
        /// </summary>
        public ISdDocument GetDocumentDataByPath(string path)
        {
            ISystemDesignServerDocument documentByPath = GetDocumentByPath(path);
            if (documentByPath != null)
            {
                return documentByPath.GetData();
            }

            // A missing file returns null here without calling the serialization service.
            if (!File.Exists(path))
                return null;

            // A failed load, whether LoadDocument returns null or its LogicalDocument is null,
            // returns null and nothing is cached.
            LogicalDocument document = this.dataSerializationService.LoadDocument(path)?.LogicalDocument;
            if (document == null)
                return null;
            // The cache entry is what lets a later id lookup reach this document, because it is
            // not among the module's open documents.
            logicalDocumentCache.AddOrSet(document);
            return AdapterFactory.GetAdapter<ISdDocument>(document);
        }

        /// <summary>
        /// Searches the open documents' data for the id, then falls back to the cache filled by
        /// GetDocumentDataByPath. An id found in neither returns null.
        /// </summary>
        public ISdDocument GetDocumentDataByDocumentId(int argId)
        {
            for (var i = 0; i < this.DocumentCount; i++)
            {
                // The cast assumes every open document implements ISystemDesignServerDocument; the
                // first match by GetDocumentId wins.
                var doc = ((ISystemDesignServerDocument)GetDocuments(i)).GetData();
                if (doc.GetDocumentId() == argId) return doc;
            }

            // A null from the cache means the id was never loaded from disk through this module.
            var logicalDocument = logicalDocumentCache[argId];
            if (logicalDocument == null)
                return null;

            // The cached logical document is wrapped through AdapterFactory as an ISdDocument, in
            // the same way GetDocumentDataByPath returns it.
            return AdapterFactory.GetAdapter<ISdDocument>(logicalDocument);
        }
        #endregion
    }
}
