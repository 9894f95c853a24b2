/*
 * Manages the sections of a stackup's branches and the layer stacks attached to them. Each section
 * holds BranchSectionStack records that tie it to a layer stack. Each record also holds a
 * LayerId/ParentLayerId pair that aligns a layer of its own stack with a layer of the stack in the
 * section named by ParentSectionId. Inserting a section or stack creates a layer stack from a
 * template and splices the section into the branch list and the ParentSectionId chain. It then
 * realigns the neighbouring stacks by comparing compact electric/dielectric codes of their layer
 * sequences. Deleting a section relinks the chain around it and clears the affected alignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.ImpedanceCalculator.Abstractions;
using Melnotro.LayerStackManager.Abstractions;
using Properties = Melnotro.LayerStackManager.Properties;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public partial class StackupDataModel
    {
        #region Private methods

        /// <summary>
        /// Adds a new template-based stack to an existing section and aligns it on both sides:
        /// against the stack of the section this one points to, and against the stack of the
        /// section that points to this one. The stack id is returned through stackId.
        /// </summary>
        private IBranchSection InsertToExistingBranchSection(Guid? sectionId, Guid templateId, Branch branch, out Guid? stackId)
        {
            stackId = null;
            // A null section id returns null before any stack is created, so stackId stays null.
            if (sectionId == null)
                return null;
            // Create new stack
            var stack = InsertLayerStackBasedOnTemplate(templateId);


            var section = branch.BranchSections.GetByKey(sectionId.Value);
            stackId = stack.Id;
            var sectionStack = new BranchSectionStack(Guid.NewGuid())
            {
                BranchSectionId = sectionId.Value,
                LayerStackId    = stack.Id,
            };

            BranchSection parent;
            if (section.ParentSectionId != null)
            {
                parent = branch.BranchSections.GetByKey(section.ParentSectionId.Value);
                // When the section pointed to has no stacks, the new record is simply anchored at
                // its own top electric layer and the method returns early, skipping the
                // realignment of the section that points to this one below.
                if (parent.Stacks.Count == 0)
                {
                    section.Stacks.Add(sectionStack);
                    sectionStack.LayerId = stack.LayerStackInfo.TopElectricLayer.LayerId;
                    return section;
                }

                // Alignment is recomputed from scratch; if the pointed-to section has no stack id
                // on any record, both links stay null.
                sectionStack.LayerId       = null;
                sectionStack.ParentLayerId = null;

                var parentStackSection = parent.Stacks.FirstOrDefault(x => x.LayerStackId.HasValue);
                var parentStack        = parentStackSection?.LayerStackId;
                if (parentStack.HasValue)
                {
                    var archiveStack = StackupImpl.Stacks.GetByKey(parentStack.Value);
                    // Passing section makes layers already claimed by this section's other records
                    // unavailable for the new alignment.
                    TryFindBestLayerSequence(section, stack, archiveStack, sectionStack);
                }
            }

            
            // Despite the variable name, this is the section whose ParentSectionId is this
            // section, i.e. the neighbour that points at it.
            parent = branch.BranchSections.FirstOrDefault(x => x.ParentSectionId == sectionId);
            if (parent != null && parent.Stacks.Count > 0)
            {
                // Check links of existing records
                var referencedSectionExists = parent.Stacks.All(x => x.ParentLayerId == null);
                // When none of that section's records carries a ParentLayerId, all its links,
                // LayerId included, are reset before realigning.
                if (referencedSectionExists)
                {
                    // Clean up links to stacks because of old section was removed
                    CleanUpSectionStacksLinks(parent);
                }

                var parentStackSection = parent.Stacks.FirstOrDefault(x => x.LayerStackId.HasValue);
                var parentStack        = parentStackSection?.LayerStackId;
                if (parentStack.HasValue)
                {
                    var archiveStack = StackupImpl.Stacks.GetByKey(parentStack.Value);
                    // Here the neighbour's stack is the reference and the new stack the source, so
                    // the neighbour's record gets its LayerId in its own stack and its
                    // ParentLayerId in the new stack.
                    TryFindBestLayerSequence(null, archiveStack, stack, parentStackSection);
                }
            }

            // The record is added only after alignment, so the used-layer map built from
            // section.Stacks contains only the earlier records.
            section.Stacks.Add(sectionStack);
            return section;
        }

        /// <summary>
        /// Returns the layers of stack already covered by other section stacks. The map is keyed by
        /// layers of stack (ParentLayerId) and each covering stack's thickness above and below its
        /// own linked layer is laid out around that key layer.
        /// </summary>
        private List<Layer> GetUsedLayers(LayerStack stack, Dictionary<LayerId, BranchSectionStack> sourceLayerToStackMap)
        {
            List<Layer> usedLayers = new List<Layer>();
            for (int i = 0; i < stack.Layers.Count; ++i)
            {
                var layer = stack.Layers[i];
                if (sourceLayerToStackMap.ContainsKey(layer.LayerId))
                {
                    usedLayers.Add(layer);

                    var sectionStack                   = sourceLayerToStackMap[layer.LayerId];
                    var     secondStack                    = StackupImpl.Stacks.GetByKey(sectionStack.LayerStackId.Value);

                    // topSpace sums enabled layers above the linked layer; bottomSpace sums the
                    // linked layer and everything below it.
                    var topSpace = secondStack.Layers.Where(x => x.IsEnabled).TakeWhile(x => x.LayerId != sectionStack.LayerId).Sum(x => x.Thickness).Value;
                    var bottomSpace = secondStack.Layers.Where(x => x.IsEnabled).SkipWhile(x => x.LayerId != sectionStack.LayerId).Sum(x => x.Thickness).Value;

                    // find connected layers
                    for (int j = i; j >= 0; j--)
                    {
                        var  upperLayer = stack.Layers[j];
                        if (!upperLayer.IsEnabled)
                            continue;

                        // Example: topSpace 0.2 and enabled layers of 0.1 each walking up from i:
                        // layer i leaves 0.1, layer i-1 leaves 0.0, and the loop stops there.
                        // Layer i itself is counted in this upward pass.
                        if (topSpace <= 0.0)
                            break;

                        usedLayers.Add(upperLayer);
                        topSpace -= upperLayer.Thickness.Value;
                    }

                    // The downward pass starts after i, consuming bottomSpace the same way.
                    for (int j = i + 1; j < stack.Layers.Count; ++j)
                    {
                        if (j > stack.Layers.Count - 1)
                            break;

                        var upperLayer = stack.Layers[j];
                        if (!upperLayer.IsEnabled)
                            continue;

                        if (bottomSpace <= 0.0)
                            break;

                        usedLayers.Add(upperLayer);
                        bottomSpace -= upperLayer.Thickness.Value;
                    }
                        
                }
            }

            // Distinct drops layers reached by more than one pass or mapping, such as layer i
            // being added twice.
            return usedLayers.Distinct().ToList();
        }

        /// <summary>
        /// Creates a section holding a new template-based stack, inserts it relative to
        /// refSectionId in the given direction, rewires the ParentSectionId chain and aligns the
        /// new stack with both neighbours.
        /// </summary>
        private IBranchSection GenerateAndInsertNewSectionBranch(Guid? refSectionId, Guid templateId, LayerStackInsertDirection direction, Branch branch)
        {
            var newBranchSection = new BranchSection(Guid.NewGuid())
            {
                Name     = GenerateBranchSectionName(),
                BranchId = branch.Id
            };


            var stack            = InsertLayerStackBasedOnTemplate(templateId);
            var sectionStack     = new BranchSectionStack(Guid.NewGuid()) {LayerStackId = stack.Id, BranchSectionId = newBranchSection.Id};
            newBranchSection.Stacks.Add(sectionStack);

            // A null or unknown refSectionId leaves refSection null, which makes both neighbours
            // null as well.
            var refSection = branch.BranchSections.FirstOrDefault(x => x.Id == refSectionId);
            // Must run before InsertNewSectionImpl, which rewrites ParentSectionId values and
            // inserts the new section, changing what these lookups would find.
            FindSectionsAround(branch, refSection, direction, out var parentRefSection, out var childRefSection);

            // define direction of stackup going
            InsertNewSectionImpl(branch, refSection, direction, newBranchSection);

            if (childRefSection != null)
            {
                // The new section points at the neighbour it borders, and its own record is
                // aligned with the new stack as reference and the neighbour's stack as source.
                newBranchSection.ParentSectionId = childRefSection.Id;

                var childRefSectionStackId = childRefSection.Stacks.FirstOrDefault(x => x.LayerStackId.HasValue)?.LayerStackId;
                if (childRefSectionStackId.HasValue)
                {
                    var archiveStackOfChild = StackupImpl.Stacks.GetByKey(childRefSectionStackId.Value);
                    TryFindBestLayerSequence(null, stack, archiveStackOfChild, sectionStack);
                }
            }

            if (parentRefSection != null)
            {
                // The neighbour that used to point across the insertion point is redirected to the
                // new section; its old alignment is cleared because it referred to a different
                // stack.
                parentRefSection.ParentSectionId = newBranchSection.Id;
                CleanUpSectionStacksLinks(parentRefSection);

                var parentRefSectionStack = parentRefSection.Stacks.FirstOrDefault(x => x.LayerStackId.HasValue);
                var parentRefSectionStackId = parentRefSectionStack?.LayerStackId;
                if (parentRefSectionStackId.HasValue)
                {
                    var archiveStackOfParrent = StackupImpl.Stacks.GetByKey(parentRefSectionStackId.Value);
                    // The neighbour's stack is the reference here, so its own record receives the
                    // new LayerId/ParentLayerId pair.
                    TryFindBestLayerSequence(null, archiveStackOfParrent, stack, parentRefSectionStack);
                }
            }

            return newBranchSection;
        }

        /// <summary>
        /// Creates a stack from the template, registers it with a generated name, adds a default
        /// transmission line for every impedance profile and layer, and fills in copper orientation
        /// for electric layers that lack one.
        /// </summary>
        private LayerStack InsertLayerStackBasedOnTemplate(Guid templateId)
        {
            var sourceStack = StackupImpl.StackTemplates.GetByKey(templateId);
            var archiveStack = new LayerStack(Guid.NewGuid());
            sourceStack.CopyTo(StackupImpl, archiveStack);
            archiveStack.Name = GenerateLayerStackName(sourceStack.Name);
            archiveStack.TemplateId = templateId;

            // The stack is added to StackupImpl.Stacks before its info is built from StackupImpl
            // and the stack id.
            StackupImpl.Stacks.Add(archiveStack);
            var archiveStackInfo = StackupInfoService.CreateLayerStackInfo(StackupImpl, archiveStack.Id);
            archiveStack.LayerStackInfo = archiveStackInfo;

            // insert transmissin line defaults
            foreach (var stackupImplImpedanceProfile in StackupImpl.ImpedanceProfiles)
            {
                // One default transmission line is inserted per impedance profile and layer pair,
                // so 2 profiles and 10 layers give 20 calls.
                foreach (var layer in archiveStack.Layers)
                {
                    InsertDefaultTransmissionLine(stackupImplImpedanceProfile, archiveStack.Id, layer.Id);
                }
            }

            // Orientation needs the top and bottom electric layers, so it is skipped entirely when
            // no stack info was created.
            if (archiveStackInfo != null)
            {
                // With layers [L0, L1, L2] the reversed list is [L2, L1, L0], used to find the
                // layer just before a given layer in the original order.
                var reversedLayers = archiveStack.Layers.Reverse().ToList();

                // calculate copper orientation for untyped layers
                using (var enumerator = archiveStack.Layers.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var layer = enumerator.Current;
                        if (layer.IsElectric() && !layer.Properties.ContainsKey("CopperOrientation"))
                        {
                            CopperOrientation orientation = CopperOrientation.Up;
                            // if layer is on the top position then mark it as normal copper
                            if (layer == archiveStackInfo.TopElectricLayer)
                            {
                                orientation = CopperOrientation.Up;
                            }
                            // if layer is on the bottom position then mark it as inverted copper
                            else if (layer == archiveStackInfo.BotElectricLayer)
                            {
                                orientation = CopperOrientation.Down;
                            }
                            else
                            {
                                // For L1 this skips to [L1, L0] and takes L0; when that preceding
                                // layer is an isolation core the copper is marked Down, otherwise
                                // it keeps the Up default.
                                var nextLayer = reversedLayers.SkipWhile(l => l.Id != layer.Id).Skip(1).FirstOrDefault();
                                if (nextLayer != null)
                                {
                                    // otherwize analyze next layer, if it isCore -> then mark it as inverted copper
                                    if (nextLayer.IsIsolationCore())
                                    {
                                        orientation = CopperOrientation.Down;
                                    }
                                }
                            }

                            // Only layers that had no CopperOrientation get one, so orientations
                            // already present on layers are kept.
                            layer.Properties["CopperOrientation"] = orientation;
                            layer.AggregatedProperties?.Update();
                        }
                    }
                }
            }

            return archiveStack;
        }

        /// <summary>
        /// Produces the template name followed by the smallest counter from 1 not already used by
        /// any stack name, compared case-insensitively.
        /// </summary>
        private String GenerateLayerStackName(String templateName)
        {
            var i = 1;

            var name = string.Format("{0}{1}", templateName, i);
            if (StackupImpl.Stacks == null)
                return name;

            var stacks = StackupImpl.Stacks.ToArray();
            // Example: with stacks "Core1" and "core2" present, the counter goes to 3 and "Core3"
            // is returned.
            while (stacks.Any(x => String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
                name = string.Format("{0}{1}", templateName, i);
            }

            return name;
        }

        /// <summary>
        /// Aligns refStack with sourceStack and writes the result into stackSection: LayerId is a
        /// layer of refStack and ParentLayerId a layer of sourceStack. The shorter copper span is
        /// slid along the taller one and the offset with the fewest mismatching sequence characters
        /// wins.
        /// </summary>
        private void TryFindBestLayerSequence(BranchSection section, LayerStack refStack, LayerStack sourceStack, BranchSectionStack stackSection)
        {
            // A reference stack without electric layers leaves stackSection unchanged.
            if (refStack.LayerStackInfo.ElectricLayers.Count == 0)
                return;

            // Case: reference type stack haven't copper
            if (refStack.LayerStackInfo.BotElectricLayer == null)
            {
                // With no bottom electric layer in the reference, the two top electric layers are
                // simply paired.
                stackSection.ParentLayerId = sourceStack.LayerStackInfo.TopElectricLayer.LayerId;
                stackSection.LayerId       = refStack.LayerStackInfo.TopElectricLayer.LayerId;
                return;
            }

            // Get distances
            var refTopToBot   = refStack.LayerStackInfo.GetDistanceBetweenLayers(((IEntityDefinition)refStack.LayerStackInfo.TopElectricLayer).Id, ((IEntityDefinition)refStack.LayerStackInfo.BotElectricLayer).Id);
            // Each span is the top-to-bottom electric distance plus one, or 1 when no distance is
            // returned; it is used as the sequence length to compare.
            var refDistance   = refTopToBot != null ? refTopToBot.Value + 1 : 1;
            var       sourceTopToBot = sourceStack.LayerStackInfo.GetDistanceBetweenLayers(((IEntityDefinition)sourceStack.LayerStackInfo.TopElectricLayer).Id, ((IEntityDefinition)sourceStack.LayerStackInfo.BotElectricLayer).Id);
            var       sourceDistance = sourceTopToBot != null ? sourceTopToBot.Value + 1 : 1;
            var                   layersToIgnore = new List<Layer>();

            // Collect all previously used layers
            if (section != null)
            {
                var sourceLayerToStackMap = new Dictionary<LayerId, BranchSectionStack>();
                foreach (var stackInfo in section.Stacks)
                {
                    // The map is keyed by ParentLayerId, so two records sharing one parent layer
                    // would make Add throw.
                    if (stackInfo.LayerStackId != null && stackInfo.ParentLayerId != null)
                        sourceLayerToStackMap.Add(stackInfo.ParentLayerId.Value, stackInfo);
                }

                // filter only those layers, which locates at near top or bottom layer. Other layers that are in the middle not using anymore
                layersToIgnore = GetUsedLayers(sourceStack, sourceLayerToStackMap);
            }

            // The reference span is longer, so the source's top sequence is the pattern and every
            // enabled electric layer of the reference is tried as a start.
            if (refDistance > sourceDistance)
            {
                var          shiftPosition           = sourceDistance;
                // An empty or null pattern, which happens when the source's top sequence touches
                // an already used layer, aborts without changing the links.
                var          subStackCode            = GetSubStackCode(sourceStack, (Layer)sourceStack.LayerStackInfo.TopElectricLayer, shiftPosition, layersToIgnore);
                if (string.IsNullOrEmpty(subStackCode))
                    return;
                var          candidateLayers          = new Dictionary<Layer, int>();
                foreach (var topElectricLayer in refStack.Layers.Where(x => x.IsElectric() && x.IsEnabled))
                {
                    var subCodeFromCurrenPosition = GetSubStackCode(refStack, topElectricLayer, shiftPosition);
                    var distance                  = GetLayerSequenceDistance(subStackCode, subCodeFromCurrenPosition);
                    candidateLayers.Add(topElectricLayer, distance);
                }

                if (candidateLayers.Count == 0)
                    return;

                stackSection.ParentLayerId = sourceStack.LayerStackInfo.TopElectricLayer.LayerId;
                // OrderBy is stable, so on equal distances the candidate met first in layer order
                // wins.
                var bestShift = candidateLayers.OrderBy(x => x.Value).First();
                stackSection.LayerId = bestShift.Key.LayerId;

                return;
            }

            {
                // Otherwise the reference's top sequence is the pattern and start positions are
                // searched in the source, skipping those that run into used layers.
                var shiftPosition           = refDistance;
                var subStackCode            = GetSubStackCode(refStack, (Layer)refStack.LayerStackInfo.TopElectricLayer, shiftPosition);
                var candidateLayers          = new Dictionary<Layer, int>();
                foreach (var topElectricLayer in sourceStack.Layers.Where(x => x.IsElectric() && x.IsEnabled))
                {
                    var subCodeFromCurrenPosition = GetSubStackCode(sourceStack, topElectricLayer, shiftPosition, layersToIgnore);
                    if (string.IsNullOrEmpty(subCodeFromCurrenPosition))
                        continue;

                    var distance                  = GetLayerSequenceDistance(subStackCode, subCodeFromCurrenPosition);
                    candidateLayers.Add(topElectricLayer, distance);
                }

                if (candidateLayers.Count == 0)
                    return;

                // The reference stays anchored at its top electric layer while the best source
                // layer becomes the parent link.
                stackSection.LayerId = refStack.LayerStackInfo.TopElectricLayer.LayerId;
                var bestShift = candidateLayers.OrderBy(x => x.Value).First();
                stackSection.ParentLayerId = bestShift.Key.LayerId;
            }
        }

        /// <summary>
        /// Builds a code of the enabled layers from skipUntilLayer downward: "E" for each electric
        /// layer and a single "D" for each run of consecutive non-electric layers. It stops after
        /// count enabled layers and returns null when a layer in usedLayers is reached.
        /// </summary>
        private string GetSubStackCode(LayerStack stack, Layer skipUntilLayer, int count, List<Layer> usedLayers = null)
        {
            var code         = string.Empty;
            var count2       = 0;
            string previous = null;

            // skip layers
            IEnumerable<Layer> first = skipUntilLayer != null ? stack.Layers.SkipWhile(l => l != skipUntilLayer) : stack.Layers;
            foreach (var layer in first)
            {
                if (!layer.IsEnabled)
                    continue;

                if (usedLayers != null && usedLayers.Contains(layer))
                    return null; // cannot use this sequence - already used layers were found.

                if (layer.IsElectric())
                {
                    previous =  "E";
                    code     += previous;
                }
                else if (previous != "D")
                {
                    // Repeated dielectrics collapse into one "D" but still count toward count, so
                    // E, D, D, E with count 4 yields "EDE".
                    previous  =  "D";
                    code     += previous;
                }

                count2++;

                if (count2 == count)
                    break;
            }

            // Padding applies only when the layers ran out: with layers E, D and count 5, count2
            // is 2 and the loop adds two "D"s, giving "EDDD".
            if (code.Length < count)
            {
                for (var i = 1; i < count - count2; i++)
                    code += "D";
            }

            return code;
        }

        /// <summary>
        /// Counts positions where two equal-length codes differ; a length mismatch returns
        /// Int32.MaxValue, so such a candidate loses to any equal-length one.
        /// </summary>
        private int GetLayerSequenceDistance(string source, string pattern)
        {
            if (source.Length != pattern.Length)
                return Int32.MaxValue;

            // Example: "EDE" against "EDD" differs only in the last position and returns 1.
            return source.ToCharArray().Zip(pattern.ToCharArray(), (c1, c2) => new { c1, c2 }).Count(m => m.c1 != m.c2);
        }

        /// <summary>
        /// Inserts newSection into the branch list next to refSection and sets one ParentSectionId
        /// link: Down and AddStack make the new section point at refSection, any other direction
        /// makes refSection point at the new section.
        /// </summary>
        private void InsertNewSectionImpl(Branch branch, BranchSection refSection, LayerStackInsertDirection direction, BranchSection newSection)
        {
            int refSectionIndex;
            if (refSection == null)
            {
                refSectionIndex = 0;
                if (branch.BranchSections.Count > 0)
                {
                    // Without a reference in a non-empty branch, Down starts at index 0 and other
                    // directions at the end, with the first section acting as reference.
                    refSectionIndex = direction == LayerStackInsertDirection.Down ? 0 : branch.BranchSections.Count;
                    refSection      = branch.BranchSections.FirstOrDefault();
                }
            }
            else
            {
                refSectionIndex = branch.BranchSections.IndexOf(refSection);
            }

            if (direction == LayerStackInsertDirection.Down || direction == LayerStackInsertDirection.AddStack)
            {
                refSectionIndex++;

                // Example: an empty branch with Down gives index 1, clamped to 0; three sections
                // with the reference at index 1 give index 2.
                if (refSectionIndex > branch.BranchSections.Count)
                {
                    refSectionIndex = branch.BranchSections.Count;
                }

                // A null refSection here happens only for an empty branch, leaving the new section
                // without a parent link.
                newSection.ParentSectionId = refSection?.Id;
            }
            else
            {
                if (refSection != null)
                    refSection.ParentSectionId = newSection.Id;
            }

            branch.BranchSections.Insert(refSectionIndex, newSection);
        }

        /// <summary>
        /// Same splice as GenerateAndInsertNewSectionBranch but the new section gets no stack, so
        /// no alignment is computed.
        /// </summary>
        private IBranchSection GenerateAndInsertBlankBranchSection(Branch branch, Guid? refSectionId, LayerStackInsertDirection direction)
        {
            var newBranchSection = new BranchSection(Guid.NewGuid())
            {
                Name     = GenerateBranchSectionName(),
                BranchId = branch.Id
            };

            // find reference section
            var refSection = branch.BranchSections.FirstOrDefault(x => x.Id == refSectionId);

            // normalize links
            FindSectionsAround(branch, refSection, direction, out var parentRefSection, out var childRefSection);
            // Clearing the redirected neighbour's links is done before the splice because that
            // section will point at a section with no stack.
            CleanUpSectionStacksLinks(parentRefSection);

            // define direction of stackup going
            InsertNewSectionImpl(branch, refSection, direction, newBranchSection);
            if (childRefSection != null)
                newBranchSection.ParentSectionId = childRefSection.Id;
            if (parentRefSection != null)
                parentRefSection.ParentSectionId = newBranchSection.Id;
            return newBranchSection;
        }

        /// <summary>
        /// The sections that border a section inserted next to refSection: parentRefSection will
        /// point to the new section, and the new section points to childRefSection.
        /// </summary>
        private static void FindSectionsAround(Branch branch, BranchSection refSection, LayerStackInsertDirection direction,
                                               out BranchSection parentRefSection, out BranchSection childRefSection)
        {
            parentRefSection = null;
            childRefSection  = null;
            if (refSection == null)
                return;
            // For Up the reference section itself is redirected and the new section takes over its
            // old target; for other directions the section pointing at the reference is redirected
            // and the new section points at the reference.
            parentRefSection = direction == LayerStackInsertDirection.Up
                ? refSection
                : branch.BranchSections.FirstOrDefault(x => x.ParentSectionId == refSection.Id);
            childRefSection = direction == LayerStackInsertDirection.Up
                ? branch.BranchSections.FirstOrDefault(x => x.Id == refSection.ParentSectionId)
                : refSection;
        }

        /// <summary>
        /// Clears the alignment pair of every record in the section; a null section is ignored.
        /// </summary>
        private void CleanUpSectionStacksLinks(BranchSection section)
        {
            if (section == null)
                return;

            foreach (var stack in section.Stacks)
            {
                stack.ParentLayerId = null;
                stack.LayerId       = null;
            }
        }

        /// <summary>
        /// Produces the resource name pattern followed by the smallest counter from 1 not used by
        /// any section in any branch, compared case-insensitively.
        /// </summary>
        private string GenerateBranchSectionName()
        {
            var i = 1;

            var name = string.Format("{0}{1}", Properties.Resources.BranchSection_NamePattern, i);
            if (StackupImpl.Branches == null)
                return name;

            var sections = StackupImpl.Branches.SelectMany(x => x.BranchSections).ToArray();
            while (sections.Any(x => String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
                name = string.Format("{0}{1}", Properties.Resources.BranchSection_NamePattern, i);
            }

            return name;
        }

        /// <summary>
        /// Creates a branch; when both reference ids are given it starts with a section having the
        /// same id and name as the reference section and its stack records. The branch is always
        /// added to the stackup.
        /// </summary>
        public IBranch InsertBranch(Guid? refBranchId, Guid? refStartSectionId)
        {
            var branch = CreateNewBranch();

            // Without both references the branch is added empty and null is returned instead of
            // the branch.
            if (refBranchId == null || refStartSectionId == null)
            {
                StackupImpl.Branches.Add(branch);
                return null;
            }


            branch.ParentBranchId = refBranchId;

            var referencedBranch   = StackupImpl.Branches.GetByKey(refBranchId.Value);
            var referenceBranchSection = referencedBranch.BranchSections.GetByKey(refStartSectionId.Value);
            var newBranchSectionId = referenceBranchSection.Id;

            // The new section reuses the reference section's id, so the same section id then
            // exists in two branches.
            var newBranchSection = new BranchSection(newBranchSectionId)
            {
                BranchId = branch.Id,
                Name     = referenceBranchSection.Name,
            };

            foreach (var sectionStack in referenceBranchSection.Stacks)
                newBranchSection.Stacks.Add(sectionStack);

            branch.BranchSections.Add(newBranchSection);
            StackupImpl.Branches.Add(branch);


            return branch;
        }

        private string GenerateBranchName()
        {
            // The very first branch, or a stackup with null Branches, is named "Board"; later ones
            // use the resource pattern with the smallest unused counter.
            if (StackupImpl.Branches == null || StackupImpl.Branches.Count == 0)
                return "Board";

            var i = 1;

            var name = $"{Properties.Resources.Branch_NamePattern}{i}";
            while (StackupImpl.Branches.Any(x => String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                i++;
                name = $"{Properties.Resources.Branch_NamePattern}{i}";
            }

            return name;
        }

        /// <summary>
        /// Removes a section and its layer stacks, relinks sections that pointed at it, and removes
        /// the branch if it became empty. An unknown branch or section throws ArgumentException
        /// before anything changes.
        /// </summary>
        public void DeleteBranchSection(BranchSectionId branchSectionId)
        {
            Branch branchToDelete = StackupImpl.Branches.Dictionary.GetOrDefault(branchSectionId.BranchId);

            if (branchToDelete == null)
            {
                throw new ArgumentException($"Branch not found: {branchSectionId}", nameof(branchSectionId));
            }

            BranchSection branchSectionToDelete = branchToDelete.BranchSections.Dictionary.GetOrDefault(branchSectionId.Id);

            if (branchSectionToDelete == null)
            {
                throw new ArgumentException($"Branch section not found: {branchSectionId}", nameof(branchSectionId));
            }

            branchToDelete.BranchSections.RemoveByKey(branchSectionId.Id);

            foreach (var stack in branchSectionToDelete.Stacks)
            {
                if (stack.LayerStackId != null)
                {
                    // Every layer stack referenced by the removed section's records is deleted
                    // from the stackup.
                    StackupImpl.Stacks.RemoveByKey(stack.LayerStackId.Value);
                }
            }

            // Make others connected sections decoupledS
            foreach (var section in branchToDelete.BranchSections)
            {
                if (section.ParentSectionId == branchSectionId.Id)
                {
                    // Example: with chain C to B to A, deleting B makes C point at A, and C's
                    // alignment is cleared since it referred to B's stack.
                    section.ParentSectionId = branchSectionToDelete.ParentSectionId;
                    foreach (var branchSectionStack in section.Stacks)
                    {
                        branchSectionStack.ParentLayerId = null;
                        branchSectionStack.LayerId       = null;
                    }
                }
            }

            // If the last section in branch - remove the branch
            if (branchToDelete.BranchSections.Count == 0 && StackupImpl.Branches.Count > 1)
            {
                // The empty branch is removed only while another branch remains, so the stackup
                // keeps at least one branch even if it has no sections.
                StackupImpl.Branches.RemoveByKey(branchToDelete.Id);
            }
        }

        #endregion
    }
}
