/*
 * Applies one callback from the 3D viewer to a document view. It updates part transforms and any
 * new mate first, and marks the document modified if either step did something. It then applies
 * the selection, distance, collision, message and camera results, and finally refreshes the status
 * bar text. The status bar step keeps the last operation mode and mate in static fields, so it
 * rewrites the text only when one of them differs from the previous call. Placements are captured
 * before the mate is applied, so the mate handler receives the pre-mate positions.
 */
using System.Collections.Generic;
using RT_MBA;
using RT_MBA.DataModel;
using RT_MBA.Types;
using Melnotro.Controls.Wpf;
using CSharpPlugin.Parts.Collisions;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.Utils;
using DXP.SharpDX.Mathematics;
using CSharpPlugin.DocumentPanel;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.ViewerCallback;
using CSharpPlugin.Operations;
using CSharpPlugin.Panels.MessagesManager;

namespace CSharpPlugin
{
    public static class ViewerCallbacksHelper
    {
        /// <summary>
        /// Static, so shared by every document view: a call for a view whose mode differs from the
        /// last view processed counts as a change.
        /// </summary>
        private static OperationMode prevMode;
        private static MatingPair prevMate;

        public static void ApplyViewerCallback(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            bool needModify = false;
            if (callback == null)
            {
                return;
            }

            PlacementsHybridCollection placementsBeforeMate = null;
            if (callback.NewMatingResultPair != null)
            {
                // Snapshot taken before transforms and mate are applied. For component mates it is
                // scoped to ItemB's superassembly UID; any other environment passes -1.
                placementsBeforeMate = new PlacementsHybridCollection(
                    documentViewInstance,
                    callback.NewMatingResultPair.Environment == MatingPair.MateEnvironment.Components
                        ? callback.NewMatingResultPair.ItemB.SuperassemblyUID
                        : -1);
            }

            // The non-short-circuit | makes both ApplyCallbackTransforms and ApplyCallbackMate
            // run; with || the mate would be skipped whenever transforms were applied.
            if (needModify
                | ApplyCallbackTransforms(documentViewInstance, callback)
                | ApplyCallbackMate(documentViewInstance, placementsBeforeMate, callback))
            {
                documentViewInstance.Document.SetModified(true);
            }

            // The results of these steps are ignored, so selection, measurement, collisions,
            // messages and camera changes never mark the document modified.
            ApplyCallbackSelection(documentViewInstance, callback);
            ApplyCallbackDistance(documentViewInstance, callback);
            ApplyCallbackCollisions(documentViewInstance, callback);
            ApplyCallbackMessages(documentViewInstance, callback);
            ApplyCallbackCameraState(documentViewInstance, callback);

            UpdateStatusBarText(documentViewInstance);
        }

        private static void UpdateStatusBarText(DocumentViewInstance documentViewInstance)
        {
            var operationMode = documentViewInstance.OperationMode;
            // Text is rewritten only on a change of mode, so a message set elsewhere in slot 1
            // survives while the mode stays the same.
            if (prevMode != operationMode)
            {
                switch (operationMode)
                {
                    case OperationMode.MeasureDistance:
                    case OperationMode.MeasureDistanceMoveComponents:
                        {
                            documentViewInstance.DocumentViewForm.SetStatusBarText(1, "Select objects");
                            break;
                        }

                    case OperationMode.MateAssemblies:
                    case OperationMode.MateComponents:
                        {
                            documentViewInstance.DocumentViewForm.SetStatusBarText(1, "Select objects to mate");
                            break;
                        }

                    default:
                        {
                            documentViewInstance.DocumentViewForm.SetStatusBarText(1, "");
                            break;
                        }             
                }
            }

            prevMode = operationMode;

            // This check runs after the mode check and writes the same slot. If the mode and the
            // mate both change in one call, the mate text wins. A mate going from null to a pair
            // shows "Edit mate properties"; going back to null clears the text.
            var mate = documentViewInstance.CurrentMate;
            if (prevMate != mate)
            {
                if (mate != null)
                {
                    documentViewInstance.DocumentViewForm.SetStatusBarText(1, "Edit mate properties");
                }
                else
                {
                    documentViewInstance.DocumentViewForm.SetStatusBarText(1, "");
                }
            }

            prevMate = mate;
        }

        private static void ApplyCallbackCameraState(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            // Assigned without a null check, so a callback without camera state overwrites the
            // stored one with whatever value it carries.
            documentViewInstance.CurrentCameraState = callback.CameraState;
        }

        private static bool ApplyCallbackSelection(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            // A null list leaves the current selection untouched; an empty list clears all
            // selections below and still returns true.
            if (callback.Selections == null)
            {
                return false;
            }

            var docData = documentViewInstance.Document.GetState_DataModel();

            var superassemblies = docData.GetSuperAssemblies() as MBA2ArrayList;

            Dictionary<int, PartDesignData> superassembliesById = new Dictionary<int, PartDesignData>();
            // Every superassembly loses its selection before the callback's selections are
            // applied. Dictionary.Add throws if two superassemblies share an InternalUID.
            foreach (var superassembly in superassemblies.Items)
            {
                var partDesignData = superassembly as PartDesignData;
                partDesignData.RemoveAllSelections();
                superassembliesById.Add(partDesignData.InternalUID, partDesignData);
            }

            documentViewInstance.TreeViewPanelDataContext.FullResetSelect(new[]
            {
                TreeViewPanelItem.Type.PCBBoard,
                TreeViewPanelItem.Type.Stepfile,
                TreeViewPanelItem.Type.BottomSideComponentsList,
                TreeViewPanelItem.Type.TopSideComponentsList,
                TreeViewPanelItem.Type.UnknownSideComponentsList,
                TreeViewPanelItem.Type.Component,
                TreeViewPanelItem.Type.MatedItemA,
                TreeViewPanelItem.Type.MatedItemB,
            });

            // Mate entries in the tree are cleared only on a plain mouse click. A click that
            // produced a new mate, or any other command, keeps the mate tree selection.
            if (callback.CommandType == Command.CommandType.UserInput_MouseClick && callback.NewMatingResultPair == null)
            {
                documentViewInstance.TreeViewPanelDataContext.FullResetSelect(new[]
                {
                    TreeViewPanelItem.Type.MatingPair,
                    TreeViewPanelItem.Type.MatesList,
                });
            }

            foreach (var selection in callback.Selections)
            {
                Selection.SelectionType selectionType = selection.TypeOfSelection;
                switch (selectionType)
                {
                    case Selection.SelectionType.COMPONENT:
                        {
                            // The indexer throws KeyNotFoundException if the selection names a
                            // superassembly UID that is not in the data model.
                            var superassembly = superassembliesById[selection.SuperassemblyUID];
                            var components = superassembly.Components;

                            foreach (var component in components)
                            {
                                if (component.InternalUID == selection.ComponentUID)
                                {
                                    component.IsSelected = true;

                                    var trvBoard = documentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(selection.SuperassemblyUID, TreeViewPanelItem.Type.PCBBoard);
                                    // A superassembly without a PCB board node has no
                                    // per-component tree items, so its Stepfile node is selected
                                    // instead of the component.
                                    if (trvBoard == null)
                                    {
                                        var trvStepFile = documentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(selection.SuperassemblyUID, TreeViewPanelItem.Type.Stepfile);
                                        trvStepFile.IsSelected = true;
                                    }
                                    else
                                    {
                                        var trvComponent = trvBoard.FindRecursiveChild(component.InternalUID, TreeViewPanelItem.Type.Component);
                                        trvComponent.IsSelected = true;
                                    }

                                    // Stops after the first component with a matching UID.
                                    break;
                                }
                            }

                            break;
                        }

                    case Selection.SelectionType.ASSEMBLY:
                        {
                            var superassembly = superassembliesById[selection.SuperassemblyUID];
                            superassembly.IsSelected = true;

                            // The same fallback as for components: the PCBBoard node is preferred,
                            // and otherwise the Stepfile node of that superassembly is selected.
                            var trvBoard = documentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(selection.SuperassemblyUID, TreeViewPanelItem.Type.PCBBoard);
                            if (trvBoard == null)
                            {
                                trvBoard = documentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(selection.SuperassemblyUID, TreeViewPanelItem.Type.Stepfile);
                            }

                            trvBoard.IsSelected = true;
                            break;
                        }


                    // Face selections change nothing in the data model or the tree.
                    case Selection.SelectionType.FACE:
                        {
                            break;
                        }
                }
            }

            // Runs once, after all tree items have been marked, so it sees the complete selection
            // from this callback.
            documentViewInstance.UpdateSelectionFromTreeView(true);
            return true;
        }

        private static bool ApplyCallbackMate(DocumentViewInstance documentViewInstance, PlacementsHybridCollection placementsBeforeMate, ViewerCallback.ViewerCallback callback)
        {
            if (callback.NewMatingResultPair == null)
            {
                return false;
            }
            // Returning true for any new mate means every mate received from the viewer marks the
            // document modified.
            documentViewInstance.OnReceiveMatingPairFromViewer(callback.NewMatingResultPair, placementsBeforeMate);

            return true;
        }

        private static bool ApplyCallbackTransforms(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            // A null transform map means nothing moved. A non-null map returns true even when it
            // is empty or matches nothing, and that still marks the document modified.
            if (callback.SuperassembliesTransforms == null)
            {
                return false;
            }

            var docData = documentViewInstance.Document.GetState_DataModel();

            var superassemblies = docData.GetSuperAssemblies() as MBA2ArrayList;

            foreach (var superassembly in superassemblies.Items)
            {
                var superassemblyDataModel = superassembly as IMBA_PartDataModel;
                var type = superassemblyDataModel.GetPartType();

                // Only panel and free 3D solid model parts take transforms; parts of any other
                // type keep their current placement.
                if (type == TMBAPartType.ePT_Panel || type == TMBAPartType.ePT_Free3DSolidModel)
                {

                    PartDesignData super = superassemblyDataModel as PartDesignData;
                    // A superassembly missing from the map keeps its transform. With a map holding
                    // only UID 5, superassembly 7 is left untouched.
                    if (callback.SuperassembliesTransforms.ContainsKey(super.InternalUID))
                    {
                        var superTransformation = callback.SuperassembliesTransforms[super.InternalUID];
                        super.Transform = superTransformation.Transform;
                        var components = super.Components;
                        
                        foreach (var component in components)
                        {
                            // Components are matched by InternalUID within this superassembly's
                            // own map; a component that is not listed keeps its transform.
                            if (superTransformation.CompTransformations.ContainsKey(component.InternalUID))
                            {
                                var componentTransformation = superTransformation.CompTransformations[component.InternalUID];
                                component.Transform = componentTransformation.Transform;
                            }
                        }
                    }
                }
            }

            return true;
        }

        private static bool ApplyCallbackDistance(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            if (callback.MeasureDistanceResult == null)
            {
                return false;
            }

            // A distance result that arrives outside the two measuring modes is discarded, and the
            // method returns false.
            if (documentViewInstance.OperationMode == OperationMode.MeasureDistance ||
                documentViewInstance.OperationMode == OperationMode.MeasureDistanceMoveComponents)
            {
                MessagesManager.AddDistanceInfo(documentViewInstance, callback.MeasureDistanceResult);
                return true;
            }

            return false;
        }

        private static bool ApplyCallbackCollisions(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            if (callback.CheckCollisionsResult == null)
            {
                return false;
            }

            // Each collision becomes its own entry in the messages manager. The method returns
            // true even if the list is empty.
            foreach (Collision collision in callback.CheckCollisionsResult.Collisions)
            {
                MessagesManager.AddCollisionInfo(documentViewInstance, collision);
            }

            return true;
        }

        private static bool ApplyCallbackMessages(DocumentViewInstance documentViewInstance, ViewerCallback.ViewerCallback callback)
        {
            if (callback.Messages == null)
            {
                return false;
            }

            // Each message opens its own error box, so several messages give several boxes in a
            // row.
            foreach (var message in callback.Messages)
            {
                MessageBox.ShowError(message.ToFriendlyString(), "Error");
            }

            return true;
        }
    }
}
