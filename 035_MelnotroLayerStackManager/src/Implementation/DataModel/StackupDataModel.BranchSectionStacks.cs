/*
 * Keeps branch sections and their sub-stacks in step with the layer stacks they reference. When a
 * sub-stack's connection changes, its layer stack is re-synced against a master stack: shared
 * layers above and below the connection are removed and cloned back in from the master. The change
 * then spreads to dependent sections through maps from old to new LayerId, paired by position.
 * Other members build default templates and a default chain of sections, delete sub-stacks while
 * reparenting sections, and grow or shrink the run of shared layers, reconnecting sections by
 * layer Ids that a section and its parent have in common.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.LayerSchema;
// ReSharper disable InconsistentNaming
// ReSharper disable PossibleInvalidOperationException

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class StackupDataModel
    {
        /// <summary>
        /// Applies an edited sub-stack to its stored counterpart. A change of parent layer or
        /// connection layer first re-syncs the referenced layer stack against a master stack and
        /// remaps dependent sections; the edit is then copied over, and the connection layer and
        /// linked intrusions are adjusted afterwards.
        /// </summary>
        public void UpdateBranchSectionStack(BranchSectionId branchSectionId, IBranchSectionStackData stack)
        {
            // Each GetByKey lookup assumes the branch, section and sub-stack already exist.
            var originalData = StackupImpl.Branches.GetByKey(branchSectionId.BranchId).BranchSections.GetByKey(branchSectionId.Id).Stacks.GetByKey(stack.Id);
            // Defaults to the edited value; replaced by the id SynchronizeWithSharedLayers reports
            // when a re-sync runs.
            LayerId? connectionLayerId = stack.LayerId;
            // Only a change at either end of the connection triggers the layer re-sync; other
            // edits go straight to the mapping step.
            if (stack.ParentLayerId != originalData.ParentLayerId || stack.LayerId != originalData.LayerId)
            {
                if (originalData.LayerStackId != null)
                {
                    if (StackupImpl.Stacks.Dictionary.ContainsKey((Guid)originalData.LayerStackId))
                    {
                        var currentStack = StackupImpl.Stacks.Dictionary.GetOrDefault((Guid)originalData.LayerStackId, null);

                        // Positional snapshot of the stack's electric master layers taken before
                        // the sync, so each old layer can be paired with whatever layer sits at
                        // the same index afterwards.
                        var layerMapBefore = new Dictionary<int, Layer>();
                        FillSharedLayersMap(currentStack, layerMapBefore);

                        // The edited stack's id is passed in ignoredStacks, so its current layers
                        // are not part of the master it is synced against.
                        var newMasterStack = MasterStackMaker.ConstructMasterStack(Document,
                          ignoreNonSharedLayers: false,
                          ignoredStacks: new[] { (Guid)originalData.LayerStackId });

                        // Returns originalData.LayerId, which GetLayersBelow may have repointed at
                        // the clone of the new connection layer.
                        connectionLayerId = SynchronizeWithSharedLayers(stack, originalData, newMasterStack);

                        var layerMapAfter = new Dictionary<int, Layer>();
                        // Same stack object read again after the sync, when the layers at each
                        // index may be cloned replacements.
                        FillSharedLayersMap(currentStack, layerMapAfter);

                        // The old-to-new LayerId pairs let sub-stacks hanging off a replaced layer
                        // be repointed and re-synced as well.
                        SyncSectionsFromCurrent(branchSectionId, newMasterStack, CombineLayersMap(layerMapBefore, layerMapAfter));
                    }
                }
            }

            // Copies the edited values onto the stored stack, including the caller's LayerId.
            Document.ApiToModelMapper.Map(stack, originalData);

            // Setting connectionLayerId after Map keeps the id chosen by the sync rather than the
            // one in the edited data; without a sync it equals stack.LayerId anyway.
            if (connectionLayerId != null)
            {
                originalData.LayerId = connectionLayerId;
            }

            // With linked intrusions the bottom value follows the top value, whatever bottom value
            // the edit carried.
            if (stack.IsLeftIntrusionsLinked)
            {
                originalData.IntrusionLeftBottom = stack.IntrusionLeftTop;
            }

            if (stack.IsRightIntrusionsLinked)
            {
                originalData.IntrusionRightBottom = stack.IntrusionRightTop;
            }
        }

        /// <summary>
        /// Pairs layers by index: before {0:A, 1:B} and after {0:C, 1:D} give A→C and B→D by
        /// LayerId. A before index missing from after throws KeyNotFoundException, and two before
        /// entries with the same LayerId make Add throw.
        /// </summary>
        private Dictionary<LayerId, LayerId> CombineLayersMap(Dictionary<int, Layer> layersBefore, Dictionary<int, Layer> layersAfter)
        {
            var map = new Dictionary<LayerId, LayerId>();
            foreach (var layer in layersBefore)
            {
                map.Add(layer.Value.LayerId, layersAfter[layer.Key].LayerId);
            }

            return map;
        }

        /// <summary>
        /// Keys every entry of ElectricMasterLayers by its position, shared or not; callers pass an
        /// empty dictionary since Add throws on a repeated index.
        /// </summary>
        private void FillSharedLayersMap(LayerStack layerStack, Dictionary<int, Layer> layersMap)
        {
            var layers = layerStack.LayerStackInfo.ElectricMasterLayers.ToList();
            for (var i = 0; i < layers.Count; i++)
            {
                layersMap.Add(i, layers[i] as Layer);
            }
        }

        /// <summary>
        /// Propagates a layer replacement: each sub-stack whose parent layer appears in layerMap is
        /// repointed to the mapped layer, its own layer stack is re-synced against the same master,
        /// and the map this produces is pushed on recursively through that sub-stack's section.
        /// </summary>
        private void SyncSectionsFromCurrent(
          BranchSectionId branchSectionId,
          ILayerStack masterStack,
          Dictionary<LayerId, LayerId> layerMap)
        {
            var branch = StackupImpl.Branches.GetByKey(branchSectionId.BranchId);
            // A missing section ends the walk with no changes.
            var bps = branch.BranchSections.FirstOrDefault(x => x.Id == branchSectionId.Id);
            if (bps == null)
            {
                return;
            }

            // The starting section plus sections of other branches that name it as parent;
            // sections of the same branch are not added by this filter.
            var branches = new List<BranchSection> { bps };

            foreach (var currentBranch in StackupImpl.Branches.Where(x => x.Id != branchSectionId.BranchId))
            {
                branches.AddRange(currentBranch.BranchSections.Where(
                  x => x.ParentSectionId == branchSectionId.Id));
            }

            foreach (var currentBranchSection in branches)
            {
                foreach (var subStack in currentBranchSection.Stacks)
                {
                    if (subStack.ParentLayerId != null)
                    {
                        if (layerMap.ContainsKey((LayerId)subStack.ParentLayerId))
                        {
                            if (subStack.LayerStackId != null)
                            {
                                if (StackupImpl.Stacks.Dictionary.ContainsKey((Guid)subStack.LayerStackId))
                                {
                                    var currentStack = StackupImpl.Stacks.Dictionary.GetOrDefault((Guid)subStack.LayerStackId, null);
                                    // The clone carries the mapped parent layer into the sync,
                                    // while subStack is the object whose LayerId the sync may
                                    // update; the return value is not needed here.
                                    var data = subStack.Clone();
                                    data.ParentLayerId = layerMap[(LayerId)subStack.ParentLayerId];

                                    var layerMapBefore = new Dictionary<int, Layer>();
                                    FillSharedLayersMap(currentStack, layerMapBefore);
                                    SynchronizeWithSharedLayers(data, subStack, masterStack);
                                    // The stored parent layer is updated only after the sync,
                                    // which compared against the old ids.
                                    subStack.ParentLayerId = layerMap[(LayerId)subStack.ParentLayerId];

                                    var layerMapAfter = new Dictionary<int, Layer>();
                                    FillSharedLayersMap(currentStack, layerMapAfter);

                                    // Recursing with this section's own map carries the change
                                    // down through each further level of dependent sections.
                                    SyncSectionsFromCurrent(currentBranchSection.BranchSectionId, masterStack, CombineLayersMap(layerMapBefore, layerMapAfter));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the stored layer stack around its connection to match masterStack: layers
        /// chosen above and below the connection are removed and master clones put in their place.
        /// Returns data.LayerId, possibly updated by GetLayersBelow.
        /// </summary>
        private LayerId? SynchronizeWithSharedLayers(
          IBranchSectionStackData newStack,
          BranchSectionStack data,
          ILayerStack masterStack)
        {
            // Any missing link (no layer stack id, unknown stack, no parent layer, parent layer
            // absent from the master, or no connection layer) leaves the stack untouched.
            if (newStack.LayerStackId == null ||
                !StackupImpl.Stacks.ContainsKey((Guid)newStack.LayerStackId) ||
                newStack.ParentLayerId == null ||
                !masterStack.Layers.ContainsKey(((LayerId)newStack.ParentLayerId).Id) ||
                newStack.LayerId == null)
            {
                return data.LayerId;
            }

            var layerStack = StackupImpl.Stacks.GetByKey((Guid)newStack.LayerStackId);
            var layersToAdd = new List<Layer>();
            var layersToRemove = new List<Layer>();

            // skippedLayers is the number of layers kept at the top, above the removed range, and
            // becomes the insertion index.
            GetLayersAbove(layerStack, newStack, masterStack, layersToAdd, layersToRemove, out var skippedLayers);
            // Both calls fill the shared lists; apart from FillLayersToRemove swapping kept layers
            // for copies, the stack changes only in the loops below.
            GetLayersBelow(data, layerStack, newStack, masterStack, layersToAdd, layersToRemove);

            foreach (var item in layersToRemove)
            {
                layerStack.Layers.Remove(item);
            }

            // Inserting every item at the same index reverses layersToAdd. Example: master layers
            // M1, M2, M3 above connection C, then B1: the above pass adds M3', M2', M1', the below
            // pass puts C', B1' in front giving B1', C', M3', M2', M1', and inserting each at
            // index k leaves M1', M2', M3', C', B1' top to bottom.
            foreach (var item in layersToAdd)
            {
                layerStack.Layers.Insert(skippedLayers, item);
            }

            // Runs after the layer list changes and before callers take their after snapshot of
            // LayerStackInfo.
            UpdateLayerStackInfo(layerStack);
            return data.LayerId;
        }

        /// <summary>
        /// Handles the part above the connection, comparing the stack's shared master layers before
        /// its old connection with the master's shared layers before the new connection.
        /// </summary>
        private void GetLayersAbove(
          LayerStack layerStack,
          IBranchSectionStackData newStack,
          ILayerStack masterStack,
          IList<Layer> layersToAdd,
          IList<Layer> layersToRemove,
          out int skippedLayers)
        {
            // get connection layer that will be added to current stack
            var connectionLayer = masterStack.Layers.GetByKey(((LayerId)newStack.ParentLayerId).Id);

            // calculate max count of layers to be enumerated from the master stack
            var masterLayerStackLayers = masterStack.LayerStackInfo.ElectricMasterLayers.ToList();
            // The old connection is found in this stack by the Id of newStack.LayerId.
            var oldConnectionLayer = (Layer)layerStack.Layers.GetByKey(((LayerId)newStack.LayerId).Id);

            var previousSharedMasterLayers = layerStack.LayerStackInfo.ElectricMasterLayers.Where(x => x.IsShared)
              .TakeWhile(x => x != oldConnectionLayer).ToList();
            var newSharedMasterLayers = masterLayerStackLayers
              .Where(x => x.IsShared).TakeWhile(x => x != connectionLayer).OfType<Layer>().ToList();

            // The smaller of the two counts is synced: 3 shared layers in the stack and 2 in the
            // master give 2.
            var sharedLayersToSync = previousSharedMasterLayers.Count;
            if (newSharedMasterLayers.Count < previousSharedMasterLayers.Count)
            {
                sharedLayersToSync = newSharedMasterLayers.Count;
            }

            // prepare layers that will be removed
            FillLayersToRemove(
              layerStack,
              layerStack.Layers.TakeWhile(x => x != oldConnectionLayer).Reverse(),
              sharedLayersToSync,
              layersToRemove,
              out skippedLayers);

            // prepare layers that will be added from master layer stack
            FillLayersToInsert(
              layerStack,
              masterStack.Layers.TakeWhile(x => x != connectionLayer).Reverse().OfType<Layer>(),
              sharedLayersToSync,
              layersToAdd);
        }

        /// <summary>
        /// Mirror of GetLayersAbove for the connection and everything below it; SkipWhile keeps the
        /// connection layer itself in the counts and in the remove and insert sequences, so the old
        /// connection can be replaced too.
        /// </summary>
        private void GetLayersBelow(
          BranchSectionStack data,
          LayerStack layerStack,
          IBranchSectionStackData newStack,
          ILayerStack masterStack,
          IList<Layer> layersToAdd,
          IList<Layer> layersToRemove)
        {
            var masterStackLayers = masterStack.Layers;

            // get connection layer that will be added to current stack
            var connectionLayer = masterStackLayers.GetByKey(((LayerId)newStack.ParentLayerId).Id);

            // calculate max count of layers to be enumerated from the master stack
            var masterLayerStackLayers = masterStack.LayerStackInfo.ElectricMasterLayers.ToList();
            var oldConnectionLayer = (Layer)layerStack.Layers.GetByKey(((LayerId)newStack.LayerId).Id);

            var previousSharedMasterLayers = layerStack.LayerStackInfo.ElectricMasterLayers.Where(x => x.IsShared)
              .SkipWhile(x => x != oldConnectionLayer).ToList();
            var newSharedMasterLayers = masterLayerStackLayers
              .Where(x => x.IsShared).SkipWhile(x => x != connectionLayer).OfType<Layer>().ToList();

            var sharedLayersToSync = previousSharedMasterLayers.Count;
            if (newSharedMasterLayers.Count < previousSharedMasterLayers.Count)
            {
                sharedLayersToSync = newSharedMasterLayers.Count;
            }

            // prepare layers that will be removed
            FillLayersToRemove(
              layerStack,
              layerStack.Layers.SkipWhile(x => x != oldConnectionLayer),
              sharedLayersToSync,
              layersToRemove,
              out _);

            // reverse: true puts these clones in front of the above-connection clones in
            // layersToAdd, as the insertion loop in SynchronizeWithSharedLayers expects.
            var connectionLayerId = FillLayersToInsert(
              layerStack,
              masterStackLayers.SkipWhile(x => x != connectionLayer).OfType<Layer>(),
              sharedLayersToSync,
              layersToAdd,
              true);
            // The first clone is the copy of the master's connection layer and becomes the
            // sub-stack's LayerId; null means nothing was cloned and data.LayerId stays.
            if (connectionLayerId != null)
            {
                data.LayerId = connectionLayerId;
            }
        }

        /// <summary>
        /// Clones source layers into layerStack until sharedLayersToSync shared electric layers are
        /// taken; the count is checked before each item, so the last counted shared layer is
        /// included. Example: [S1, D, S2, S3] with 2 clones S1, D, S2. A count of 0 clones nothing
        /// and returns null.
        /// </summary>
        private LayerId? FillLayersToInsert(
          LayerStack layerStack,
          IEnumerable<Layer> layers,
          int sharedLayersToSync,
          IList<Layer> layersToAdd,
          bool reverse = false)
        {
            var newLayers = new List<Layer>();

            foreach (var item in layers)
            {
                if (sharedLayersToSync == 0)
                {
                    break;
                }

                // Clones are enabled and their aggregated properties refreshed regardless of the
                // source's state.
                var newLayer = item.Clone(layerStack);
                newLayer.IsEnabled = true;
                newLayer.AggregatedProperties?.Update();
                newLayers.Add(newLayer);

                if (item.IsShared && item.IsElectric())
                {
                    sharedLayersToSync--;
                }
            }

            // LayerId of the first clone in source order, taken before any reversal.
            var result = newLayers.FirstOrDefault()?.LayerId;

            // Each clone goes to index 0, so the batch lands reversed ahead of whatever
            // layersToAdd already held.
            if (reverse)
            {
                foreach (var item in newLayers)
                {
                    layersToAdd.Insert(0, item);
                }
            }
            else
            {
                layersToAdd.AddRange(newLayers);
            }

            return result;
        }

        /// <summary>
        /// Splits layers at the same count point: items up to and including the last counted shared
        /// electric layer go to layersToRemove, and each later item stays but is swapped for a copy
        /// at the same index. Example, nearest first [D1, S1, D2, S2, T] with count 1: D1 and S1
        /// are removed, D2, S2 and T are copied, replacedLayers is 3.
        /// </summary>
        private void FillLayersToRemove(
          LayerStack layerStack,
          IEnumerable<Layer> layers,
          int sharedLayersToSync,
          IList<Layer> layersToRemove,
          out int replacedLayers)
        {
            var cleanLayers = new List<Layer>();
            replacedLayers = 0;

            foreach (var item in layers)
            {
                if (sharedLayersToSync == 0)
                {
                    cleanLayers.Add(item);
                    continue;
                }

                if (item.IsShared && item.IsElectric())
                {
                    sharedLayersToSync--;
                }

                layersToRemove.Add(item);
            }

            foreach (var item in cleanLayers)
            {
                // The copy gets a new Guid, so the kept layer takes a new Id in the stack, and
                // CopyTo fills in the rest from item.
                var newLayer = new Layer(
                  StackupImpl,
                  Guid.NewGuid(),
                  "StackupDocumentLayerSchema");
                item.CopyTo(newLayer);

                // The index is read before Remove so the copy lands where item was.
                var index = layerStack.Layers.IndexByKey(item.Id);

                layerStack.Layers.Remove(item);
                layerStack.Layers.Insert(index, newLayer);
            }

            replacedLayers = cleanLayers.Count;
        }

        /// <summary>
        /// Copies the edited branch data onto the stored branch; GetByKey assumes the branch
        /// exists.
        /// </summary>
        public void UpdateBoardBranch(IBranchData branch)
        {
            var original = StackupImpl.Branches.GetByKey(branch.Id);
            Document.ApiToModelMapper.Map(branch, original);
        }

        /// <summary>
        /// Replaces a sub-stack using a template: the sub-stack entry and its layer stack are
        /// removed, then InsertToExistingBranchSection is called for the same section and the
        /// parent section id it reports is returned.
        /// </summary>
        public Guid? UpdateBranchSectionStackSubStack(BranchSectionId branchSectionId, Guid? templateId, IBranchSectionStackData stack)
        {
            var branch = StackupImpl.Branches.GetByKey(branchSectionId.BranchId);

            var branchSection = branch.BranchSections.GetByKey(branchSectionId.Id);

            // remove old stack defined in section stack
            branchSection.Stacks.RemoveByKey(stack.Id);
            if (stack.LayerStackId != null)
            {
                StackupImpl.Stacks.RemoveByKey((Guid)stack.LayerStackId);
            }

            // only a not-nullable templateId is supported
            if (templateId == null)
            {
                // The removal above has already happened when this throws.
                throw new ArgumentException($"Template not found: {branchSectionId}", nameof(branchSectionId));
            }

            InsertToExistingBranchSection(branchSectionId.Id, (Guid)templateId, branch, out var parentSectionId);
            return parentSectionId;
        }

        /// <summary>
        /// For every layer stack a copy under a new Guid, with drill and via spans cleared, is
        /// added to StackTemplates, and the stack records that Guid in TemplateId.
        /// </summary>
        private void GenerateDefaultTemplates()
        {
            foreach (var initialStack in StackupImpl.Stacks)
            {
                var templateId = Guid.NewGuid();
                var template = new LayerStack(templateId);
                initialStack.CopyTo(StackupImpl, template);

                initialStack.TemplateId = templateId;
                template.DrillSpans.Clear();
                template.ViaSpans.Clear();

                StackupImpl.StackTemplates.Add(template);
            }
        }

        /// <summary>
        /// Runs only when no branch exists. Creates one section per layer stack in
        /// StackupImpl.Stacks order, each section's parent being the section of the previous stack,
        /// so the sections form a chain.
        /// </summary>
        private void GenerateDefaultBranch()
        {
            if (StackupImpl.Branches.Count > 0)
            {
                return;
            }

            var branch = EnsureDefaultBranch();

            Guid? parentSectionId = null;
            LayerStack previousStack = null;

            foreach (var initialStack in StackupImpl.Stacks)
            {
                var branchSection = new BranchSection(Guid.NewGuid())
                {
                    Name = GenerateBranchSectionName(),
                    BranchId = branch.Id,
                    ParentSectionId = parentSectionId
                };

                branch.BranchSections.Add(branchSection);

                // create section stack
                var sectionStack = new BranchSectionStack(Guid.NewGuid())
                {
                    Description = initialStack.Name,
                    Source = SubStackSource.PcbStandardStack,
                    BranchSectionId = branchSection.Id,
                    LayerStackId = initialStack.Id
                };

                // The first stack has no predecessor and gets no connection layers.
                if (previousStack != null)
                {
                    // find a connecting layer
                    var previousStackLayers = previousStack.Layers.ToDictionary(x => x.Id, x => x.LayerId);
                    // The connection is the first electrical layer of this stack whose Id also
                    // occurs in the previous stack: LayerId comes from this stack, ParentLayerId
                    // from the previous stack's layer with that Id. No common Id leaves both
                    // unset; ToDictionary throws if the previous stack repeats an Id.
                    var electricalLayers = initialStack.Layers.Where(x => x.TypeId.IsElectricalLayerTypeId());
                    foreach (var layer in electricalLayers)
                    {
                        if (previousStackLayers.ContainsKey(layer.Id))
                        {
                            sectionStack.LayerId = layer.LayerId;
                            sectionStack.ParentLayerId = previousStackLayers[layer.Id];
                            break;
                        }
                    }
                }

                branchSection.Stacks.Add(sectionStack);

                parentSectionId = branchSection.Id;
                previousStack = initialStack;
            }
        }

        /// <summary>
        /// Removes a sub-stack and its layer stack, returning without changes if the branch or
        /// section is missing. Parent-section sub-stacks referencing the same layer stack lose
        /// their connection ids, and a section left empty is removed.
        /// </summary>
        public void DeleteBranchSectionStack(BranchSectionId branchSectionId, BranchSectionStackId branchSectionStackId)
        {
            if (!Stackup.Branches.ContainsKey(branchSectionId.BranchId))
            {
                return;
            }

            var branch = StackupImpl.Branches.GetByKey(branchSectionId.BranchId);
            if (branch == null)
            {
                return;
            }

            if (!branch.BranchSections.ContainsKey(branchSectionId.Id))
            {
                return;
            }

            var currentSection = branch.BranchSections.GetByKey(branchSectionId.Id);
            if (currentSection == null)
            {
                return;
            }

            // GetByKey assumes the sub-stack exists in the section.
            var stackSection = currentSection.Stacks.GetByKey(branchSectionStackId.Id);
            if (stackSection.LayerStackId != null)
            {
                StackupImpl.Stacks.RemoveByKey((Guid)stackSection.LayerStackId);
            }

            // A root section's ParentSectionId matches no section, so no parent is found.
            var parentSection = branch.BranchSections.FirstOrDefault(x => x.Id == currentSection.ParentSectionId);
            if (parentSection != null)
            {
                if (stackSection.LayerStackId != null)
                {
                    foreach (var stack in parentSection.Stacks.Where(x => x.LayerStackId == stackSection.LayerStackId))
                    {
                        stack.ParentLayerId = null;
                        stack.LayerId = null;
                    }
                }
            }

            currentSection.Stacks.RemoveByKey(branchSectionStackId.Id);

            // check if need to remove whole section
            if (currentSection.Stacks.Count == 0)
            {
                // A root section is removed without reparenting any child; otherwise only the
                // first child found moves up to the grandparent and is reconnected through shared
                // layers.
                if (parentSection != null)
                {
                    // current section wasn't a root section - migrate its child section
                    var childSection = branch.BranchSections.FirstOrDefault(x => x.ParentSectionId == currentSection.Id);
                    if (childSection != null)
                    {
                        childSection.ParentSectionId = currentSection.ParentSectionId;
                        TryMatchBySharedLayers(parentSection, childSection);
                    }
                }

                branch.BranchSections.RemoveByKey(currentSection.Id);
            }
        }

        /// <summary>
        /// Connects a child section to its parent through the first shared electric layer, across
        /// the child's stacks, whose Id also occurs in one of the parent's available stacks. The
        /// child sub-stack for that layer stack takes LayerId from the child layer and
        /// ParentLayerId from the parent layer with the same Id; only that one sub-stack changes,
        /// and without a match nothing does.
        /// </summary>
        private void TryMatchBySharedLayers(BranchSection parentSection, BranchSection childSection)
        {
            var availableStacks = GetAvailableLayerStacks(parentSection);

            foreach (var childStack in GetAvailableLayerStacks(childSection))
            {
                foreach (var sharedChildLayer in childStack.Layers.Where(x => x.IsShared && x.IsElectric()))
                {
                    if (availableStacks.Any(x => x.Layers.ContainsKey(sharedChildLayer.Id)))
                    {
                        var stackWithSharedLayer = availableStacks.FirstOrDefault(x => x.Layers.ContainsKey(sharedChildLayer.Id));
                        var subStack = childSection.Stacks.FirstOrDefault(x => x.LayerStackId == childStack.Id);
                        if (subStack != null && stackWithSharedLayer != null)
                        {
                            subStack.LayerId = sharedChildLayer.LayerId;
                            subStack.ParentLayerId = stackWithSharedLayer.Layers.Dictionary.GetOrDefault(sharedChildLayer.Id, null).LayerId;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grows (positive delta) or shrinks (negative delta) the run of shared electric layers
        /// ending at the stack's last one. A zero delta, a missing branch, section or sub-stack, or
        /// a sub-stack without a layer stack does nothing.
        /// </summary>
        public void UpdateBranchSectionStackSharedLayers(
          BranchSectionId branchSectionId,
          BranchSectionStackId branchSectionStackId,
          int layersDelta)
        {
            if (layersDelta == 0)
            {
                return;
            }

            var branch = StackupImpl.Branches.Dictionary.GetOrDefault(branchSectionId.BranchId, null);
            var section = branch?.BranchSections.Dictionary.GetOrDefault(branchSectionId.Id, null);
            var stack = section?.Stacks.Dictionary.GetOrDefault(branchSectionStackId.Id, null);

            if (stack?.LayerStackId == null)
            {
                return;
            }

            var layerStack = StackupImpl.Stacks.GetByKey((Guid)stack.LayerStackId);

            if (layerStack.LayerStackInfo == null)
            {
                // LayerStackInfo is built first when absent.
                UpdateLayerStackInfo(layerStack);
            }

            var alfStack = (LayerStack)MasterStackMaker.ConstructMasterStack(Document, true, true, null);

            // get last shared layer in the stack
            var lastSharedLayer = layerStack.Layers
              .LastOrDefault(x => x.IsShared && x.IsElectric());

            // A stack with no shared electric layer is left as it is in either direction.
            if (lastSharedLayer == null)
            {
                return;
            }

            if (layersDelta > 0)
            {
                // Master layer with the same Id as the last shared layer, or null if the master
                // has none.
                var commonLayer = alfStack.Layers.Dictionary.GetOrDefault(lastSharedLayer.Id, null);
                ExtendSequenceFromMasterStack(alfStack, commonLayer, layerStack, lastSharedLayer, layersDelta);
                return;
            }

            ShrinkSequenceOfSharedLayers(branch, section, stack, layerStack, lastSharedLayer, layersDelta);
        }

        /// <summary>
        /// layersCount arrives negative and counts up toward zero. From the bottom, nothing is
        /// taken until lastSharedLayer; then every layer is removed until a shared electric layer
        /// is met with the count at zero. Example with -2 and S3, D1, S2, D2, S1 from the bottom:
        /// S3, D1, S2, D2 are removed, S1 stops the walk. Layers below lastSharedLayer stay.
        /// </summary>
        private void ShrinkSequenceOfSharedLayers(
          Branch branch,
          BranchSection section,
          BranchSectionStack sectionStack,
          LayerStack layerStack,
          Layer lastSharedLayer,
          int layersCount)
        {
            var layersToRemove = new List<Layer>();
            var startTraverse = false;
            foreach (var layer in layerStack.Layers.Reverse())
            {
                if (layer == lastSharedLayer)
                {
                    startTraverse = true;
                }

                if (startTraverse)
                {
                    if (layer.IsShared && layer.IsElectric())
                    {
                        if (layersCount == 0)
                        {
                            break;
                        }

                        layersCount++;
                    }

                    layersToRemove.Add(layer);
                }
            }

            // When a removed layer was the sub-stack's connection, it is matched again against the
            // parent section; a root section keeps its old LayerId.
            var needToMatch = false;
            foreach (var item in layersToRemove)
            {
                if (sectionStack.LayerId == item.LayerId)
                {
                    needToMatch = true;
                }

                layerStack.Layers.Remove(item);
            }

            if (needToMatch)
            {
                var parentSection =
                  branch.BranchSections.FirstOrDefault(x => x.Id == section.ParentSectionId);

                if (parentSection != null)
                {
                    TryMatchBySharedLayers(sectionStack, layerStack, parentSection);
                }
            }

            UpdateLayerStackInfo(layerStack);
        }

        /// <summary>
        /// Same matching for one known sub-stack: the first shared electric layer of layerStack
        /// whose Id exists in a parent stack sets LayerId and ParentLayerId; no match leaves both
        /// unchanged.
        /// </summary>
        private void TryMatchBySharedLayers(BranchSectionStack sectionStack, LayerStack layerStack, BranchSection parentSection)
        {
            var availableStacks = GetAvailableLayerStacks(parentSection);

            foreach (var sharedLayer in layerStack.Layers.Where(x => x.IsShared && x.IsElectric()))
            {
                if (availableStacks.Any(x => x.Layers.ContainsKey(sharedLayer.Id)))
                {
                    var stackWithSharedLayer = availableStacks.FirstOrDefault(x => x.Layers.ContainsKey(sharedLayer.Id));
                    if (stackWithSharedLayer != null)
                    {
                        sectionStack.LayerId = sharedLayer.LayerId;
                        sectionStack.ParentLayerId = stackWithSharedLayer.Layers.Dictionary.GetOrDefault(sharedLayer.Id, null).LayerId;
                        return;
                    }
                }
            }
        }
    }
}
