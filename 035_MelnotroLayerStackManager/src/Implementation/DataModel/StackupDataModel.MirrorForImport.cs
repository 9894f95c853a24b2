/*
 * Makes one layer stack symmetric, and builds new layer stacks for branch sections out of a master
 * stack constructed from the document. Each mirroring method first deletes one side of the stack,
 * then clones the kept layers back in reverse order, and adds a default isolation core at the seam
 * when the two layers that meet there are both electric. Inserting a stack resolves the branch and
 * the section, then copies a run of electric master layers, with the layers between them, starting
 * at a connection layer. It pads with shared prepreg/signal pairs when the master runs short and
 * can wrap the result in adhesive and coverlay layers. The new stack is added to
 * StackupImpl.Stacks before any padding is inserted, and UpdateLayerStackInfo runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Tracking;
using Melnotro.LayerStackManager.Implementation.Helpers;
using Melnotro.LayerStackManager.Properties;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public partial class StackupDataModel
    {
        #region Layer Stack Mirroring

        /// <summary>
        /// Ensure stack is symmtric by mirroring down any asymmetrical part
        /// </summary>
        private void MakeStackSymmetricByMirrorAllDown(LayerStack stack)
        {
            ILayerStackInfo info = stack.LayerStackInfo;

            // Master layers after the last main layer are deleted. For example, with the last main
            // layer at master index 5 and 8 master layers, lastIndex is 6 and the layers at 6 and
            // 7 go. Without an index, the count of info.Layers is used instead.
            int? lastMainIndex = info.GetMasterLayerIndex(info.LastMainLayer);
            int lastIndex = lastMainIndex != null ? (int)(lastMainIndex + 1) : info.Layers.Count;
            // The ids are collected with ToList first, so the deletes do not run while
            // MasterLayers is still being enumerated.
            var layerIds = info.MasterLayers.Skip(lastIndex).Select(l => (Guid)l.Id).ToList();
            foreach (var layerId in layerIds)
            {
                DeleteLayerImpl(stack, layerId);
            }
            // Runs after the trailing deletes, so the clone of the last main layer is appended at
            // the current end of the stack.
            ReplaceLastMainLayer(stack, info);

            // The bottom of the kept half before mirroring, which is the upper side of the seam.
            var beforeChangeLayer = stack.Layers.LastOrDefault();

            // The position of the first mirrored layer, because every clone below is appended at
            // the end.
            int cloneStartIndex = stack.Layers.Count;

            var layers = stack.Layers.ToList();
            // Walks a snapshot bottom-up and appends each clone at the end, so kept layers A,B,C
            // become A,B,C,C',B',A'.
            foreach (var layer in layers.AsEnumerable().Reverse())
            {
                // For the first main layer, the LastMainLayer object from info is appended and
                // takes on the first main layer's properties, instead of a fresh clone being made.
                if (layer == info.FirstMainLayer)
                {
                    // replace main top layer
                    var newLayer = info.LastMainLayer as Layer;
                    stack.Layers.Insert(stack.Layers.Count, newLayer);
                    CloneProperties(layer, newLayer);
                }
                else
                {
                    Guid newLayerId = Guid.NewGuid();
                    CloneLayer(stack.Layers.Count, layer.Id, newLayerId, stack);
                    stack.Layers.GetByKey(newLayerId);
                }
            }

            // Add isolation layer
            var afterChangeLayer = cloneStartIndex < stack.Layers.Count ? stack.Layers[cloneStartIndex] : null;
            // The isolation core goes at cloneStartIndex, between the two seam layers, only when
            // both exist and are electric.
            if (beforeChangeLayer != null
                && beforeChangeLayer.IsElectric()
                && afterChangeLayer != null 
                && afterChangeLayer.IsElectric())
            {
                InsertIsolationCoreLayer(stack.Id, cloneStartIndex);
            }

        }

        /// <summary>
        /// Appends a clone of the last main layer under a new id, then removes the original by key,
        /// so that layer ends up at the bottom. A clone placed on TopAndBottom loses its name and
        /// is restricted to Top placement.
        /// </summary>
        private void ReplaceLastMainLayer(LayerStack stack, ILayerStackInfo stackInfo)
        {
            var id = Guid.NewGuid();
            var layer = stackInfo.LastMainLayer;
            CloneLayer(stack.Layers.Count, layer.Id, id, stack);
            var newLayer = stack.Layers.GetByKey(id);
            if (newLayer.Properties.ContainsKey("ComponentPlacement") && Equals(newLayer.Properties.GetOrDefault("ComponentPlacement"), ComponentPlacement.TopAndBottom))
            {
                newLayer.Name = null;
                newLayer.Properties["ComponentPlacement"] = ComponentPlacement.Top;
            }
            stack.Layers.RemoveByKey((Guid)layer.Id);
        }

        /// <summary>
        /// Ensure stack is symmtric by mirroring up the bottom half
        /// </summary>
        private void MakeStackSymmetricByMirrorBottomHalfUp(LayerStack stack)
        {
            ILayerStackInfo info = stack.LayerStackInfo;
            // With a mid layer, the master layers before it are deleted and the mid layer is kept.
            // Without one, one more is deleted: for mid index 4, indexes 0..3 are deleted in the
            // first case and 0..4 in the second.
            int endMirrorIndex = info.MasterStackMidLayer != null ? info.MasterStackMidIndex : info.MasterStackMidIndex + 1;
            var beforeMidIds = info.MasterLayers.Take(endMirrorIndex).Select(l => (Guid)l.Id).ToList();
            foreach (var layerId in beforeMidIds)
            {
                DeleteLayerImpl(stack, layerId);
            }

            // clone top stack
            var comparedLayerList = (info.MasterStackMidLayer != null && info.MasterStackMidLayer.IsIsolation())
                ? stack.Layers.Skip(1).ToList()
                : stack.Layers.ToList();
            // The top of the kept half before cloning, which is the lower side of the seam.
            var masterTopLayer = stack.Layers.FirstOrDefault();
            int cloneStartIndex = comparedLayerList.Count();
            // Each clone is inserted at index 0 while walking top-down. Kept B,C,D thus become
            // D',C',B',B,C,D, and the clones fill indexes 0..cloneStartIndex-1.
            foreach (var layer in comparedLayerList)
            {
                Guid newLayerId = Guid.NewGuid();
                CloneLayer(0, layer.Id, newLayerId, stack);
                stack.Layers.GetByKey(newLayerId);
            }
            // Add isolation layer
            var cloneTopLayer = cloneStartIndex > 0 ? stack.Layers[cloneStartIndex - 1] : null;
            if (cloneTopLayer != null && cloneTopLayer.IsElectric() 
                && masterTopLayer != null && masterTopLayer.IsElectric())
            {
                InsertIsolationCoreLayer(stack.Id, cloneStartIndex);
            }

        }

        /// <summary>
        /// Ensure stack is symmtric by mirroring down the top half
        /// </summary>
        private void MakeStackSymmetricByMirrorTopHalfDown(LayerStack stack)
        {
            ILayerStackInfo info = stack.LayerStackInfo;

            // Every master layer after the mid index is deleted, and the mid layer itself is kept.
            var afterMidIds = info.MasterLayers.Skip(info.MasterStackMidIndex + 1).Select(l => (Guid)l.Id).ToList();
            foreach (var layerId in afterMidIds)
            {
                DeleteLayerImpl(stack, layerId);
            }

            // clone top stack
            var comparedLayerList = (info.MasterStackMidLayer != null && info.MasterStackMidLayer.IsIsolation())
                ? stack.Layers.Take(stack.Layers.Count - 1).ToList()
                : stack.Layers.ToList();
            var masterBottomLayer = stack.Layers.LastOrDefault();
            var cloneStartIndex = stack.Layers.Count;
            // Appending in reverse order turns kept A,B,C into A,B,C,C',B',A'. The seam is between
            // masterBottomLayer and the layer at cloneStartIndex.
            foreach (var layer in comparedLayerList.AsEnumerable().Reverse())
            {
                Guid newLayerId = Guid.NewGuid();
                CloneLayer(stack.Layers.Count, layer.Id, newLayerId, stack);
                stack.Layers.GetByKey(newLayerId);
            }

            // Add isolation layer
            var cloneBottomLayer = cloneStartIndex < stack.Layers.Count ? stack.Layers[cloneStartIndex] : null;
            if (masterBottomLayer != null
                && masterBottomLayer.IsElectric()
                && cloneBottomLayer != null
                && cloneBottomLayer.IsElectric())
            {
                InsertIsolationCoreLayer(stack.Id, cloneStartIndex);
            }
        }

        /// <summary>
        /// Inserts a layer of the default isolation core type at the given index. It then applies
        /// StackupInfoService default data looked up by the new LayerId, so the insert has to come
        /// first.
        /// </summary>
        private void InsertIsolationCoreLayer(Guid stackId, int index)
        {
            // Add isolation layer
            var layerId = new LayerId(Guid.NewGuid(), stackId);
            var isolationCoreLayerTypeId = StackupInfoService.GetDefaultIsolationCoreLayerTypeId();
            InsertLayerImpl(index, stackId, layerId.Id, isolationCoreLayerTypeId, true);

            var layerData = StackupInfoService.GetDefaultLayerData(Stackup, layerId);
            UpdateLayerImpl(layerId, layerData, true);
        }
        #endregion

        #region Sections And Branches
        
        /// <summary>
        /// Returns the first branch, creating and adding a branch with a generated name when the
        /// stackup has none.
        /// </summary>
        private Branch EnsureDefaultBranch()
        {
            if (StackupImpl.Branches.Count == 0)
            {
                var newBranch = CreateNewBranch();
                StackupImpl.Branches.Add(newBranch);
                return newBranch;
            }
            else
                return StackupImpl.Branches.FirstOrDefault();
        }

        private Branch CreateNewBranch()
        {
            return new Branch(Guid.NewGuid())
            {
                Name = GenerateBranchName()
            };
        }
        #endregion

        #region Layerstack
        /// <summary>
        /// Returns null for an unknown branch or an unsupported direction. Without a template a
        /// blank section is generated. Above/Below create a new section, Inside adds to the given
        /// one, and the out group id from Inside is discarded.
        /// </summary>
        public IBranchSection InsertLayerStackToBranch(Guid selectedBranchId, Guid? sectionId, Guid? templateId,
                                                       LayerStackInsertDirection direction)
        {
            var branch = StackupImpl.Branches.GetByKey(selectedBranchId);
            if (branch == null)
                return null;
            if (templateId == null)
            {
                //insert new area for new branch
                return GenerateAndInsertBlankBranchSection(branch, sectionId, direction);
            }
            switch (direction)
            {
                case LayerStackInsertDirection.Above:
                case LayerStackInsertDirection.Below:
                    {
                        var ret = GenerateAndInsertNewSectionBranch(sectionId, templateId.Value, direction, branch);
                        return ret;
                    }
                case LayerStackInsertDirection.Inside:
                    {
                        Guid? rightGroupId;
                        return InsertToExistingBranchSection(sectionId, templateId.Value, branch, out rightGroupId);
                    }
                default: return null;
            }
        }

        /// <summary>
        /// Dispatches on direction the same way as the template overload, but builds the stack from
        /// a layer count with optional coverlay and adhesive.
        /// </summary>
        public IBranchSection InsertLayerStackToBranch(Guid selectedBranchId, Guid? sectionId, int sharedLayersCount,
                                                      bool insertCoverlay, bool insertAdhesive,
                                                       LayerStackInsertDirection direction)
        {
            var branch = StackupImpl.Branches.GetByKey(selectedBranchId);
            if (branch == null)
                return null;
            switch (direction)
            {
                case LayerStackInsertDirection.Above:
                case LayerStackInsertDirection.Below:
                    {
                        var ret = GenerateAndInsertNewSectionBranch(branch, sectionId, sharedLayersCount, insertCoverlay, insertAdhesive, direction);
                        return ret;
                    }
                case LayerStackInsertDirection.Inside:
                    {
                        return InsertToExistingBranchSection(branch, sectionId, sharedLayersCount, insertCoverlay, insertAdhesive);
                    }
                default: return null;
            }           
        }

        private IBranchSection GenerateAndInsertNewSectionBranch(Branch branch, Guid? sectionId, int layersCount, bool insertCoverlay, bool insertAdhesive, LayerStackInsertDirection direction)
        {
            var newSection = new BranchSection(Guid.NewGuid())
            {
                Name = GenerateBranchSectionName(),
                BranchId = branch.Id,
            };

            // With no section given, the branch's first section is the reference. A branch without
            // sections returns null before anything is inserted.
            if (sectionId == null)
                sectionId = branch.BranchSections.FirstOrDefault()?.Id;
            if (sectionId == null)
                return null;
            var refSection = branch.BranchSections.FirstOrDefault(x => x.Id == sectionId);
            BranchSection leftGroup = null;
            BranchSection rightGroup = null;
            // Below: the reference becomes the left (child) group and its parent the right group.
            // Above: the reference is the right group and its first child the left group. With R
            // under P, Below gives R under new N under P, and Above gives the child C under N
            // under R.
            if (refSection != null)
            {
                leftGroup = direction == LayerStackInsertDirection.Below ? refSection : 
                            branch.BranchSections.FirstOrDefault(x => x.ParentSectionId == refSection.Id);
                rightGroup = direction == LayerStackInsertDirection.Below ? branch.BranchSections.FirstOrDefault(x => x.Id == refSection.ParentSectionId) 
                           : refSection ;
            }
                
            if (rightGroup != null)
                newSection.ParentSectionId = rightGroup.Id;
            InsertNewSectionImpl(branch, refSection, direction, newSection);
            var sectionStack = new BranchSectionStack(Guid.NewGuid());
            // The right (parent) group is passed so the new stack starts at a layer it shares with
            // that section's stacks.
            var newLayerStack = InsertLayerStackBasedOnLayerCount(rightGroup, sectionStack, layersCount, insertCoverlay, insertAdhesive);

            sectionStack.LayerStackId = newLayerStack.Id;
            sectionStack.BranchSectionId = newSection.Id;
            newSection.Stacks.Add(sectionStack);

            // The left group is re-parented under the new section. Only stacks whose LayerStackId
            // resolves in StackupImpl.Stacks are considered.
            if (leftGroup != null)
            {
                leftGroup.ParentSectionId = newSection.Id;
                var leftSections = leftGroup.Stacks.Where(x => x.LayerStackId != null && StackupImpl.Stacks.ContainsKey((Guid)x.LayerStackId)).ToDictionary(x => x,
                    x => StackupImpl.Stacks.GetByKey((Guid)x.LayerStackId));

                bool foundRoot = false;
                // Finds the first layer of the new stack, in stack order, whose id also appears in
                // a left-group stack. Only that one section stack gets linked; the flag ends both
                // loops.
                foreach (var commonLayer in newLayerStack.Layers)
                {
                    foreach (var leftSection in leftSections)
                    {
                        if (leftSection.Value.Layers.ContainsKey(commonLayer.Id))
                        {
                            leftSection.Key.ParentLayerId = commonLayer.LayerId;
                            leftSection.Key.LayerId = leftSection.Value.Layers.GetByKey(commonLayer.Id).LayerId;
                            foundRoot = true;
                            break;
                        }
                    }
                    if (foundRoot)
                    {
                        break;
                    }
                }
            }

            return newSection;
        }

        private LayerStack InsertLayerStackBasedOnLayerCount(BranchSection sectionBefore, BranchSectionStack sectionStack, int layersCount, bool insertCoverlay, bool insertAdhesive)
        {
            var newLayerStack = new LayerStack(Guid.NewGuid())
            {
                Name = GenerateLayerStackName(LayerStackNamePattern)
            };

            // The master stack is rebuilt from Document on every call.
            var masterStack = (LayerStack)MasterStackMaker.ConstructMasterStack(Document);
            
            Layer connectionLayer;
            // The connection is the uppermost master electric layer present in the parent
            // section's stacks. connectionLayer is that section's own layer object.
            var masterLayer = GetTopLayerStackWithSharedLayersBefore(sectionBefore, masterStack, out connectionLayer);
            Layer startLayer, endLayer;
            // May move the start upward when too few layers lie below the connection. Returns the
            // number of layers that still could not be supplied.
            int sharedLayerCount = InsertLayerSequenceFromMasterStack(masterStack, masterLayer, newLayerStack, layersCount, true, out startLayer, out endLayer);
            // Links the section stack from the parent section's layer to its clone in the new
            // stack. Both stay null when no connection was found.
            sectionStack.ParentLayerId = connectionLayer?.LayerId;
            sectionStack.LayerId = startLayer?.LayerId;

            // Registered before padding, because the later insert helpers address the stack only
            // by its id.
            StackupImpl.Stacks.Add(newLayerStack);
            if (sharedLayerCount > 0)
                endLayer = InsertAdditionalSharedLayers(newLayerStack, sharedLayerCount, endLayer);
            InsertDefaultTransmissionLines(newLayerStack);
            var firstLayer = newLayerStack.Layers.FirstOrDefault();
            // The adhesive layers replace firstLayer and endLayer as references, so the coverlay
            // lands outside them: coverlay, adhesive, copied layers, adhesive, coverlay.
            if (insertAdhesive)
            {
                firstLayer = InsertAdditionalNonSharedLayers(newLayerStack, StandardLayerSchemaTypes.AdhesiveLayerTypeId, firstLayer?.Id, before: true);
                endLayer = InsertAdditionalNonSharedLayers(newLayerStack, StandardLayerSchemaTypes.AdhesiveLayerTypeId, endLayer?.Id, before: false);
            }
            if (insertCoverlay)
            {
                InsertAdditionalNonSharedLayers(newLayerStack, BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId, firstLayer?.Id, before: true);
                InsertAdditionalNonSharedLayers(newLayerStack, BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId, endLayer?.Id, before: false);
            }
            UpdateLayerStackInfo(newLayerStack);

            return newLayerStack;
        }

        /// <summary>
        /// Inserts through InsertLayerToStack with the stack object, then enables the layer,
        /// applies default data and refreshes aggregated properties. It returns null when the
        /// result is not a Layer.
        /// </summary>
        private Layer InsertAdditionalNonSharedLayers(LayerStack stack, Guid layerTypeId, Guid? refLayer,bool before)
        {
            var layer = InsertLayerToStack(stack, Guid.NewGuid(), layerTypeId, refLayer, before) as Layer;
            if (layer != null)
            {
                layer.IsEnabled = true;
                var layerData = StackupInfoService.GetDefaultLayerData(Stackup, layer.LayerId);
                UpdateLayerImpl(layer.LayerId, layerData);
                layer.AggregatedProperties?.Update();
            }
            return layer;
        }
        /// <summary>
        /// Chains layerCount prepreg/signal pairs below refLayer, each marked shared. For example,
        /// count 2 after E gives E,P1,S1,P2,S2 and returns S2. Both layers of each pair get a
        /// default transmission line per impedance profile.
        /// </summary>
        private Layer InsertAdditionalSharedLayers(LayerStack newLayerStack, int layerCount, Layer refLayer)
        {
            Layer lastLayer = refLayer;

            for (int i = 0; i < layerCount; i++)
            {
                lastLayer = InsertAndEnableLayer(newLayerStack.Id, StandardLayerSchemaTypes.PrepregLayerTypeId, lastLayer?.Id, false, shared: true);
                var prepLayer = lastLayer;

                // Add signal layer
                lastLayer = InsertAndEnableLayer(newLayerStack.Id, StandardLayerSchemaTypes.SignalLayerTypeId, lastLayer?.Id, false, shared: true);
                var signalLayer = lastLayer;
                // Create transmission lines
                foreach (var profile in StackupImpl.ImpedanceProfiles)
                {
                    InsertDefaultTransmissionLine(profile, newLayerStack.Id, prepLayer.Id);
                    InsertDefaultTransmissionLine(profile, newLayerStack.Id, signalLayer.Id);
                }

            }

            return lastLayer;
        }
        private int InsertLayerSequenceFromMasterStack(LayerStack masterStack, Layer masterLayer, LayerStack newLayerStack, int layersCount, bool canExtendUp, out Layer startLayer, out Layer endLayer)
        {
            Layer connectionLayer = masterLayer;
            // startLayers holds the electric master layers from the connection down. It is empty
            // when the connection is null or not electric.
            List<ILayer> mergedLayers = masterStack.LayerStackInfo.ElectricMasterLayers.ToList();
                var startLayers = mergedLayers.SkipWhile(x => x != connectionLayer).ToList();

            int extendedLayerCount = 0;
            // Example with 6 electric layers and the connection at the 4th, giving 3 available.
            // Need 5 with extension: the last 5 are used and the start moves up, returning 0. Need
            // 8: all 6 from the top, returning 2. Need 5 without extension: 3 are copied,
            // returning 2.
            if (startLayers.Count < layersCount)
            {
                if (canExtendUp)
                {
                    if (mergedLayers.Count <= layersCount)
                    {
                        masterLayer = mergedLayers.FirstOrDefault() as Layer;
                        startLayers = mergedLayers;
                        extendedLayerCount = layersCount - mergedLayers.Count;
                        layersCount = mergedLayers.Count;
                    }
                    else
                    {
                        startLayers = mergedLayers.Select(x => x).Reverse().Take(layersCount).Reverse().ToList();
                        masterLayer = startLayers.FirstOrDefault() as Layer;
                        layersCount = startLayers.Count;
                        extendedLayerCount = 0;
                    }
                }
                else
                {
                    extendedLayerCount = layersCount - startLayers.Count;
                    layersCount = startLayers.Count;
                }
            }
            
            startLayer = null;
            endLayer = null;
            var flag = false;
            // Copies every master layer, dielectrics included, from masterLayer down to and
            // including the layersCount-th entry of startLayers. Each copy is enabled and
            // appended.
            for (int i = 0; i < masterStack.Layers.Count; i++)
            {
                var layer = masterStack.Layers[i];
                if (layer != null)
                {
                    if (layer == masterLayer)
                        flag = true;

                    if (flag)
                    {
                        var newLayer = layer.Clone(newLayerStack);
                        newLayer.IsEnabled = true;
                        newLayerStack.Layers.Add(newLayer);
                        newLayer.AggregatedProperties?.Update();
                        // startLayer is the clone of the original connection layer, not of
                        // masterLayer, so after extending up it may sit inside the copied run.
                        if (layer == connectionLayer)
                        {
                            startLayer = newLayer;
                        }

                        if (layer == startLayers[layersCount - 1])
                        {
                            endLayer = newLayer;
                            break;
                        }
                    }
                }
            }

            // Callers append this many shared prepreg/signal pairs.
            return extendedLayerCount;
        }

        /// <summary>
        /// Inserts by stack id and reference layer, then sets the enabled and shared flags and
        /// applies default layer data.
        /// </summary>
        private Layer InsertAndEnableLayer(Guid layerStackId, Guid layerTypeId, Guid? refLayer, bool before, bool shared = false)
        {
            var layer = InsertLayer(layerStackId, null, layerTypeId, refLayer, before) as Layer;
            if (layer != null)
            {
                layer.IsEnabled = true;
                layer.IsShared = shared;
                var layerData = StackupInfoService.GetDefaultLayerData(Stackup, layer.LayerId);
                UpdateLayerImpl(layer.LayerId, layerData);
                layer.AggregatedProperties?.Update();
            }
            return layer;
        }

        
        



        #region SectionInsert

        /// <summary>
        /// Walks the master electric layers top-down and returns the first one whose id occurs in a
        /// stack of the section. The out value is that stack's own layer with the same id.
        /// </summary>
        private Layer GetTopLayerStackWithSharedLayersBefore(BranchSection sectionBefore, LayerStack masterLayerStack, out Layer layerInSection)
        {
            // A new section with no parent reaches this point with null, and then there is no
            // match.
            if (sectionBefore == null)
            {
                layerInSection = null;
                return null;
            }
            // Section stacks with no id, or with an id missing from StackupImpl.Stacks, are
            // skipped.
            var layerStacks = sectionBefore.Stacks.Where(x => x.LayerStackId != null && StackupImpl.Stacks.Dictionary.ContainsKey((Guid)x.LayerStackId)).Select(x => StackupImpl.Stacks.GetByKey((Guid)x.LayerStackId)).ToList();

            foreach (var rootLayer in masterLayerStack.LayerStackInfo.ElectricMasterLayers.OfType<Layer>())
            {
                var layerStack = layerStacks.FirstOrDefault(x => x.Layers.ContainsKey(rootLayer.Id));
                if (layerStack != null)
                {
                    layerInSection = layerStack.Layers.GetByKey(rootLayer.Id);
                    return rootLayer;
                }
            }

            layerInSection = null;
            return null;
        }
        
        

        /// <summary>
        /// Returns null for a missing section id or a section without a parent. Otherwise the
        /// existing section is returned with one more stack.
        /// </summary>
        private IBranchSection InsertToExistingBranchSection(Branch branch, Guid? sectionId, int layersCount, bool insertCoverlay, bool insertAdhesive)
        {
            if (sectionId == null)
                return null;
            var section = branch.BranchSections.GetByKey((Guid)sectionId);
            if (section.ParentSectionId == null)
                return null;
            var parentSection = branch.BranchSections.GetByKey((Guid)section.ParentSectionId);
            var layerStacks = GetAvailableLayerStacks(parentSection);
            // The candidates are the shared electric layers of the parent section's stacks, keyed
            // by LayerId. ToDictionary throws if two have the same key.
            var availableLayers = layerStacks.SelectMany(x => x.LayerStackInfo.ElectricLayers).Where(x => x.IsShared)
                .ToDictionary(x => x.LayerId, x => x);
            var sectionMap = new Dictionary<LayerId,BranchSectionStack>();
            // This section's stacks, keyed by the parent layer they hang from. A duplicate parent
            // layer makes Add throw.
            foreach (var s in section.Stacks)
            {
                if (s.LayerStackId != null && s.ParentLayerId!=null)
                    sectionMap.Add((LayerId)s.ParentLayerId, s);
            }
            var usedLayers = new List<Layer>();
            foreach (var layerStack in layerStacks)
            {
               usedLayers.AddRange(GetUsedLayers(layerStack, sectionMap));
            }
            foreach (var layer in usedLayers)
            {
                availableLayers.Remove(layer.LayerId);
            }
            // Throws when every shared parent layer is already used by this section.
            if(availableLayers.Count==0)
            {
                throw new Exception(Resources.Validation_LayerStackSection_InsertIntoNotAvailable);
            }
            var sectionStack = new BranchSectionStack(Guid.NewGuid());
            var newLayerStack = new LayerStack(Guid.NewGuid())
            {
                Name = GenerateLayerStackName(LayerStackNamePattern)
            };
            var masterStack = (LayerStack)MasterStackMaker.ConstructMasterStack(Document);
            // The first remaining candidate becomes the connection, and its master counterpart is
            // looked up by the same id.
            var connectionLayer = (Layer)availableLayers.First().Value;

            var masterLayer = masterStack.Layers.GetByKey(connectionLayer.Id);

            Layer startLayer, endLayer;
            // Extension upward is off here, so any shortfall is padded with shared pairs below
            // endLayer.
            int sharedLayerCount = InsertLayerSequenceFromMasterStack(masterStack, masterLayer, newLayerStack, layersCount, false, out startLayer, out endLayer);
            sectionStack.ParentLayerId = connectionLayer?.LayerId;
            sectionStack.LayerId = startLayer?.LayerId;
            sectionStack.LayerStackId = newLayerStack.Id;
            sectionStack.BranchSectionId = section.Id;
            section.Stacks.Add(sectionStack);
            StackupImpl.Stacks.Add(newLayerStack);
            if (sharedLayerCount > 0)
                endLayer = InsertAdditionalSharedLayers(newLayerStack, sharedLayerCount, endLayer);
            InsertDefaultTransmissionLines(newLayerStack);
            if (insertAdhesive)
            {
                // Adhesive layers become the new references, so the coverlay is placed outside
                // them.
                startLayer = InsertAndEnableLayer(newLayerStack.Id, StandardLayerSchemaTypes.AdhesiveLayerTypeId, startLayer?.Id, true);
                endLayer = InsertAndEnableLayer(newLayerStack.Id, StandardLayerSchemaTypes.AdhesiveLayerTypeId, endLayer?.Id, false);
            }
            if (insertCoverlay)
            {
                InsertAndEnableLayer(newLayerStack.Id, BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId, startLayer?.Id, true);
                InsertAndEnableLayer(newLayerStack.Id, BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId, endLayer?.Id, false);
            }
            UpdateLayerStackInfo(newLayerStack);
            return section;
        }
        #endregion
        #endregion
    }
}
