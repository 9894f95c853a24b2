/*
 * Merges every layer stack of a cloned stackup into one master stack. The master is the stack of
 * the first single-stack section in the root branch. Each other stack is walked outward from the
 * layer that links it to the master: first upward in reverse, then downward. Each source layer
 * either takes over a master layer whose parameters are equal, or is copied into the master next
 * to a moving reference layer. Every time a source layer takes a master id, ReplaceLayerIdsInStack
 * rewrites that stack's spans, its transmission lines and all branch links, so later lookups see
 * the new ids. ConstructMasterStackup then rebuilds every other stack as a copy of the finished
 * master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    /// <summary>
    /// A helper class used to construct a master stack from a given <see cref="IStackup"/>.
    /// </summary>
    public static class MasterStackMaker
    {
        /// <summary>
        /// Returns the cloned stackup. When a master stack can be built, every other stack in it is
        /// rebuilt from that master. Otherwise the clone is returned without that rebuild.
        /// </summary>
        public static IStackup ConstructMasterStackup(IStackupDocumentInternal document)
        {
            // All merging below is done on the object returned by Clone, and that object is what
            // gets returned.
            var stackup = (document.Stackup as Stackup)?.Clone(document);
            var masterStack = ConstructMasterStackImpl(stackup);

            if (masterStack == null)
            {
                return stackup;
            }

            // This step relies on the merge having given each source layer the id of its master
            // layer, so enabled flags can be carried over by id.
            FillAllSubStacksByMasterStack(stackup, masterStack);

            return stackup;
        }

        /// <summary>
        /// Returns only the merged master stack of a fresh clone, leaving the other stacks as the
        /// merge left them. The flags drop layers that aren't shared, or skip stacks whose link
        /// layers can't be resolved, and ignoredStacks lists stack ids to leave out of the merge.
        /// </summary>
        public static ILayerStack ConstructMasterStack(IStackupDocumentInternal document, bool ignoreNonSharedLayers = false,
            bool ignoreUnConnectedStack = false, Guid[] ignoredStacks = null)
        {
            var stackup = (document.Stackup as Stackup)?.Clone(document);
            var masterStack = ConstructMasterStackImpl(stackup, ignoreNonSharedLayers, ignoreUnConnectedStack, ignoredStacks);

            return masterStack;
        }

        /// <summary>
        /// Returns null when no master stack can be found; otherwise merges each linked stack into
        /// the master and returns the master.
        /// </summary>
        private static LayerStack ConstructMasterStackImpl(Stackup stackup, bool ignoreNonSharedLayers = false, bool ignoreUnConnectedStack = false, Guid[] ignoredStacks = null)
        {
            HashSet<Guid> ignoredStacksSet = new HashSet<Guid>();

            if (ignoredStacks != null)
            {
                ignoredStacksSet.AddRange(ignoredStacks);
            }

            // Besides finding the master, this call moves it to index 0 of stackup.Stacks.
            LayerStack defaultStack = GetDefaultLayerStack(stackup);

            if (defaultStack == null || stackup == null)
            {
                return null;
            }
            // A section reached through more than one branch is merged only once, because its id
            // is recorded after all of its stacks are processed.
            HashSet<Guid> processedSections = new HashSet<Guid>();

            foreach (var branch in stackup.Branches)
            {
                foreach (var section in branch.BranchSections)
                {
                    if (section.Stacks.Count == 0 || processedSections.Contains(section.Id))
                    {
                        continue;
                    }

                    foreach (BranchSectionStack stackSection in section.Stacks)
                    {
                        // Sections without a stack id, with an id missing from the stackup, or
                        // with an id the caller excluded are skipped.
                        if (!stackSection.LayerStackId.HasValue ||
                            !stackup.Stacks.ContainsKey(stackSection.LayerStackId.Value)
                            || ignoredStacksSet.Contains(stackSection.LayerStackId.Value))
                        {
                            continue;
                        }

                        LayerStack stack = stackup.Stacks.GetByKey(stackSection.LayerStackId.Value);

                        // The master stack itself is the merge target, so it is never merged into
                        // itself.
                        if (stack == defaultStack)
                        {
                            continue;
                        }

                        // In this mode, a stack is merged only if its own link layer and its
                        // parent link layer both resolve to existing layers. The parent layer is
                        // looked up in the stack named by ParentLayerId's StackId.
                        if (ignoreUnConnectedStack)
                        {
                            if (stackSection.LayerId == null)
                            {
                                continue;
                            }

                            if (stackSection.ParentLayerId == null)
                            {
                                continue;
                            }

                            if (!stack.Layers.ContainsKey(stackSection.LayerId.Value.Id))
                            {
                                continue;
                            }

                            LayerStack parentStack = stackup.Stacks.Dictionary
                                .GetOrDefault(stackSection.ParentLayerId.Value.StackId, null);

                            if (parentStack == null)
                            {
                                continue;
                            }

                            if (!parentStack.Layers.ContainsKey(stackSection.ParentLayerId.Value.Id))
                            {
                                continue;
                            }
                        }

                        // Info must be current because the special-layer insertion reads the top
                        // and bottom overlay and solder mask layers from it.
                        stack.LayerStackInfo.CollectInfo();

                        // A stack without both link ends has no anchor in the master, so its
                        // layers are placed under the master's top electric layer.
                        if (stackSection.ParentLayerId == null || stackSection.LayerId == null)
                        {
                            InsertSpecialLayersIfExists(stackup, stack, defaultStack);
                            InsertUnlinkedStacks(stack, stackup, defaultStack);
                            continue;
                        }

                        InsertSpecialLayersIfExists(stackup, stack, defaultStack);

                        // Finds the master layer the section is linked to. If that id isn't in the
                        // master, no match is found and only the special layers were merged.
                        foreach (Layer layer in defaultStack.Layers)
                        {
                            if (layer.Id != stackSection.ParentLayerId.Value.Id)
                            {
                                continue;
                            }

                            // Layers above the link, nearest first. For example, [TopOverlay,
                            // Mask, L1, D1, L2(link), D2] filters to [L1, D1, L2, D2], takes [L1,
                            // D1] and reverses to [D1, L1].
                            var layersBeforeRef = stack.Layers
                                .Where(x => !x.IsOverlay() && !x.IsSolderMask())
                                .TakeWhile(x => x.LayerId != stackSection.LayerId)
                                .Reverse()
                                .ToList();
                            // The master side of the upward walk: shared, non-surface layers above
                            // the linked master layer, nearest first.
                            var parentLayersBeforeRef = defaultStack.Layers.Where(x => !x.IsOverlay() && !x.IsSolderMask() && !x.IsSurface() && x.IsShared)
                                .TakeWhile(x => x != layer)
                                .Reverse()
                                .ToList();

                            if (ignoreNonSharedLayers)
                            {
                                layersBeforeRef.RemoveAll(l => !l.IsShared);
                                parentLayersBeforeRef.RemoveAll(l => !l.IsShared);
                            }
                            // Sort reversed layers
                            InsertLayersToDefaultStack(stackup, defaultStack, stack, layer, layersBeforeRef,
                                parentLayersBeforeRef, true);

                            // Recomputed after the upward pass because that pass swapped layer
                            // objects in stack.Layers. The list starts with the link layer itself,
                            // so it is matched against the master's linked layer first.
                            var layersAfterRef = stack.Layers.Where(x => !x.IsOverlay() && !x.IsSolderMask())
                                .SkipWhile(l => l.LayerId != stackSection.LayerId).ToList();

                            var parentLayersAfterRef = defaultStack.Layers.Where(x => !x.IsOverlay() && !x.IsSolderMask() && !x.IsSurface() &&  x.IsShared)
                                .SkipWhile(x => x != layer).ToList();

                            if (ignoreNonSharedLayers)
                            {
                                layersAfterRef.RemoveAll(l => !l.IsShared);
                                parentLayersAfterRef.RemoveAll(l => !l.IsShared);
                            }

                            // Sort from current to end layers
                            InsertLayersToDefaultStack(stackup, defaultStack, stack, layer, layersAfterRef,
                                parentLayersAfterRef);

                            // Only one master layer can carry the link id, and both passes already
                            // used it.
                            break;
                        }

                        // Update final aggregated stackup layer properties
                        defaultStack.LayerStackInfo.CollectInfo();
                    }

                    processedSections.Add(section.Id);
                }
            }

            // Refreshes aggregated properties after all insertions, including copies whose
            // neighbours changed later.
            foreach (var layer in defaultStack.Layers)
            {
                layer?.AggregatedProperties?.Update();
            }

            defaultStack?.LayerStackInfo?.CollectInfo();

            return defaultStack;
        }

        /// <summary>
        /// Picks the stack of the first section, in the root branch's order, that holds exactly one
        /// stack with an id. Returns null when there is no root branch, the root branch has no root
        /// section, or no section qualifies.
        /// </summary>
        private static LayerStack GetDefaultLayerStack(Stackup stackup)
        {
            var masterBranch = stackup.Branches.FirstOrDefault(x => !x.ParentBranchId.HasValue);

            // A root branch has no ParentBranchId, and a root section has no ParentSectionId.
            if (masterBranch?.BranchSections.FirstOrDefault(x => !x.ParentSectionId.HasValue) == null

            )
            {
                return null;
            }

            var sectionsForCheck = masterBranch?.BranchSections.ToList();

            while (sectionsForCheck.Count > 0)
            {
                var section = sectionsForCheck[0];

                // Sections with several stacks are passed over, since a single stack is needed to
                // serve as the master.
                if (section.Stacks.Count == 1 && section.Stacks[0].LayerStackId.HasValue)
                {
                    var defaultMasterId = section.Stacks[0].LayerStackId.Value;
                    var defaultStack = stackup.Stacks.GetByKey(defaultMasterId);

                    // Remove then Insert(0) makes the master the first entry of stackup.Stacks.
                    stackup.Stacks.Remove(defaultStack);
                    stackup.Stacks.Insert(0, defaultStack);

                    return defaultStack;
                }

                sectionsForCheck.Remove(section);
            }

            return null;
        }

        /// <summary>
        /// Inserts the top and the bottom meta and overlay layers at the beginning and the end of the given master
        /// stack.
        /// </summary>
        /// <param name="defaultStack">The master stack.</param>
        /// <param name="stack">The stackup layer stack.</param>
        private static void InsertSpecialLayersIfExists(Stackup stackup, LayerStack stack, LayerStack defaultStack)
        {
            // Solder Mask
            if (stack.LayerStackInfo.TopSolderMaskLayer != null)
            {
                // The order of the four steps matters. A top mask placed at 0 is then pushed down
                // by a top overlay inserted at 0, so the overlay ends above the mask. Likewise the
                // bottom mask goes in before the bottom overlay, which is appended below it.
                Layer topSolderMask = stack.LayerStackInfo.TopSolderMaskLayer as Layer;
                Layer defaultTopSolderMask = defaultStack.LayerStackInfo.TopSolderMaskLayer as Layer;

                TryInsertSolderLayers(stackup, stack, defaultStack, topSolderMask, defaultTopSolderMask, false);
            }

            // Overlay
            if (stack.LayerStackInfo.TopOverlayLayer != null)
            {
                Layer topOverlay = stack.LayerStackInfo.TopOverlayLayer as Layer;

                // Overlays are never compared. If the master already has one, the source overlay
                // simply takes its id.
                if (defaultStack.LayerStackInfo.TopOverlayLayer is Layer defaultTopOverlay)
                {
                    ReplaceLayerIdsInStack(stackup, stack, topOverlay, defaultTopOverlay.Id);
                }
                else
                {
                    // Without a master overlay, a copy is added at the very top, and the source
                    // overlay is renamed to the copy's id.
                    defaultTopOverlay = GetDefaultLayerByStackLayer(stackup, defaultStack, topOverlay);
                    ReplaceLayerIdsInStack(stackup, stack, topOverlay, defaultTopOverlay.Id);
                    defaultStack.Layers.Insert(0, defaultTopOverlay);
                }
            }

            // Solder Mask
            if (stack.LayerStackInfo.BotSolderMaskLayer != null)
            {
                Layer botSolderMask = stack.LayerStackInfo.BotSolderMaskLayer as Layer;
                Layer defaultBotSolderMask = defaultStack.LayerStackInfo.BotSolderMaskLayer as Layer;

                TryInsertSolderLayers(stackup, stack, defaultStack, botSolderMask, defaultBotSolderMask, true);
            }

            // Overlay
            if (stack.LayerStackInfo.BotOverlayLayer != null)
            {
                Layer botOverlay = stack.LayerStackInfo.BotOverlayLayer as Layer;

                if (defaultStack.LayerStackInfo.BotOverlayLayer is Layer defaultBotOverlay)
                {
                    ReplaceLayerIdsInStack(stackup, stack, botOverlay, defaultBotOverlay.Id);
                }
                else
                {
                    defaultBotOverlay = GetDefaultLayerByStackLayer(stackup, defaultStack, botOverlay);
                    ReplaceLayerIdsInStack(stackup, stack, botOverlay, defaultBotOverlay.Id);
                    // Inserting at Count appends the bottom overlay as the last master layer.
                    defaultStack.Layers.Insert(defaultStack.Layers.Count, defaultBotOverlay);
                }
            }
        }

        /// <summary>
        /// A source mask whose dielectric parameters equal the master's mask just takes the master
        /// id. Otherwise a copy goes next to the master mask: below it for bottom, above it for
        /// top. With no master mask, the copy goes beside the overlay, on the board side, or at the
        /// outer end of the master stack.
        /// </summary>
        private static void TryInsertSolderLayers(Stackup stackup, LayerStack stack, LayerStack defaultStack, Layer sourceLayer, Layer defaultLayer, bool bottom)
        {
            if (defaultLayer != null && IsExportedDielectricParametersEquals(sourceLayer, defaultLayer))
            {
                ReplaceLayerIdsInStack(stackup, stack, sourceLayer, defaultLayer.Id);
                return;
            }

            // Default outer position: the end for bottom masks, index 0 for top masks.
            int pos = bottom ? defaultStack.Layers.Count: 0;

            if (defaultLayer != null)
            {
                // Example: a master top mask at index 1 gives pos 1, so the copy goes above it. A
                // master bottom mask at 8 gives 9, below it.
                pos = defaultStack.Layers.IndexByKey(defaultLayer.Id);
                pos = bottom ? pos + 1 : pos;
            }
            else
            {
                // Taking the overlay's own index puts the bottom mask above the bottom overlay.
                if (bottom && defaultStack.LayerStackInfo.BotOverlayLayer != null)
                {
                    pos = defaultStack.Layers.IndexByKey(defaultStack.LayerStackInfo.BotOverlayLayer.Id);
                }

                if (!bottom && defaultStack.LayerStackInfo.TopOverlayLayer != null)
                {
                    // Adding one puts the top mask below the top overlay.
                    pos = defaultStack.Layers.IndexByKey(defaultStack.LayerStackInfo.TopOverlayLayer.Id) + 1;
                }
            }

            defaultLayer = GetDefaultLayerByStackLayer(stackup, defaultStack, sourceLayer);
            ReplaceLayerIdsInStack(stackup, stack, sourceLayer, defaultLayer.Id);
            defaultStack.Layers.Insert(pos, defaultLayer);
        }

        /// <summary>
        /// Aggregated properties are refreshed on both layers first, so the comparison uses current
        /// values.
        /// </summary>
        private static bool IsExportedDielectricParametersEquals(Layer sourceLayer, Layer parentLayer)
        {
            sourceLayer.AggregatedProperties?.Update();
            parentLayer.AggregatedProperties?.Update();

            return LayerHelper.IsDielectricLayersEquals(sourceLayer, parentLayer);
        }

        private static bool IsExportedElectricalParametersEquals(Layer sourceLayer, Layer parentLayer)
        {
            sourceLayer.AggregatedProperties?.Update();
            parentLayer.AggregatedProperties?.Update();

            return LayerHelper.IsElectricalLayersEquals(sourceLayer, parentLayer);
        }

        /// <summary>
        /// Walks the source layers and the master's parent layers side by side, outward from
        /// refLayer, moving refLayer to the last matched or inserted master layer. Shared layers
        /// are paired electric-to-electric and dielectric run to dielectric run. The non-shared
        /// layers are added together at the end, next to the final reference.
        /// </summary>
        private static void InsertLayersToDefaultStack(Stackup stackup, LayerStack defaultStack, LayerStack sourceStack,
            Layer refLayer, List<Layer> layersToInsert, List<Layer> parentLayers, bool reverse = false)
        {
            if (!layersToInsert.Any())
            {
                return;
            }

            // Only shared between sections
            // Insert remaining and exit
            if (parentLayers.Count == 0)
            {
                // With nothing in the master to pair against, all layers are copied in list order
                // next to the reference.
                InsertLayerList(stackup, defaultStack, sourceStack, layersToInsert, refLayer, reverse);
                return;
            }

            var shared = layersToInsert.Where(x => x.IsShared).ToList();
            var notShared = layersToInsert.Where(x => !x.IsShared).ToList();

            while (shared.Count > 0)
            {
                // A null reference ends the walk at once, and the non-shared layers are not
                // inserted.
                if (refLayer == null)
                {
                    return;
                }

                // Insert remaining and exit
                if (parentLayers.Count == 0)
                {
                    InsertLayerList(stackup, defaultStack, sourceStack, shared, refLayer, reverse);
                    break;
                }
                // Both lists are consumed from the front, so index 0 is always the next layer
                // outward on each side.
                var layerToInsert = shared[0];
                var parentLayer = parentLayers[0];

                // Different position in parent section, need to add layer to reference layer and move reference to last
                // layer of inserted chains or current matched parent layer
                if (!layerToInsert.IsElectric() && parentLayer.IsElectric())
                {
                    // Case: the source has dielectrics where the master already has its next
                    // electric layer. The whole leading dielectric run is copied in before
                    // matching resumes. Because layerToInsert is itself non-electric, the run
                    // holds at least one layer, and the last copy becomes the new reference.
                    var layersToInsertNow = shared.TakeWhile(x => !x.IsElectric()).ToList();

                    var lastInsertedCopy = InsertLayerList(stackup, defaultStack, sourceStack, layersToInsertNow, refLayer, reverse);

                    foreach (var layer in layersToInsertNow)
                    {
                        shared.Remove(layer);
                    }

                    refLayer = lastInsertedCopy ?? parentLayer;

                    continue;
                }

                // Different position in parent section, try to find nearest electrical layer and set as reference
                if (layerToInsert.IsElectric() && !parentLayer.IsElectric())
                {
                    // Case: the source has an electric layer where the master has dielectrics. The
                    // master dielectrics are skipped up to its next electric layer, which becomes
                    // both the parent layer and the reference. If none exists, parentLayers is
                    // emptied and the rest is copied.
                    refLayer = TryFindElectricLayer(parentLayers, refLayer, ref parentLayer);

                    if (parentLayers.Count == 0)
                    {
                        InsertLayerList(stackup, defaultStack, sourceStack, shared, refLayer, reverse);
                        break;
                    }
                }

                // Matching electrical layers
                if (layerToInsert.IsElectric())
                {
                    // Electric pair: either the source takes the master id, or a copy is placed
                    // beside the parent layer. Either way the result is the next reference, and
                    // both layers are consumed.
                    refLayer = MatchElectricalLayers(stackup, sourceStack, defaultStack, parentLayer, layerToInsert,
                        shared, reverse);
                    shared.Remove(layerToInsert);
                    parentLayers.Remove(parentLayer);

                    continue;
                }

                // Matching all dielectric layers between electric layers
                var layersBetweenElectrics = shared.TakeWhile(x => !x.IsElectric()).ToList();
                // Both leading layers are dielectric here, so each run holds at least one layer.
                var parentLayersBetweenElectrics = parentLayers.TakeWhile(x => !x.IsElectric()).ToList();

                if (layersBetweenElectrics.Count == 0 && parentLayersBetweenElectrics.Count == 0)
                {
                    continue;
                }

                for (var i = 0; i < layersBetweenElectrics.Count; i++)
                {
                    var layer = layersBetweenElectrics[i];

                    // Dielectrics are paired by position within the run. Example: a source run of
                    // 3 against a master run of 2 matches the first two, and the third is inserted
                    // as a copy next to the reference. Master dielectrics without a partner are
                    // still consumed below.
                    refLayer = i < parentLayersBetweenElectrics.Count
                        ? MatchDielectricLayers(stackup, sourceStack, defaultStack, layer, parentLayersBetweenElectrics[i], refLayer, shared, reverse)
                        : InsertLayer(stackup, sourceStack, defaultStack, refLayer, layer, reverse);
                }

                foreach (var layer in layersBetweenElectrics)
                {
                    shared.Remove(layer);
                }

                foreach (var parentLayerBetweenElectrics in parentLayersBetweenElectrics)
                {
                    parentLayers.Remove(parentLayerBetweenElectrics);
                }
            }

            if (notShared.Count > 0)
            {
                InsertLayerList(stackup, defaultStack, sourceStack, notShared, refLayer, reverse);
            }
        }

        /// <summary>
        /// Removes leading non-electric layers from parentLayers. The first electric layer becomes
        /// both refParent and the returned reference. If there is no electric layer, the list ends
        /// up empty and refLayer comes back unchanged.
        /// </summary>
        private static Layer TryFindElectricLayer(List<Layer> parentLayers, Layer refLayer, ref Layer refParent)
        {
            var layersAfterCurrent = new List<Layer>();

            foreach (var parentLayer in parentLayers)
            {
                if (parentLayer.IsElectric())
                {
                    refParent = parentLayer;
                    refLayer = parentLayer;
                    break;
                }

                layersAfterCurrent.Add(parentLayer);
            }

            foreach (var layer in layersAfterCurrent)
            {
                parentLayers.Remove(layer);
            }

            return refLayer;
        }

        /// <summary>
        /// On equal electrical parameters, the source layer takes the master layer's id and the
        /// master layer is returned. Otherwise a copy is inserted next to the parent layer, not
        /// next to the running reference, and the copy is returned.
        /// </summary>
        private static Layer MatchElectricalLayers(Stackup stackup, LayerStack sourceStack, LayerStack defaultStack, Layer parentLayer, Layer layer, List<Layer> layersToInsert, bool reverse)
        {
            if (IsExportedElectricalParametersEquals(layer, parentLayer))
            {
                ReplaceExistingLayers(stackup, sourceStack, layer, parentLayer, layersToInsert);
                ReplaceLayerIdsInStack(stackup, sourceStack, layer, parentLayer.Id);
                return parentLayer;
            }

            return InsertLayer(stackup, sourceStack, defaultStack, parentLayer, layer, reverse);
        }

        /// <summary>
        /// In reverse mode the index is IndexOf(parent), clamped to 0, so the copy lands directly
        /// above the parent. For example, a parent at 3 gives insert index 3.
        /// </summary>
        private static Layer InsertLayer(Stackup stackup, LayerStack sourceStack, LayerStack defaultStack, Layer parentLayer, Layer layer, bool reverse)
        {
            Layer parentLayerCopy = GetDefaultLayerByStackLayer(stackup, defaultStack, layer);
            ReplaceLayerIdsInStack(stackup, sourceStack, layer, parentLayerCopy.Id);

            // In forward mode the copy goes right below the parent. A parent missing from the
            // master gives -1, which is clamped to 0 in reverse mode and becomes 0 in forward
            // mode.
            var index = reverse ? defaultStack.Layers.IndexOf(parentLayer) : defaultStack.Layers.IndexOf(parentLayer) + 1;
            defaultStack.Layers.Insert(index < 0 ? 0 : index, parentLayerCopy);

            return parentLayerCopy;
        }

        /// <summary>
        /// Same equality path as MatchElectricalLayers, but uses dielectric parameters. A non-equal
        /// layer is copied next to the running reference instead of the parent layer.
        /// </summary>
        private static Layer MatchDielectricLayers(Stackup stackup, LayerStack sourceStack, LayerStack defaultStack, Layer layer, Layer parentLayer, Layer refLayer, List<Layer> layersToInsert, bool reverse)
        {
            if (IsExportedDielectricParametersEquals(layer, parentLayer))
            {
                ReplaceExistingLayers(stackup, sourceStack, layer, parentLayer, layersToInsert);
                ReplaceLayerIdsInStack(stackup, sourceStack, layer, parentLayer.Id);

                return parentLayer;
            }

            var parentLayerCopy = GetDefaultLayerByStackLayer(stackup, defaultStack, layer);
            ReplaceLayerIdsInStack(stackup, sourceStack, layer, parentLayerCopy.Id);
            int index;

            if (reverse)
            {
                // In reverse mode a copy normally goes above the reference. When the reference is
                // the master's top electric layer, it goes below instead. Example: top electric at
                // 2 gives index 3.
                index = refLayer == defaultStack.LayerStackInfo.TopElectricLayer
                    ? defaultStack.Layers.IndexOf(refLayer) + 1
                    : defaultStack.Layers.IndexOf(refLayer);
            }
            else
            {
                // In forward mode a copy normally goes below the reference. When the reference is
                // the master's bottom electric layer, it goes above instead, at the reference's
                // own index.
                index = refLayer == defaultStack.LayerStackInfo.BotElectricLayer
                    ? defaultStack.Layers.IndexOf(refLayer)
                    : defaultStack.Layers.IndexOf(refLayer) + 1;
            }

            defaultStack.Layers.Insert(index < 0 ? 0 : index, parentLayerCopy);

            return parentLayerCopy;
        }

        /// <summary>
        /// Before the source layer takes parentLayer's id, any other source layer already holding
        /// that id is moved to a fresh id so the two keys don't collide. If that layer is still
        /// waiting in layersToInsert, its replacement object is put in its place so later steps
        /// work on the live layer.
        /// </summary>
        private static void ReplaceExistingLayers(Stackup stackup, LayerStack sourceStack, Layer layer, Layer parentLayer, List<Layer> layersToInsert)
        {
            if (sourceStack.Layers.ContainsKey(parentLayer.Id) && layer.Id != parentLayer.Id)
            {
                var oldLayer = sourceStack.Layers.GetByKey(parentLayer.Id);
                var newLayer = ReplaceLayerIdsInStack(stackup, sourceStack, oldLayer, Guid.NewGuid());
                var oldLayerIndex = layersToInsert.IndexOf(oldLayer);

                if (oldLayerIndex >= 0)
                {
                    layersToInsert.Remove(oldLayer);
                    layersToInsert.Insert(oldLayerIndex, newLayer);
                }
            }
        }

        /// <summary>
        /// Forward mode inserts after the reference and advances the index to keep order. Reverse
        /// mode reuses one index, so each copy pushes the earlier ones down. For example, [a,b]
        /// reversed above ref at 5 gives b,a,ref, which restores the original top-down order of the
        /// reversed list. Returns the last copy inserted, or null when the list is empty.
        /// </summary>
        private static Layer InsertLayerList(Stackup stackup, LayerStack defaultStack, LayerStack stack, IList<Layer> layersToInsert,
            Layer refLayer, bool reverse)
        {
            // A reference missing from the master gives -1. Forward mode then starts at 0, and
            // reverse mode is clamped to 0, so both insert at the top.
            var index = defaultStack.Layers.IndexOf(refLayer);
            index = reverse ? index : ++index;

            Layer layerCopy = null;
            foreach (var layer in layersToInsert)
            {
                layerCopy = GetDefaultLayerByStackLayer(stackup, defaultStack, layer);
                ReplaceLayerIdsInStack(stackup, stack, layer, layerCopy.Id);
                defaultStack.Layers.Insert(index < 0 ? 0 : index, layerCopy);
                if (!reverse)
                {
                    index++;
                }
            }

            return layerCopy;
        }

        /// <summary>
        /// Places the layers of a stack without a link under the master's top electric layer, in
        /// their source order. Each copy becomes the anchor for the next one. Overlay and solder
        /// mask layers are filtered out before the loop, since the special-layer step handles them.
        /// </summary>
        private static void InsertUnlinkedStacks(LayerStack stack, Stackup stackup, LayerStack defaultStack)
        {
            Layer refLayer = defaultStack.LayerStackInfo.TopElectricLayer as Layer;
            var layers = stack.Layers.Where(x => !x.IsOverlay() && !x.IsSolderMask()).ToList();
             
            for (var i = 0; i < layers.Count; i++)
             {
                Layer layer = layers[i];
                // The copy is stamped with the master stack id.
                Layer defaultStackLayer = GetDefaultLayerByStackLayer(stackup, defaultStack, layer);
                ReplaceLayerIdsInStack(stackup, stack, layer, defaultStackLayer.Id);

                try
                {
                    if (layer == stack.LayerStackInfo.TopOverlayLayer || layer == stack.LayerStackInfo.TopSolderMaskLayer)
                    {
                        defaultStack.Layers.Insert(0, defaultStackLayer);
                        continue;
                    }

                    if (layer == stack.LayerStackInfo.BotOverlayLayer ||
                        layer == stack.LayerStackInfo.BotSolderMaskLayer)
                    {
                        defaultStack.Layers.Insert(0, defaultStackLayer);
                        continue;
                    }

                    // When refLayer is null or its id isn't in the master, the master's top
                    // electric layer is used as the anchor. If that layer is also absent, IndexOf
                    // gives -1 and the insert index becomes 0.
                    var refDefaultStackLayer = defaultStack.Layers.Dictionary.GetOrDefault(
                        refLayer?.Id ?? Guid.Empty) ?? defaultStack.LayerStackInfo.TopElectricLayer as Layer;
                    var refIndex = defaultStack.Layers.IndexOf(refDefaultStackLayer) + 1;

                    defaultStack.Layers.Insert(refIndex, defaultStackLayer);
                }
                finally
                {
                    // Runs on every path, including the continue branches, so the next layer is
                    // always anchored to this copy.
                    refLayer = defaultStackLayer;
                }
             }
        }

        /// <summary>
        /// Builds a new layer for layerStack, with layerId when given or a new Guid otherwise. It
        /// copies name, display name, revision and type, plus each property entry one key at a
        /// time. IsEnabled is not copied.
        /// </summary>
        private static Layer GetDefaultLayerByStackLayer(Stackup stackup, LayerStack layerStack, Layer sourceLayer, Guid? layerId = null)
        {
            var newId = layerId ?? Guid.NewGuid();
            var copy = new Layer(stackup, newId, sourceLayer.Source)
            {
                StackId = layerStack.Id,
                Name = sourceLayer.Name,
                DisplayName = sourceLayer.DisplayName,
                RevisionDate = sourceLayer.RevisionDate,
                RevisionId = sourceLayer.RevisionId,
                TypeId = sourceLayer.TypeId,
                Type = sourceLayer.Type
            };

            foreach (var property in sourceLayer.Properties)
            {
                copy.Properties[property.Key] = property.Value;
            }

            // Refreshes aggregated properties so comparisons and stack info see the copied
            // property values.
            copy.AggregatedProperties.Update();

            return copy;
        }

        /// <summary>
        /// Swaps sourceLayer for a new Layer with destinationLayerId at the same position in
        /// sourceStack, then retargets everything that pointed at the old id. Only stack id, type
        /// and enabled flag carry over to the new layer; its properties are not copied.
        /// </summary>
        private static Layer ReplaceLayerIdsInStack(Stackup stackup, LayerStack sourceStack, Layer sourceLayer, Guid destinationLayerId)
        {
            int indexOfLayer = sourceStack.Layers.IndexOf(sourceLayer);

            sourceStack.Layers.RemoveByKey(sourceLayer.Id);

            var newLayer = new Layer(stackup, destinationLayerId, sourceLayer.Source)
            {
                StackId = sourceLayer.StackId,
                TypeId = sourceLayer.TypeId,
                Type = sourceLayer.Type,
                IsEnabled = sourceLayer.IsEnabled
            };

            sourceStack.Layers.Insert(indexOfLayer, newLayer);

            // Drill and via spans of this stack that start or stop on the old layer are moved to
            // the new id.
            sourceStack.DrillSpans.Where(x => x.StartLayerId == sourceLayer.Id).ForEach(x => x.StartLayerId = destinationLayerId);
            sourceStack.DrillSpans.Where(x => x.StopLayerId == sourceLayer.Id).ForEach(x => x.StopLayerId = destinationLayerId);
            sourceStack.ViaSpans.Where(x => x.StartLayerId == sourceLayer.Id).ForEach(x => x.StartLayerId = destinationLayerId);
            sourceStack.ViaSpans.Where(x => x.StopLayerId == sourceLayer.Id).ForEach(x => x.StopLayerId = destinationLayerId);

            // Transmission lines keyed by the old layer need a new key, so clones are gathered
            // first and swapped in after the loop. That leaves the enumerated collection untouched
            // until the loop ends.
            Dictionary<TransmissionLineId, TransmissionLine> transmissionLinesToReplace = new Dictionary<TransmissionLineId, TransmissionLine>();

            foreach (var transmissionLine in stackup.TransmissionLines.Where(x => x.Id.StackId == sourceStack.Id))
            {
                if (transmissionLine.TopRefLayerId == sourceLayer.Id)
                {
                    transmissionLine.TopRefLayerId = destinationLayerId;
                }

                if (transmissionLine.BottomRefLayerId == sourceLayer.Id)
                {
                    transmissionLine.BottomRefLayerId = destinationLayerId;
                }

                if (transmissionLine.Id.LayerId == sourceLayer.Id)
                {
                    transmissionLinesToReplace.Add(transmissionLine.Id, transmissionLine.Clone(new TransmissionLineId(transmissionLine.Id.ProfileId, destinationLayerId, sourceStack.Id)));
                }
            }

            foreach (var kvp in transmissionLinesToReplace)
            {
                stackup.TransmissionLines.RemoveByKey(kvp.Key);
                stackup.TransmissionLines.Add(kvp.Value);
            }

            // Branch links are updated across all branches, not just sourceStack's, because a
            // child section's ParentLayerId can point at this layer.
            var branchSections = stackup.Branches.SelectMany(x => x.BranchSections).SelectMany(x => x.Stacks).ToList();
            branchSections.Where(x => x.ParentLayerId == sourceLayer.LayerId).ForEach(x => x.ParentLayerId = newLayer.LayerId);
            branchSections.Where(x => x.LayerId == sourceLayer.LayerId).ForEach(x => x.LayerId = newLayer.LayerId);

            return newLayer;
        }

        /// <summary>
        /// Rebuilds every non-master stack as a copy of the master, with the same layer ids and
        /// order, stamped with that stack's id.
        /// </summary>
        private static void FillAllSubStacksByMasterStack(Stackup stackup, LayerStack masterStack)
        {
            foreach (var stack in stackup.Stacks.Where(s => s != masterStack))
            {
                // Enabled flags are captured by id before the clear. This works because the merge
                // gave source layers their master ids.
                var enabledLayersBeforeRecalculation = stack.Layers.Where(x => x.IsEnabled)
                    .ToDictionary(x => x.Id, x => x);

                stack.Layers.Clear();

                // Duplicate layers from master stack to all sub stacks
                for (var i = 0; i < masterStack.Layers.Count; i++)
                {
                    var masterLayer = masterStack.Layers[i];
                    // Passing masterLayer.Id keeps ids equal across stacks, so spans, transmission
                    // lines and branch links that use master ids still resolve in every stack.
                    var copy = GetDefaultLayerByStackLayer(stackup, stack, masterLayer, masterLayer.Id);

                    // Only master layers that were enabled in this stack before the rebuild are
                    // set enabled. All others keep the default that the Layer constructor gives
                    // them.
                    if (enabledLayersBeforeRecalculation.ContainsKey(masterLayer.Id))
                    {
                        copy.IsEnabled = true;
                    }

                    stack.Layers.Add(copy);
                }

                // Recollects info so the top and bottom overlay, mask and electric layers reflect
                // the rebuilt layer list.
                stack.LayerStackInfo.CollectInfo();
            }
        }
    }
}
