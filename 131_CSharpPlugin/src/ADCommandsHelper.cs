/*
 * Binds named host commands to handlers that act on the plugin's 3D document views. The
 * constructor registers each command name with the DXP command launcher. Each name gets an execute
 * handler and, for most, a state handler that sets the ref enabled, checked and visible flags of
 * the matching UI item. Handlers look up the target DocumentViewInstance through the server module
 * on every call. They then forward a Command to it, switch its operation mode, or change its data
 * model or tree view directly. Argument strings such as "Scope=Selected" or
 * "Part=STEP|FileName=..." are either compared whole or split into key-value pairs by
 * ParseParameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.Exceptions;
using RT_MBA.Network;
using RT_MBA.Types;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Network;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Board;
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.Panels;
using CSharpPlugin.Panels.MessagesManager;
using CSharpPlugin.Utils;
using CSharpPlugin.Parts;
using System.Threading;
using CSharpPlugin.Operations;
using System.Runtime.InteropServices;
using RT_MBA.ViewConfiguration;
using CSharpPlugin.SDK;

namespace CSharpPlugin
{
    /// <summary>
    /// Keeps no state besides the server module; views, documents and data models are fetched
    /// afresh in each handler, so nothing carries over from one command to the next.
    /// </summary>
    public class ADCommandsHelper
    {
        /// <summary>
        /// Source of document views, document opening and the command launcher; it is assigned in
        /// the constructor before any command is registered, and every handler reads it.
        /// </summary>
        protected PluginServerModule ServerModule { get; set; }

        #region Constructor and helpers

        public ADCommandsHelper(PluginServerModule serverModule)
        {
            ServerModule = serverModule;

            // Registration reads the launcher from ServerModule, so the module must be assigned
            // first; once this returns, the launcher can call any handler below.
            InitializeCommands();
        }

        private void InitializeCommands()
        {
            // The cast exposes RegisterCommand and throws InvalidCastException if the module
            // supplies a launcher of another type.
            var commandLauncher = (DXP.CommandLauncher)ServerModule.CommandLauncher;
            // These four names share UserCommand, which chooses what to do from the parsed Part or
            // Action key, not from the command name.
            commandLauncher.RegisterCommand("Mode", UserCommand);
            commandLauncher.RegisterCommand("Cmd", UserCommand);
            commandLauncher.RegisterCommand("ExportPart", UserCommand);
            commandLauncher.RegisterCommand("ImportPart", UserCommand);

            // From here on most registrations pass a second handler that sets the item's enabled,
            // checked or visible flags; names registered with a single handler get no state
            // callback from this class.
            commandLauncher.RegisterCommand("UpdateParts", UpdatePartsCommand, UpdatePartsCommandGetState);
            commandLauncher.RegisterCommand("EditSelectedPart", EditSelectedPartCommand, EditSelectedPartCommandGetState);
            commandLauncher.RegisterCommand("LockingSelectedPart", LockingSelectedPartCommand, LockingSelectedPartCommandGetState);
            commandLauncher.RegisterCommand("TransparentSelectedPart", TransparentSelectedPartCommand, TransparentSelectedPartGetState);

            commandLauncher.RegisterCommand("MeasureDistance3D", MeasureDistance3DCommand, MeasureDistance3DCommandGetState);
            commandLauncher.RegisterCommand("CheckCollision", CheckCollisionCommand, CheckCollisionCommandGetState);
            commandLauncher.RegisterCommand("ClearViolations", ClearViolationsCommand, ClearViolationsCommandGetState);

            commandLauncher.RegisterCommand("ToggleGrid", ToggleGridCommand);
            commandLauncher.RegisterCommand("ToggleProjectionType", ToggleProjectionTypeCommand);
            commandLauncher.RegisterCommand("SetDocumentViewConfigurationFromGlobalPreferences", SetDocumentViewConfigurationFromGlobalPreferencesCommand);
            commandLauncher.RegisterCommand("ResetDocumentViewConfigurationToSystemDefaults", ResetDocumentViewConfigurationToSystemDefaultsCommand);

            commandLauncher.RegisterCommand("Zoom", ZoomCommand);
            commandLauncher.RegisterCommand("ZoomToFit", ZoomToFitCommand, ZoomToFitCommandGetState);
            commandLauncher.RegisterCommand("ObjectVisibility", ObjectVisibilityCommand, ObjectVisibilityCommandGetState);
            // ObjectTransparency reuses the TransparentSelectedPart handlers, so both command
            // names behave the same and show the same state.
            commandLauncher.RegisterCommand("ObjectTransparency", TransparentSelectedPartCommand, TransparentSelectedPartGetState);
            commandLauncher.RegisterCommand("VisibleSelectedLayer", VisibleSelectedLayerCommand, VisibleSelectedLayerGetState);

            commandLauncher.RegisterCommand("StartMating", StartMatingCommand, StartMatingCommandGetState);
            commandLauncher.RegisterCommand("ToggleSectionView", ToggleSectionViewCommand, ToggleSectionViewCommandGetState);
            commandLauncher.RegisterCommand("ToggleSectionPlaneVisibility", ToggleSectionPlaneVisibilityCommand, ToggleSectionPlaneVisibilityCommandGetState);
            commandLauncher.RegisterCommand("RemoveMate", RemoveMateCommand, RemoveMateCommandGetState);
            commandLauncher.RegisterCommand("OpenMateProperties", OpenMatePropertiesCommand, OpenMatePropertiesCommandGetState);

            commandLauncher.RegisterCommand("Undo", UndoCommand, UndoCommandGetState);
            commandLauncher.RegisterCommand("Redo", RedoCommand, RedoCommandGetState);
            commandLauncher.RegisterCommand("Delete", DeleteCommand, DeleteCommandGetState);

            commandLauncher.RegisterCommand("ToggleUnits", ToggleUnitsCommand);

            commandLauncher.RegisterCommand("CrashMe", CrashMeCommand);
        }

        private void ObjectVisibilityCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // A missing module or a missing view for this document ends the command before the
            // operations stack is touched, so suppression is never left switched on.
            if (ServerModule == null) return;
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            if (documentViewInstance == null) return;
            // Visibility is changed while the stack suppresses pushing; suppression is lifted
            // before the one OperationSwitchVisibility is pushed at the end.
            documentViewInstance.OperationsStack.StartPushingSuppressing();
            // Built from the document before any visibility changes and handed to the operation
            // pushed below.
            var visibilities = new VisibilitiesCollection(documentViewInstance.Document);

            // Camera state from before the change, also handed to the operation.
            var oldCameraState = documentViewInstance.CurrentCameraState;
            // The whole argument string is compared, so a string with extra keys, such as
            // "Scope=TreeViewSelected|X=1", matches neither branch.
            if (argParameters.ToString() == "Scope=TreeViewSelected")
            {
                // Toggle rule: if every selected tree item is visible they are all hidden,
                // otherwise all are shown; e.g. two selected items with one hidden gives false,
                // and both become visible.
                var tvSelected = documentViewInstance.TreeViewPanelDataContext.AllSelectedVisible();
                documentViewInstance.TreeViewPanelDataContext.SetSelectedItemsVisibility(!tvSelected);
                // The tree view is the source in this branch: its flags go to the data first, and
                // then from the data to the 3D viewer.
                documentViewInstance.UpdateVisibilityFromTreeViewToData();
                documentViewInstance.UpdateVisibilityFromDataTo3DViewer();
            }
            else if (argParameters.ToString() == "Scope=SceneSelected")
            {
                // Same toggle rule for the scene selection; here the data is the source and is
                // pushed to both the tree view and the viewer, and only this branch marks the
                // document modified.
                var sSelected = documentViewInstance.AllSelectedVisible();
                documentViewInstance.SetSelectedItemsVisibility(!sSelected);
                documentViewInstance.UpdateVisibilityFromDataToTreeView();
                documentViewInstance.UpdateVisibilityFromDataTo3DViewer();
                documentViewInstance.Document.SetModified();
            }

            // Reached for any argument string, so an operation is pushed even when neither scope
            // matched.
            documentViewInstance.OperationsStack.StopPushingSuppressing();
            var operation = new OperationSwitchVisibility(documentViewInstance.OperationsStack, oldCameraState, visibilities);
            documentViewInstance.OperationsStack.Push(operation);
        }

        private void ObjectVisibilityCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Scopes other than these two leave enabled, checked and visible as the caller passed
            // them.
            if (argParameters.ToString() == "Scope=TreeViewSelected")
                @checked = ServerModule.GetDocumentViewInstance(documentView).TreeViewPanelDataContext.AllSelectedVisible();
            else if (argParameters.ToString() == "Scope=SceneSelected")
            {
                // With nothing selected in the scene the item is disabled and checked is left as
                // passed in.
                if (ServerModule.GetDocumentViewInstance(documentView).GetSelectedCount() == 0)
                {
                    enabled = false;
                    return;
                }
                // Checked shows that every selected scene item is visible, the same test the
                // command uses to decide whether to hide.
                @checked = ServerModule.GetDocumentViewInstance(documentView).AllSelectedVisible();
            }
        }

        /// <summary>
        /// Empty on purpose in effect: the item keeps whatever state the host passes in.
        /// </summary>
        private void MeasureDistance3DCommandGetState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
        }

        private void MeasureDistance3DCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Recorded before the mode switch, so the feature is counted even if the switch
            // throws.
            AnalyticsMonitor.TrackFeature("MeasureDistance3D");
            ServerModule.GetDocumentViewInstance(documentView).SwitchMode(OperationMode.MeasureDistance);
        }

        private void CheckCollisionCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Previous collision entries are removed from the messages manager before the new
            // check runs.
            MessagesManager.ClearCollisionsInfo();
            // An indeterminate progress indicator is shown for the duration of the check and ended
            // after it.
            DXP.Utils.PercentBeginUndeterminedOperation("Collision check is in progress...");
            // The timing scope is disposed when the using block ends, so the measured time covers
            // only the collision command, not the progress calls around it.
            using (AnalyticsMonitor.TrackTiming("CheckCollisions.Time"))
            {
                ServerModule.GetDocumentViewInstance(documentView).ProcessCommand(Command.CommandType.Command_CheckCollisions);
            }
            DXP.Utils.PercentEndUndeterminedOperation();
        }

        private void CheckCollisionCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Disabled while the view reports a mating mode through IsMatingMode; enabled in any
            // other mode.
            enabled = !ServerModule.GetDocumentViewInstance(documentView).OperationMode.IsMatingMode();
        }

        private void ClearViolationsCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            MessagesManager.ClearCollisionsInfo();
            // Clears the messages manager list first, then asks the view to clear its violations.
            ServerModule.GetDocumentViewInstance(documentView).ProcessCommand(Command.CommandType.Command_ClearViolations);
        }

        private void ClearViolationsCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Same rule as collision checking: unavailable in any mating mode.
            enabled = !ServerModule.GetDocumentViewInstance(documentView).OperationMode.IsMatingMode();
        }

        private void ToggleGridCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // The grid switch carries no parameters, so both numbers are zero and the argument is
            // null.
            ServerModule.GetDocumentViewInstance(documentView).ProcessCommand(new Command(Command.CommandType.Command_CameraSwitchGrid, 0, 0, null));
        }

        private void ToggleProjectionTypeCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            IMBA_View3DOptions view3DOptions = ServerModule.GetDocumentViewInstance(documentView).ViewConfig.View3DOptions;
            // Ortho becomes perspective; any other current type, perspective included, becomes
            // ortho.
            TMBAProjectionType projectionTypeState = view3DOptions.GetState_ProjectionType() == TMBAProjectionType.ProjectionType_Ortho
                ? TMBAProjectionType.ProjectionType_Persp
                : TMBAProjectionType.ProjectionType_Ortho;
            view3DOptions.SetState_ProjectionType(projectionTypeState);
        }

        private void SetDocumentViewConfigurationFromGlobalPreferencesCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            DocumentViewInstance documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            documentViewInstance.SetDocumentViewConfigurationFromGlobalPreferences();
            // The document is flagged modified after its view configuration is replaced.
            documentViewInstance.Document.SetModified();
        }

        private void ResetDocumentViewConfigurationToSystemDefaultsCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            DocumentViewInstance documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            documentViewInstance.ResetViewConfigurationToSystemDefaults();
            // As above, the reset view configuration marks the document modified.
            documentViewInstance.Document.SetModified();
        }

        private void ZoomCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // The document path is the last comma-separated field; e.g. "a,b,Board.PcbDoc" gives
            // "Board.PcbDoc".
            string docFullPath = argParameters.ToString().Split(',').Last();

            // The document is opened first, and its view is then found by path rather than from
            // the documentView argument, so the zoom goes to that document's view.
            ServerModule.OpenDocument(docFullPath);

            // The full, unsplit argument string is forwarded with Command_Zoom.
            ServerModule.GetDocumentViewInstance(docFullPath).ProcessCommand(new Command(Command.CommandType.Command_Zoom, 0, 0, argParameters.ToString()));
        }

        private void ZoomToFitCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Segments are split on '|'; the first segment selects the scope.
            var allParameters = argParameters.ToString().Split('|');
            DocumentViewInstance documentInstance;
            List<Selection> selections = new List<Selection>();

            if (allParameters.First() == "Scope=MessagesManager")
            {
                // For the messages manager scope the last segment names the board, which is opened
                // and whose view receives the zoom.
                var boardName = allParameters.Last();

                ServerModule.OpenDocument(boardName);

                documentInstance = ServerModule.GetDocumentViewInstance(boardName);

                // Each segment with exactly one comma is read as superassembly UID then component
                // UID; e.g. "Scope=MessagesManager|12,34|Board" yields one selection with 12 and
                // 34, and the other two segments are skipped. Int32.Parse throws on a non-numeric
                // field.
                foreach (var parameter in allParameters)
                {
                    var pair = parameter.Split(',');
                    if (pair.Length == 2)
                    {
                        Selection selection = new Selection();
                        selection.TypeOfSelection = Selection.SelectionType.COMPONENT;
                        selection.SuperassemblyUID = Int32.Parse(pair[0]);
                        selection.ComponentUID = Int32.Parse(pair[1]);
                        selections.Add(selection);
                    }
                }
            }
            else
            {
                documentInstance = ServerModule.GetDocumentViewInstance(documentView);

                // Only Scope=Selection reads the view's current selections; Scope=Scene and any
                // unrecognised scope both leave the list empty.
                if (allParameters.First() == "Scope=Selection")
                    selections = documentInstance.GetSelections();
                else if (allParameters.First() == "Scope=Scene")
                    selections = new List<Selection>();
            }

            // The view serialises the selections itself and sends the text with Command_ZoomToFit.
            documentInstance.ProcessCommand(new Command(Command.CommandType.Command_ZoomToFit, 0, 0, documentInstance.SelectionsToStr(selections)));
        }

        private void ZoomToFitCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Only Scope=Selection changes the flag, enabling it when at least one item is
            // selected; other scopes keep the incoming state.
            var scope = argParameters.ToString().Split('|').First();
            if (scope == "Scope=Selection")
                enabled = ServerModule.GetDocumentViewInstance(documentView).GetSelectedCount() > 0;
        }

        private void UpdatePartsCommandGetState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var doc = ServerModule.GetDocumentViewInstance(document).Document;
            // Every scope is disabled outside MoveAssemblies mode; the mode is read through the
            // document's own view instance.
            if (doc.DocumentViewInstance.OperationMode != OperationMode.MoveAssemblies)
            {
                enabled = false;
            }
            else
            {
                var docDataModel = doc.GetState_DataModel() as MBA2DocumentDataModel;
                switch (argParameters.ToString())
                {
                    // Enabled when any selected super assembly is a DocRefPart; e.g. three
                    // selected with one DocRef part enables it.
                    case "Scope=Selected":
                        {
                            enabled = false;
                            var superAssemblies = new Dictionary<string, PartDesignData>();
                            var parts = docDataModel.GetSuperAssembliesList();
                            foreach (var part in parts)
                            {
                                var pd = part as PartDesignData;
                                if (pd.IsSelected)
                                {
                                    if (pd.GetPartType() == TMBAPartType.Type_DocRefPart)
                                        enabled = true;
                                }
                            }
                            break;
                        }

                    // Needs exactly one selected part, and it must be a STEP part; two selected
                    // STEP parts leave it disabled.
                    case "Scope=Selected3DBody":
                        {
                            enabled = false;
                            var selectedParts = docDataModel.GetSelectedParts();
                            if (selectedParts.Count == 1)
                            {
                                var pd = selectedParts[0] as PartDesignData;
                                if (pd.GetPartType() == TMBAPartType.Type_STEPPart)
                                    enabled = true;
                            }
                            break;
                        }

                    case "Scope=All":
                        {
                            // Enabled once the document holds at least one super assembly,
                            // whatever is selected.
                            enabled = docDataModel.GetSuperAssemblies().GetCount() > 0;
                            break;
                        }
                }
            }
        }

        private void UpdatePartsCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            var docView = ServerModule.GetDocumentViewInstance(document);
            var doc = docView.Document;

            // Scopes mirror UpdatePartsCommandGetState; an unknown scope does nothing, and this
            // handler does not check the mode itself.
            switch (argParameters.ToString())
            {
                case "Scope=Selected":
                    {
                        doc.UpdateSelectedPartsFromPCB();
                        break;
                    }

                case "Scope=Selected3DBody":
                    {
                        var docDataModel = doc.GetState_DataModel() as MBA2DocumentDataModel;
                        var selectedParts = docDataModel.GetSelectedParts();
                        // The single-STEP-part condition from the state handler is checked again
                        // here, so the file dialog opens only in that case.
                        if (selectedParts.Count == 1)
                        {
                            var pd = selectedParts[0] as PartDesignData;
                            if (pd.GetPartType() == TMBAPartType.Type_STEPPart)
                            {
                                OpenFileDialog dlg = new OpenFileDialog
                                {
                                    Filter = "STEP-file|*.step;*.stp",
                                    FilterIndex = 0
                                };
                                // A modal dialog; a cancel, or a chosen path that no longer
                                // exists, skips the update and leaves the part unchanged.
                                DialogResult result = dlg.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    string filePath = dlg.FileName;
                                    if (File.Exists(filePath))
                                    {
                                        // The feature is recorded only when an update is actually
                                        // attempted.
                                        AnalyticsMonitor.TrackFeature("UpdateSTEPPart");
                                        docView.UpdateStepPartFromFile(pd, filePath);
                                    }
                                }
                            }
                        }
                        break;
                    }

                case "Scope=All":
                    {
                        doc.UpdateAllPartsFromPCB();
                        break;
                    }
            }
        }

        private void EditSelectedPartCommandGetState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            DocumentViewInstance documentViewInstance = ServerModule.GetDocumentViewInstance(document);
            // The data model is reached through the view's owner document here, while most other
            // handlers go through DocumentViewInstance.Document.
            var docDataModel = (document.GetOwnerDocument() as Document).GetState_DataModel() as MBA2DocumentDataModel;
            var selectedParts = docDataModel.GetSelectedParts();
            string str = argParameters.ToString();
            if (str == "Action=Start")
            {
                // Start is shown only in MoveAssemblies mode with exactly one selected DocRefPart;
                // the count test comes first, so selectedParts[0] is read only when it exists.
                visible = documentViewInstance.OperationMode == OperationMode.MoveAssemblies && selectedParts.Count == 1 && selectedParts[0].GetPartType() == TMBAPartType.Type_DocRefPart;
            }
            else if ((str == "Action=Finish") || (str == "Action=Cancel"))
            {
                // Finish and Cancel are shown only in MoveComponents mode, the mode that
                // Action=Start switches to.
                visible = documentViewInstance.OperationMode == OperationMode.MoveComponents;
            }
        }

        private void VisibleSelectedLayerCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // Indexing with "Scope" throws KeyNotFoundException when the argument has no Scope
            // key.
            var dictionary = ParseParameters(argParameters.ToString());
            if (dictionary["Scope"] == "TreeViewSelected")
            {
                // If any selected layer can still be turned on, all are turned on; otherwise all
                // are turned off.
                var turnOn = documentViewInstance.TreeViewPanelDataContext.CanTurnOnVisibleForSelectedLayers();
                documentViewInstance.TreeViewPanelDataContext.TurnVisibleForSelectedLayers(turnOn);
            }
        }

        private void VisibleSelectedLayerGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // Hidden when the selected layers cannot be switched; checked only when visible and no
            // selected layer can still be turned on. Enabled is always set.
            visible = documentViewInstance.TreeViewPanelDataContext.CanSwitchVisibleForSelectedLayers();
            @checked = visible ? !documentViewInstance.TreeViewPanelDataContext.CanTurnOnVisibleForSelectedLayers() : false;
            enabled = true;
        }

        private void TransparentSelectedPartCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            var dictionary = ParseParameters(argParameters.ToString());
            string scope = dictionary["Scope"];
            // Both scopes act on the tree view's selection through TreeViewPanelDataContext; any
            // other scope changes nothing and pushes no operation.
            if (scope == "TreeViewSelected" || scope == "SceneSelected")
            {
                // Same bracket as the visibility command: changes under suppression, then one
                // OperationSwitchTransparency pushed after it is lifted.
                documentViewInstance.OperationsStack.StartPushingSuppressing();
                var transparencies = new TransparencyCollection(documentViewInstance.Document);

                var oldCameraState = documentViewInstance.CurrentCameraState;
                // If any selected item can be made transparent, transparency is turned on for all
                // of them; otherwise it is turned off.
                var turnOn = documentViewInstance.TreeViewPanelDataContext.CanTurnTransparencyOnForSelected();
                documentViewInstance.TreeViewPanelDataContext.TurnTransparencyForSelected(turnOn);

                documentViewInstance.OperationsStack.StopPushingSuppressing();
                var operation = new OperationSwitchTransparency(documentViewInstance.OperationsStack, oldCameraState, transparencies);
                documentViewInstance.OperationsStack.Push(operation);
            }
        }

        private void TransparentSelectedPartGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // Same pattern as the layer state: visible when transparency applies, checked when
            // nothing is left to turn on.
            visible = documentViewInstance.TreeViewPanelDataContext.CanUseTransparencyForSelected();
            @checked = visible ? !documentViewInstance.TreeViewPanelDataContext.CanTurnTransparencyOnForSelected() : false;
            enabled = true;
        }

        private void LockingSelectedPartCommandGetState(IServerDocumentView document, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(document);
            var dictionary = ParseParameters(argParameters.ToString());
            // The tree scope sets checked; the scene scope sets visible for a separate Lock or
            // Unlock item.
            string scope = dictionary["Scope"];
            if (scope == "TreeViewSelected")
            {
                var allSelectedLocked = documentViewInstance.TreeViewPanelDataContext.AllSelectedLocked();
                @checked = allSelectedLocked;
            }
            else if (scope == "SceneSelected")
            {
                var docDataModel = documentViewInstance.Document.GetState_DataModel() as MBA2DocumentDataModel;
                var selectedParts = docDataModel.GetSelectedParts();
                // The scene scope also needs an Action key; e.g. "Scope=SceneSelected|Action=Lock"
                // shows the item only for one selected part that is not locked.
                string action = dictionary["Action"];
                if (action == "Lock")
                {
                    visible = selectedParts.Count == 1 && !(selectedParts[0] as PartDesignData).IsLocked;
                }
                else if (action == "Unlock")
                {
                    visible = selectedParts.Count == 1 && (selectedParts[0] as PartDesignData).IsLocked;
                }
            }
        }

        private void StartMoveComponentsMode(IServerDocumentView documentView)
        {
            // Takes the first selected part; reached through Action=Start, which the state handler
            // shows only for exactly one selected DocRefPart.
            var docDataModel = (documentView.GetOwnerDocument() as Document).GetState_DataModel() as MBA2DocumentDataModel;
            var internalUID = ((PartDesignData)docDataModel.GetSelectedParts()[0]).InternalUID;
            ServerModule.GetDocumentViewInstance(documentView).SwitchMode(OperationMode.MoveComponents, internalUID);
        }

        private void InvertPartLocking(IServerDocumentView documentView)
        {
            var docDataModel = (documentView.GetOwnerDocument() as Document).GetState_DataModel() as MBA2DocumentDataModel;
            var internalUID = ((PartDesignData)docDataModel.GetSelectedParts()[0]).InternalUID;
            // The lock is flipped from whatever the first selected part has now, so Lock and
            // Unlock requests both end here.
            ServerModule.GetDocumentViewInstance(documentView).InvertPartLocking(internalUID);
        }

        private void LockingSelectedPartCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            var dictionary = ParseParameters(argParameters.ToString());
            string scope = dictionary["Scope"];
            if (scope == "TreeViewSelected")
            {
                // If all selected tree items are locked they are all unlocked, otherwise all
                // locked; e.g. one of two locked leads to both locked.
                var allSelectedLocked = documentViewInstance.TreeViewPanelDataContext.AllSelectedLocked();
                documentViewInstance.TreeViewPanelDataContext.SetSelectedItemsLocked(!allSelectedLocked);
            }
            else if (scope == "SceneSelected")
            {
                InvertPartLocking(documentView);
            }
            // The document is marked modified for every scope, unrecognised ones included.
            documentViewInstance.Document.SetModified();
        }

        private void EditSelectedPartCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            string str = argParameters.ToString();
            // The argument is compared whole; Start, Lock or Unlock, Finish and Cancel each take
            // their own path, and other strings do nothing.
            if (str == "Action=Start")
            {
                StartMoveComponentsMode(documentView);
                return;
            }

            // Both actions invert, so the result follows the part's current lock state, not the
            // action name.
            if ((str == "Action=Lock") || (str == "Action=Unlock"))
            {
                InvertPartLocking(documentView);
                return;
            }

            if (str == "Action=Finish")
            {
                var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
                // The edited part is looked up by EditingPartUID before the mode switches back,
                // and its InternalUID is used after the switch.
                var partToEdit = documentViewInstance.Document.FindPart(documentViewInstance.EditingPartUID);
                // Applying the moves and leaving MoveComponents happen under suppression; this
                // path ends with StopSuppressingAndReset and pushes no operation, unlike Cancel.
                documentViewInstance.OperationsStack.StartPushingSuppressing();
                documentViewInstance.ProcessCommand(Command.CommandType.Command_ApplyComponentsMoving);
                documentViewInstance.SwitchMode(OperationMode.MoveAssemblies);
                // The board state is written to the PCB after the view is back in MoveAssemblies.
                ECOHelper.ApplyBoardStateToPCB(documentViewInstance, partToEdit.InternalUID);
                documentViewInstance.OperationsStack.StopSuppressingAndReset();
            }
            else if (str == "Action=Cancel")
            {
                var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
                // The editing UID, placements, camera state and component mates are all captured
                // before SwitchMode leaves MoveComponents, then handed to the operation.
                var editingPartUID = documentViewInstance.EditingPartUID;
                var placementsToRollback = new PlacementsHybridCollection(documentViewInstance, editingPartUID);
                var movingState = documentViewInstance.CurrentCameraState;
                var mates = ((MBA2DocumentDataModel)documentViewInstance.Document.GetState_DataModel()).GetMates().GetComponentMates();
                documentViewInstance.OperationsStack.StartPushingSuppressing();
                documentViewInstance.SwitchMode(OperationMode.MoveAssemblies);
                documentViewInstance.OperationsStack.StopPushingSuppressing();
                // The pushed operation receives the captured state; its last argument is false on
                // this path.
                var operation = new OperationFinishMoveComponents(documentViewInstance.OperationsStack, movingState, editingPartUID, placementsToRollback, mates, false);
                documentViewInstance.OperationsStack.Push(operation);
            }
        }

        /// <summary>
        /// Turns "Key=Value|Key=Value" into a dictionary; e.g. "Scope=SceneSelected|Action=Lock"
        /// gives Scope→SceneSelected and Action→Lock.
        /// </summary>
        private Dictionary<string, string> ParseParameters(string parametersStr, char paramsDelimiter = '|', char keyValueDelimiter = '=')
        {
            var parameters = new Dictionary<string, string>();

            foreach (var param in parametersStr.Split(paramsDelimiter))
            {
                // Splitting with a limit of 2 keeps later '=' in the value: "FileName=a=b" gives
                // key FileName and value "a=b". Keys and values are trimmed.
                string[] parameter = param.Split(new char[] { keyValueDelimiter }, 2);
                string key = parameter[0].Trim();
                // A segment without '=' has no parameter[1] and throws IndexOutOfRangeException;
                // an empty input string is one such segment.
                string value = parameter[1].Trim();
                // Add throws ArgumentException on a repeated key, e.g. "Scope=A|Scope=B".
                parameters.Add(key, value);
            }
            return parameters;
        }

        private void ProcessPartCommand(IServerDocumentView documentView, Dictionary<string, string> parameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);

            // Always present, because UserCommand routes here only when a Part key exists.
            string part = parameters["Part"];

            // The dialog is shown when FileName is absent or names no existing file; the
            // short-circuit keeps File.Exists from running when the key is missing.
            if (!parameters.TryGetValue("FileName", out var fileName) || !File.Exists(fileName))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // Part values other than PCB, STEP and MBA get a dialog with no filter.
                if (part == "PCB")
                    dlg.Filter = "PCB Files|*.PcbDoc";
                else if (part == "STEP")
                    dlg.Filter = "STEP-file|*.step;*.stp";
                else if (part == "MBA")
                    dlg.Filter = "MBA Files|*.MbaDoc";
                dlg.FilterIndex = 0;
                // On cancel fileName keeps what the parameters held; a null or blank value then
                // stops at the check below.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    fileName = dlg.FileName;
                }
            }

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                if (part == "PCB")
                {
                    AnalyticsMonitor.TrackFeature("ImportPCBPart");
                    // A new GUID identifies the part and SdkHelper derives the project file name
                    // from the PCB path; the document is flagged modified only when the add
                    // reports success.
                    if (documentViewInstance.AddPartDesignDataFromPCB(Guid.NewGuid().ToString(), "", "", fileName, SdkHelper.GetProjectFileNameFromDocumentPath(fileName), true, true, out var newPart))
                        documentViewInstance.Document.SetModified();
                }
                else if (part == "STEP")
                {
                    AnalyticsMonitor.TrackFeature("ImportSTEPPart");
                    // No modified flag and no operation are set here for a STEP import.
                    documentViewInstance.Document.AddStepModule(fileName, true, out var newPart);
                }
                else if (part == "MBA")
                {
                    AnalyticsMonitor.TrackFeature("ImportMBAPart");
                    // The same id is given to LoadDocumentFromFile and to OperationAddMBA, linking
                    // the pushed operation to this load.
                    string uniqueId = Guid.NewGuid().ToString();
                    documentViewInstance.OperationsStack.StartPushingSuppressing();
                    var oldCameraState = documentViewInstance.CurrentCameraState;
                    // Loading runs under suppression; a null result skips the modified flag, the
                    // operation and the compile.
                    var parts = documentViewInstance.LoadDocumentFromFile(fileName, out var insertedProjectsNames, out var insertedProjectsIds, true, true, uniqueId);
                    documentViewInstance.OperationsStack.StopPushingSuppressing();
                    if (parts != null)
                    {
                        documentViewInstance.Document.SetModified();
                        var operation = new OperationAddMBA(documentViewInstance.OperationsStack, oldCameraState, fileName, uniqueId, insertedProjectsNames, insertedProjectsIds);
                        documentViewInstance.OperationsStack.Push(operation);
                        // Compilation runs after the operation has been pushed.
                        documentViewInstance.Document.CompileDocument();
                    }
                }
            }
        }

        private void ProcessActionCommand(IServerDocumentView documentView, Dictionary<string, string> parameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // Always present through UserCommand's routing; unknown actions fall through the
            // switch and do nothing.
            string action = parameters["Action"];
            switch (action)
            {
                case "ModeMating":
                    {
                        documentViewInstance.SwitchMode(OperationMode.MateAssemblies);
                        break;
                    }

                case "ModeMoveAssemblies":
                    {
                        documentViewInstance.SwitchMode(OperationMode.MoveAssemblies);
                        break;
                    }

                case "ClipPlaneEnable":
                    {
                        // Same toggles as ToggleSectionView and ToggleSectionPlaneVisibility, but
                        // without analytics tracking.
                        documentViewInstance.ObjectsCutter.ToggleEnable();
                        break;
                    }

                case "ClipPlaneVisibility":
                    {
                        documentViewInstance.ObjectsCutter.ToggleVisible();
                        break;
                    }

                case "ExportToSTEP":
                case "ExportToXT":
                    {
                        string path;
                        SaveFileDialog saveFileDlg;
                        // The save dialog appears only when no FileName parameter is given; a
                        // given name, even a blank one, skips it.
                        if (!parameters.TryGetValue("FileName", out path))
                        {
                            saveFileDlg = new SaveFileDialog();
                            saveFileDlg.Filter = action == "ExportToSTEP" ? "Export STEP|*.step; *.stp" : "Export PARASOLID|*.x_t";
                            saveFileDlg.FilterIndex = 0;
                            // Default name is the document file name without extension plus the
                            // export extension, e.g. "Board.MbaDoc" becomes "Board.step".
                            saveFileDlg.FileName = Path.GetFileNameWithoutExtension(documentViewInstance.Document.GetFileName()) + (action == "ExportToSTEP" ? ".step" : ".x_t");
                            saveFileDlg.Title = "Export File";
                            // On cancel path stays null and the export below is skipped.
                            if (saveFileDlg.ShowDialog() == DialogResult.OK)
                            {
                                path = saveFileDlg.FileName;
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            Command cmd = null;
                            if (action == "ExportToSTEP")
                            {
                                // The comparison is exact and case-sensitive, so anything but
                                // ".step" gets it appended: "out.stp" becomes "out.stp.step" and
                                // "OUT.STEP" becomes "OUT.STEP.step".
                                if (Path.GetExtension(path) != ".step")
                                    path += ".step";
                                cmd = new Command(Command.CommandType.Command_ExportToSTEPFile, 0, 0, path);
                            }
                            else if (action == "ExportToXT")
                            {
                                // Same rule for Parasolid: any extension other than exactly ".x_t"
                                // gets ".x_t" appended.
                                if (Path.GetExtension(path) != ".x_t")
                                    path += ".x_t";
                                cmd = new Command(Command.CommandType.Command_ExportToXTFile, 0, 0, path);
                            }

                            // The export runs inside an indeterminate progress bracket.
                            DXP.Utils.PercentBeginUndeterminedOperation("Exporting...");
                            documentViewInstance.ProcessCommand(cmd);
                            DXP.Utils.PercentEndUndeterminedOperation();
                        }
                        break;
                    }

                case "ExportToPDF3D":
                    {
                        var document = ServerModule.GetDocumentViewInstance(documentView).Document;
                        var docDataModel = document.GetState_DataModel() as MBA2DocumentDataModel;
                        var selectedParts = docDataModel.GetSelectedParts();

                        // Only the document's file name, not its full path, is sent.
                        var fileName = Path.GetFileName(document.GetFileName());
                        var selectedPartsNames = string.Empty;

                        // Selected parts' document file names are joined with ';', e.g. parts from
                        // A.PcbDoc and B.PcbDoc give "A.PcbDoc;B.PcbDoc".
                        foreach (var part in selectedParts)
                        {
                            if (selectedPartsNames != string.Empty)
                                selectedPartsNames += ";";
                            selectedPartsNames += Path.GetFileName(part.GetDocumentPath());
                        }

                        // With no selection Environment.NewLine is sent in place of the name list.
                        var cmd = new Command(Command.CommandType.Command_ExportToPDF3DFile, 0, 0, fileName, selectedParts.Count == 0 ? Environment.NewLine : selectedPartsNames);

                        DXP.Utils.PercentBeginUndeterminedOperation("Exporting...");
                        documentViewInstance.ProcessCommand(cmd);
                        // After the view has processed the command, the Export3D:Export3D_PDF
                        // process runs with empty parameters, still inside the same progress
                        // bracket.
                        DXP.Utils.RunCommand("Export3D:Export3D_PDF", "");
                        DXP.Utils.PercentEndUndeterminedOperation();
                        break;
                    }
            }
        }

        private void UserCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Part takes precedence when both keys are present; with neither key nothing happens.
            var parameters = ParseParameters(argParameters.ToString());

            if (parameters.ContainsKey("Part"))
                ProcessPartCommand(documentView, parameters);
            else if (parameters.ContainsKey("Action"))
                ProcessActionCommand(documentView, parameters);
        }

        private void StartMatingCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            AnalyticsMonitor.TrackFeature("Mate.Start");
            // Same mode switch as Action=ModeMating, but recorded in analytics.
            ServerModule.GetDocumentViewInstance(documentView).SwitchMode(OperationMode.MateAssemblies);
        }

        /// <summary>
        /// Empty, so the item keeps whatever state the host passes in; the section state handlers
        /// below are the same.
        /// </summary>
        private void StartMatingCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
        }

        private void ToggleSectionViewCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            AnalyticsMonitor.TrackFeature("ToggleSectionView");
            ServerModule.GetDocumentViewInstance(documentView).ObjectsCutter.ToggleEnable();
        }

        private void ToggleSectionViewCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
        }

        private void ToggleSectionPlaneVisibilityCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            AnalyticsMonitor.TrackFeature("ToggleSectionPlaneVisibility");
            ServerModule.GetDocumentViewInstance(documentView).ObjectsCutter.ToggleVisible();
        }

        private void ToggleSectionPlaneVisibilityCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
        }

        private void RemoveMateCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Enabled only while the view has a current mate.
            enabled = ServerModule.GetDocumentViewInstance(documentView).CurrentMate != null;
        }

        private void RemoveMateCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            AnalyticsMonitor.TrackFeature("Mate.Remove");
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // The state handler enables this only when CurrentMate is set, and DeleteCommand calls
            // it under the same condition.
            documentViewInstance.RemoveMatingPair(documentViewInstance.CurrentMate);
        }

        private void OpenMatePropertiesCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Shows the view's properties panel; the state handler enables it only while a mate is
            // current.
            ServerModule.GetDocumentViewInstance(documentView).DisplayPropertiesPanel();
        }

        private void OpenMatePropertiesCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            enabled = ServerModule.GetDocumentViewInstance(documentView).CurrentMate != null;
        }

        private void UndoCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // A synthetic left-button mouse-up with zero clicks, position and delta goes to the
            // form's MainForm_MouseUp before undoing, so whatever that handler does on release
            // runs first.
            ServerModule.GetDocumentViewInstance(documentView).DocumentViewForm.MainForm_MouseUp(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, 0, 0, 0));
            ServerModule.GetDocumentViewInstance(documentView).OperationsStack.Undo();
        }

        private void UndoCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Enabled exactly when the operations stack reports an operation to undo.
            enabled = ServerModule.GetDocumentViewInstance(documentView).OperationsStack.CanUndo;
        }

        private void RedoCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Same synthetic mouse-up as for undo, delivered before redoing.
            ServerModule.GetDocumentViewInstance(documentView).DocumentViewForm.MainForm_MouseUp(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, 0, 0, 0));
            ServerModule.GetDocumentViewInstance(documentView).OperationsStack.Redo();
        }

        private void RedoCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            // Enabled exactly when the operations stack reports an operation to redo.
            enabled = ServerModule.GetDocumentViewInstance(documentView).OperationsStack.CanRedo;
        }

        private void DeleteCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            // A current mate takes precedence: it is removed and the selected modules are left
            // alone.
            if (documentViewInstance.CurrentMate != null)
            {
                RemoveMateCommand(documentView, argParameters);
            }
            else
            {
                // Same synthetic mouse-up as undo, delivered before the selected modules are
                // deleted.
                documentViewInstance.DocumentViewForm.MainForm_MouseUp(null, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, 0, 0, 0));
                documentViewInstance.DeleteSelectedModules();
            }
        }

        private void DeleteCommandGetState(IServerDocumentView documentView, StringBuilder argParameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile)
        {
            var documentViewInstance = ServerModule.GetDocumentViewInstance(documentView);
            var docDataModel = documentViewInstance.Document.GetState_DataModel() as MBA2DocumentDataModel;
            var selectedParts = docDataModel.GetSelectedParts();
            // Visible when parts are selected or a mate is current, matching the two branches of
            // DeleteCommand.
            visible = selectedParts.Count > 0 || documentViewInstance.CurrentMate != null;
        }

        private void ToggleUnitsCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // The unit switch is handled entirely by the view.
            ServerModule.GetDocumentViewInstance(documentView).ToggleUnits();
        }

        private void CrashMeCommand(IServerDocumentView documentView, StringBuilder argParameters)
        {
            // Forwards Command_CrashMe to the view with no parameters; there is no state handler
            // for it.
            ServerModule.GetDocumentViewInstance(documentView).ProcessCommand(Command.CommandType.Command_CrashMe);
        }

        #endregion

    }


}
