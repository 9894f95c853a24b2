/*
 * Turns every unmasked schematic part into one PartInfo per hierarchy instance of its schematic
 * and collects that part's pins. It then grows signals from the pins that are not yet visited.
 * When the project has variants, it attaches each matching variation to the compiled parts and
 * builds AlternatePartInfo objects for alternate variations. Alternate pins are wired into the
 * signals of the original part's pins. All parts and signals must be in compiledData before
 * variants are processed, because that step iterates compiledData.GetParts() and looks for the
 * original pins' signals. compiledData, signalsCreator and the CompilationState visited sets are
 * shared by every step.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Compilation.Compiler.Processors.Visitor;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;
using RT_SchDataModel;
using RT_Workspace;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
    /// <summary>
    /// Processor used for creating Parts (<see cref="PartInfo"/> and <see cref="AlternatePartInfo"/>) and their
    /// Pins (<see cref="PinInfo"/>). This processor also handles creating project variations and changing the part's data.
    /// </summary>
    internal class PartsProcessor : IObjectsProcessor
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies schematics, PinInfos and signal creation. GetVisitedPins is read right after
        /// each CreateSignal call, so no other creator call may come in between.
        /// </summary>
        private readonly SignalsCreator signalsCreator;
        /// <summary>
        /// Shared output of the compilation: the project, its hierarchies, and the parts and
        /// signals added here.
        /// </summary>
        private readonly CompiledData compiledData;

        public PartsProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
        {
            this.signalsCreator = signalsCreator;
            this.compiledData = compiledData;
        }

        /// <summary>
        /// Runs in two phases: first parts and their signals, then project variants, which depend
        /// on the parts already added.
        /// </summary>
        public void Process(CompilationState compilationState)
        {
            var project = compiledData.Project;
            // The same naming setting is used to build designators and to key parts in
            // compiledData.AddPart, so both must agree.
            var multiPartNaming = compiledData.CompilationSettings.GetMultiPartNaming();

            foreach (var part in project.GetCoreObjectsByType<Part>())
            {
                // The `is true` pattern treats a null library reference as not matching, so parts
                // without a reference are still compiled.
                if (part.SchData.GetLibReference()?.StartsWith("BOARD_IDENT-") is true)
                    continue;

                var part_schematic = signalsCreator.GetSchematic(part.GetSchematicId());
                // A masked part produces no PartInfo in any hierarchy instance, so it also gets no
                // variants later.
                if (!part_schematic.GetCompileMasksCollector().IsMasked(part))
                {
                    // A schematic placed twice in the hierarchy yields two paths, so the same Part
                    // gives two PartInfos with different designator information.
                    foreach (var hierarchyPath in compiledData.Hierarchies.GetAllHierarchy(part_schematic.Id))
                    {
                        var partInfo = CreatePartInfo(part, hierarchyPath, project, multiPartNaming);
                        compiledData.AddPart(partInfo, multiPartNaming);
                        // The part is added before its signals are created, so compiledData
                        // already holds it when signals are added.
                        ProcessPartInfo(partInfo, hierarchyPath, compilationState);
                    }
                }
            }

            var projectVariants = compiledData.ProjectVariants;
            // With no variants, the variant pass and its iteration over all parts are skipped
            // entirely.
            if (projectVariants.Count != 0)
            {
                ProcessProjectVariants(projectVariants, multiPartNaming, compilationState);
            }
        }

        /// <summary>
        /// Builds the designator from the part's position in the hierarchy and records whether the
        /// part is a multi-part. It then attaches a PinInfo for each pin that passes the
        /// compile-mask rule.
        /// </summary>
        private PartInfo CreatePartInfo(Part part, HierarchyPath hierarchyPath, ProjectData project, MultiPartNaming multiPartNaming)
        {
            var hierarchies = compiledData.Hierarchies;
            var fullDesignatorInfo = ConnectionSignalUtils.GetPartFullDesignatorInfo(
                part, multiPartNaming, hierarchyPath, hierarchies, project, out var isPartMultiPart);

            var partInfo = new PartInfo(
                Layer3Id.Create(), fullDesignatorInfo, part.CurrentFootprintName, part, hierarchyPath, project, isPartMultiPart, null);
            var masksCollector = signalsCreator.GetSchematic(part.GetSchematicId()).GetCompileMasksCollector();

            foreach (var pin in part.GetPins(false))
            {
                // Hidden pins are kept even when masked. Visible pins are kept only when the mask
                // collector does not mask them.
                if (pin.IsHidden() || !masksCollector.IsMasked(pin))
                {
                    var pinInfo = signalsCreator.GetPinInfo(pin, hierarchyPath, hierarchies);

                    partInfo.AddPin(pinInfo);
                }
            }

            return partInfo;
        }

        /// <summary>
        /// Hidden pins never start a signal. Every other pin that is not yet visited in this
        /// hierarchy instance starts one, and all pins that the new signal reaches are marked
        /// visited.
        /// </summary>
        private void ProcessPartInfo(PartInfo partInfo, HierarchyPath hierarchyPath, CompilationState compilationState)
        {
            foreach (var pin in partInfo.GetPins().Select(pinInfo => pinInfo.Value))
            {
                if (pin is HiddenPin hiddenPin)
                {
                    // Only hidden pins with a non-empty hidden net name are queued. A new PinInfo
                    // is built for the queue, separate from the one stored in partInfo.
                    if (hiddenPin.GetHiddenNetName() != string.Empty)
                    {
                        // Hidden Pins must be connected and processed after ALL SignalInfo (and WideSignalInfo) objects are created.
                        compilationState.VisitedHiddenPins.Add(signalsCreator.GetPinInfo(hiddenPin, hierarchyPath, compiledData.Hierarchies));
                    }

                    continue;
                }

                // Create signal only if pin is not already visited.
                if (!compilationState.IsVisited(CompilationState.CreatePinVisit(pin.Id, hierarchyPath)))
                {
                    // Returns null when no signal is created. In that case nothing is marked
                    // visited, and a later pin may still reach this one.
                    var createdSignal = signalsCreator.CreateSignal(pin, hierarchyPath);

                    if (createdSignal != null)
                    {
                        compilationState.AddVisitedConnectionLinks(createdSignal);
                        // GetVisitedPins reflects the CreateSignal call just made, so these pins
                        // are tied to createdSignal and skipped when the loop reaches them.
                        compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), createdSignal);
                        compiledData.AddSignal(createdSignal);
                    }
                }
            }
        }

        /// <summary>
        /// Alternate infos are buffered and added only after both loops end, so the part collection
        /// being enumerated is not changed during iteration.
        /// </summary>
        private void ProcessProjectVariants(IReadOnlyList<ProjectVariant> projectVariants,
            MultiPartNaming multiPartNaming, CompilationState compilationState)
        {
            var alternatePartInfosToAdd = new List<AlternatePartInfo>();

            foreach (var hierarchySchematicPartInfos in compiledData.GetParts().Values)
            {
                foreach (var partInfo in hierarchySchematicPartInfos)
                {
                    ProcessProjectVariants(partInfo, projectVariants, compilationState, alternatePartInfosToAdd);
                }
            }

            alternatePartInfosToAdd.ForEach(alternatePartInfo => compiledData.AddPart(alternatePartInfo, multiPartNaming));
        }

        /// <summary>
        /// Looks up variations by the unique-ids path of the part's last sub-part and attaches each
        /// one to that sub-part. For an alternate kind, it queues an alternate part, built from the
        /// variation's definition or from the original part. For a multi-part, it then copies the
        /// variation to the other sub-parts.
        /// </summary>
        private void ProcessProjectVariants(IPartInfo partInfo, IReadOnlyList<ProjectVariant> projectVariants,
            CompilationState compilationState, List<AlternatePartInfo> alternatePartInfosToAdd)
        {
            // Last() throws on an empty sequence, so every compiled part must report at least one
            // sub-part.
            var lastPartInfo = partInfo.GetSubParts().Last();
            var uniqueIdsPath = lastPartInfo.HierarchyPath.GetUniqueIdsPathString(lastPartInfo.UniqueId);

            foreach (var projectVariant in projectVariants)
            {
                foreach (var partVariation in GetVariationsByUniqueId(projectVariant, uniqueIdsPath))
                {
                    lastPartInfo.AddVariation(partVariation);
                    if (partVariation.Kind == TVariationKind.VariationKind_Alternate)
                    {
                        if (partVariation.PartDefinition != null)
                        {
                            AddAlternatePartInfo(lastPartInfo, partVariation, projectVariant, compilationState,
                                alternatePartInfosToAdd);
                        }
                        else
                        {
                            AddAlternatePartInfoNoDef(lastPartInfo, partVariation, projectVariant,
                                alternatePartInfosToAdd);
                        }
                    }

                    // In case this is a MultiPart, we want to add alternate variants to remaining sub-PartsInfo to be able to parse later on.
                    if (partInfo is MultiPartInfo multiPartInfo)
                    {
                        // This runs for every matched variation, not only alternate ones, so each
                        // sub-part carries the same variations as the last.
                        AddAlternatePartInfosForRemainingSubParts(multiPartInfo, partVariation, projectVariant,
                            compilationState, alternatePartInfosToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// A lazy sequence. Logical projects may yield several variations for one unique id, while
        /// other projects yield at most one.
        /// </summary>
        private IEnumerable<Variation> GetVariationsByUniqueId(ProjectVariant projectVariant, string partUniqueId)
        {
            if (compiledData.Project is ProjectDataLogical)
            {
                foreach (var variation in projectVariant.GetVariationsByLogicalUniqueId(partUniqueId))
                {
                    yield return variation;
                }
            }
            else
            {
                if (projectVariant.TryGetVariationByUniqueId(partUniqueId, out var variation))
                {
                    yield return variation;
                }
            }
        }

        /// <summary>
        /// Called only if the current <see cref="partInfo"/> is a <see cref="MultiPartInfo"/>, so all sub-PartsInfo
        /// are being iterated, saved in the <see cref="alternatePartInfosToAdd"/> collection and after all <see cref="partInfo"/>'s
        /// sub-PartsInfo are processed, all of them are added to the Table by the invoking method.
        /// </summary>
        private void AddAlternatePartInfosForRemainingSubParts(MultiPartInfo multiPartInfo, Variation partVariation,
            ProjectVariant projectVariant, CompilationState compilationState, List<AlternatePartInfo> alternatePartInfosToAdd)
        {
            foreach (var subPartInfo in multiPartInfo.GetSubParts().TakeAllButLast()) // The last sub-part is already processed by the caller.
            {
                // Each remaining sub-part has its own unique-ids path. The copied variation is
                // retargeted to it, so later lookups by that path find it.
                var uniqueIdsPath = subPartInfo.HierarchyPath.GetUniqueIdsPathString(subPartInfo.UniqueId);
                // Without a usable path the variation cannot be keyed, so this sub-part is skipped
                // and logged while the others continue.
                if (string.IsNullOrWhiteSpace(uniqueIdsPath))
                {
                    Logger.Error("Variation {0} ignored as it can't be created without a valid UniqueId.",
                        partVariation.Designator);
                    continue;
                }

                var remainingPartVariation = new Variation(partVariation, uniqueIdsPath);
                if (partVariation.PartDefinition != null)
                {
                    // The definition is replicated per sub-part rather than shared, so each
                    // alternate part owns a definition tied to its own variation.
                    remainingPartVariation.PartDefinition = partVariation.PartDefinition
                        .ReplicateUsingVariation(remainingPartVariation, projectVariant);
                }
                subPartInfo.AddVariation(remainingPartVariation);
                if (remainingPartVariation.Kind == TVariationKind.VariationKind_Alternate)
                {
                    if (remainingPartVariation.PartDefinition != null)
                    {
                        AddAlternatePartInfo(subPartInfo, remainingPartVariation, projectVariant,
                            compilationState, alternatePartInfosToAdd);
                    }
                    else
                    {
                        AddAlternatePartInfoNoDef(subPartInfo, remainingPartVariation, projectVariant,
                            alternatePartInfosToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// The schematic's connectivity tolerance is passed as the distance within which an
        /// alternate pin counts as touching an original pin. CreateAlternatePinInfos is an
        /// iterator, so its pin registration and connection run only when the sequence is
        /// enumerated. The shown code hands that enumeration to AlternatePartInfo, and each
        /// enumeration repeats them.
        /// </summary>
        private void AddAlternatePartInfo(PartInfo partInfo, Variation partVariation,
            ProjectVariant projectVariant, CompilationState compilationState,
            List<AlternatePartInfo> alternatePartInfosToAdd)
        {
            var alternatePart = CreateAlternatePart(partVariation, partInfo.Part);

            var alternatePartFootprintName = alternatePart.CurrentFootprintName;

            var alternatePinInfos = CreateAlternatePinInfos(alternatePart, partInfo,
                partInfo.Part.GetSchematic(compiledData.Project).GetConnectivityTolerance(), compilationState);

            alternatePartInfosToAdd.Add(new AlternatePartInfo(Layer3Id.Create(), partInfo,
                alternatePartFootprintName, alternatePart, alternatePinInfos, partVariation,
                projectVariant.UniqueId, projectVariant.Description, projectVariant.Index));
        }

        /// <summary>
        /// The created <see cref="Part"/> uses the same <see cref="Part"/> UniqueId.
        /// <br/> To avoid having duplicate <see cref="Pin"/> UniqueIds, the new <see cref="Part"/> is created
        /// containing copies of the original <see cref="Pin"/>s which are not present in sub-Schematics.
        /// </summary>
        private Part CreateAlternatePart(Variation variation, Part originalPart)
        {
            // Aligns the variation's definition to the original part's current part id and display
            // mode where the definition supports them. It then copies only the definition pins
            // belonging to that sub-part and mode, placed as if on the original part.
            var modifiedPinsList = new List<Pin>();

            var partDefinitionCurrentPartId = originalPart.CurrentPartId;
            // The ID check is required to avoid incorrect comparisons with pins which use other ID's and to handle parts, which doesn't have ID's.
            if (partDefinitionCurrentPartId < variation.PartDefinition.SchData.GetPartCount())
            {
                variation.PartDefinition.SetCurrentPartId(partDefinitionCurrentPartId);
                variation.PartDefinition.SchData.SetCurrentPartID(partDefinitionCurrentPartId);
            }
            else
            {
                partDefinitionCurrentPartId = variation.PartDefinition.CurrentPartId;
            }

            var partDisplayModeId = originalPart.SchData.GetDisplayMode();
            // Display mode 0 is always applied. Any other mode is applied only if the definition
            // has more modes than that index; otherwise the definition's own mode is used for
            // filtering.
            if (partDisplayModeId == 0 || partDisplayModeId < variation.PartDefinition.SchData.GetDisplayModeCount())
            {
                variation.PartDefinition.SchData.SetDisplayMode(partDisplayModeId);
            }
            else
            {
                partDisplayModeId = variation.PartDefinition.SchData.GetDisplayMode();
            }

            foreach (var pin in variation.PartDefinition.GetPins(false))
            {
                if (pin.SchData.GetOwnerPartId() == partDefinitionCurrentPartId ||
                    pin.SchData.GetOwnerPartId() == 0) // 0 is PartID for pins that are not part specific.
                {
                    // Pins drawn for another display mode are left out, even when they belong to
                    // the selected sub-part.
                    if (pin.SchData.GetOwnerPartDisplayMode() == partDisplayModeId)
                    {
                        // Skip Hidden pins without a hidden net name
                        var pinAsHiddenPin = pin as HiddenPin;
                        var hiddenPin = pinAsHiddenPin;
                        // Hidden pins whose hidden net name is null are dropped from the alternate
                        // part.
                        if (pinAsHiddenPin != null && hiddenPin.GetHiddenNetName() == null) continue;
                        hiddenPin = pin as HiddenPin;
                        // The new pin takes the definition pin's unique id and SchData. Only the
                        // object is new, with its own location and designator.
                        var newPinId = new Layer2Id(pin.SchData.GetUniqueId());
                        var newPin = hiddenPin == null
                            ? (Pin)new Pin(newPinId)
                            : new HiddenPin(newPinId, hiddenPin.GetHiddenNetName());
                        newPin.SetSchData(pin.SchData);
                        // The location is computed from the original part's placement, orientation
                        // and mirroring. This lets ConnectAlternatePinInfo match alternate pins to
                        // original pins by position.
                        newPin.Location = variation.PartDefinition.GetLocation(pin, originalPart.Location,
                            originalPart.SchData.GetOrientation(), originalPart.SchData.GetIsMirrored());
                        newPin.Designator = pin.Designator;
                        modifiedPinsList.Add(newPin);
                    }
                }
            }

            return CreateAlternatePart(variation, originalPart, variation.PartDefinition.SchData, modifiedPinsList);
        }

        private void AddAlternatePartInfoNoDef(PartInfo partInfo, Variation partVariation,
            ProjectVariant projectVariant, List<AlternatePartInfo> alternatePartInfosToAdd)
        {
            // With no component definition, the alternate part has no pins, so the
            // AlternatePartInfo gets an empty PinInfo list and is flagged HasComponentDefinition =
            // false.
            var alternatePart = CreateAlternatePartNoDef(partVariation, partInfo.Part, projectVariant);

            var alternatePartFootprintName = alternatePart.CurrentFootprintName;

            var alternatePartInfo = new AlternatePartInfo(Layer3Id.Create(), partInfo,
                alternatePartFootprintName, alternatePart,
                new List<PinInfo>(), partVariation,
                projectVariant.UniqueId, projectVariant.Description, projectVariant.Index) { HasComponentDefinition = false };

            alternatePartInfosToAdd.Add(alternatePartInfo);
        }

        private Part CreateAlternatePartNoDef(Variation variation, Part originalPart, ProjectVariant projectVariant)
        {
            var partDefinition = originalPart.ReplicateUsingVariation(variation, projectVariant);
            return CreateAlternatePart(variation, originalPart, partDefinition.SchData, new List<Pin>());
        }

        /// <summary>
        /// Footprint priority: the definition's current footprint, then the variation's "Footprint"
        /// parameter, then the original part's footprint. The part id comes from the given
        /// SchData's unique id, while location and designator are copied from the original.
        /// </summary>
        private Part CreateAlternatePart(Variation variation, Part originalPart, ISchDataComponent schData, List<Pin> pins)
        {
            var footprintName = variation.PartDefinition?.CurrentFootprintName;
            if (footprintName == null && !variation.TryGetParameter("Footprint", out footprintName))
                footprintName = originalPart.CurrentFootprintName;

            var alternatePart = new Part(new Layer2Id(schData.GetUniqueId()), schData, pins)
            {
                Location = originalPart.Location
            };

            alternatePart.SetDesignator(originalPart.Designator);

            alternatePart.SetCurrentFootprintName(footprintName);

            // CreateAlternatePinInfos later reads the compile masks of alternatePart's schematic,
            // so the owner is set to the original part's schematic.
            alternatePart.SetOwner(signalsCreator.GetSchematic(originalPart.GetSchematicId()));

            return alternatePart;
        }

        /// <summary>
        /// Applies the same mask rule as CreatePartInfo: hidden pins bypass masking. Each PinInfo
        /// keeps the original part's hierarchy path and physical designator but carries the
        /// alternate part's unique id.
        /// </summary>
        private IEnumerable<PinInfo> CreateAlternatePinInfos(Part alternatePart, PartInfo originalPartInfo,
            int proximityDelta, CompilationState compilationState)
        {
            var compileMasksCollector = signalsCreator.GetSchematic(alternatePart.GetSchematicId()).GetCompileMasksCollector();
            foreach (var pin in alternatePart.GetPins(false))
            {
                if (pin.IsHidden() || !compileMasksCollector.IsMasked(pin))
                {
                    var alternatePinInfo = new PinInfo(Layer3Id.Create(), pin, originalPartInfo.HierarchyPath,
                       pin.Designator, alternatePart.GetUniqueId(),
                       originalPartInfo.FullDesignatorInfo.ComponentPhysicalDesignator);

                    // The PinInfo is registered with signalsCreator before being connected,
                    // because connecting may create a signal from this pin.
                    signalsCreator.AddPinInfo(alternatePinInfo);

                    /*
                     * No sch components are created in Schematic Editor but ConnectionLinks are created between
                     * projects Part Pins. For alternate PartInfos, we actually need to create ConnectionLinks
                     * between the original Part Pins and the alternate ones to result in the Part alternate pins being
                     * connected to the Part Schematic's Pins.
                     */
                    ConnectAlternatePinInfo(alternatePinInfo, originalPartInfo, proximityDelta, compilationState);

                    yield return alternatePinInfo;
                }
            }
        }

        /// <summary>
        /// Hidden alternate pins are queued by hidden net name for later joining. A visible pin
        /// joins the signals of the first original pin within proximityDelta of its location. If
        /// none is found, it starts its own signal.
        /// </summary>
        private void ConnectAlternatePinInfo(PinInfo alternatePinInfo, PartInfo originalPartInfo,
            int proximityDelta, CompilationState compilationState)
        {
            var alternatePin = alternatePinInfo.Value;

            // Hidden pin connected to another Hidden pin or SignalInfo later, during visited pins connection.
            if (alternatePin is HiddenPin hiddenAlternatePin)
            {
                compilationState.VisitedAlternateHiddenPins.Add(hiddenAlternatePin.GetHiddenNetName(), alternatePinInfo);
                return;
            }

            // Searching for original pins that connect with the alternate ones.
            var connectingPinInfo = originalPartInfo.GetPins().FirstOrDefault(pinInfo =>
                SchematicUtils.AreConnected(pinInfo.Value.Location, alternatePin.Location, proximityDelta));

            if (connectingPinInfo != null)
            {
                // The pin is added to both the global and local signal of the matching original
                // pin, so the two signal levels stay consistent.
                connectingPinInfo.GlobalSignal.AddPin(alternatePinInfo);
                connectingPinInfo.LocalSignal.AddPin(alternatePinInfo);
            }
            else
            {
                // If a connecting pin is not found, we can just create and connect the new SignalInfo directly.
                var newSignalInfo = signalsCreator.CreateSignal(alternatePin, alternatePinInfo.HierarchyPath);
                if (newSignalInfo != null)
                {
                    // Only visited pins are recorded for this signal; the visited connection links
                    // are not added here.
                    compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), newSignalInfo);
                    compiledData.AddSignal(newSignalInfo);
                }
            }
        }
    }
}
