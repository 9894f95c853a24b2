/*
 * Manages a stackup's impedance profiles and the transmission lines that belong to them, plus part
 * of the work of making a layer stack symmetric. Each transmission line is keyed by a (profile,
 * layer, stack) triple: inserting a profile creates one for every layer of every stack, and
 * deleting a profile removes all lines carrying its id. Edits go through private lookup helpers
 * that throw ArgumentException for unknown ids before running the change. The full
 * transmission-line update also copies the data to the mirrored layer when the stack is symmetric.
 * Export to the advanced calculator always runs Cleanup, then adds configs, then SaveSolution, in
 * that order.
 */
namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    using Melnotro.Data.Dimensional;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.ImpedanceCalculator.Abstractions;
    using Melnotro.Infrastructure;
    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.Infrastructure.Interactivity;
    using Melnotro.Infrastructure.Interactivity.Choice;
    using Melnotro.LayerStackManager.Implementation.Editors;
    using Melnotro.LayerStackManager.LayerSchema;
    using Melnotro.LayerStackManager.Properties;
    using Melnotro.LayerStackManager.Services;
    using System;
    using System.Data;
    using System.Linq;
    using System.Collections.Generic;
    using System.IO;

    public partial class StackupDataModel
    {
        //====================================================//
        // Impedance Profiles
        //====================================================//

        public IImpedanceProfile InsertImpedanceProfile(Guid? id, IImpedanceProfileData impedanceProfileData, Guid? refImpedanceProfileId, bool insertBefore)
        {
            // A caller-supplied id must be new; a null id means a fresh Guid is generated further
            // down.
            if (id != null && StackupImpl.ImpedanceProfiles.ContainsKey(id.Value))
                throw new ArgumentException(string.Format("Impedance profile already exists: {0}", id), nameof(id));

            // The reference profile's position is looked up only when one is given; IndexByKey
            // gives a negative value for an unknown key, and that case is handled just below.
            var index = refImpedanceProfileId != null 
                ? Stackup.ImpedanceProfiles.IndexByKey(refImpedanceProfileId.Value)
                : -1;

            // With no usable reference, insertBefore puts the new profile first; otherwise index
            // becomes Count - 1 here and the increment below turns it into Count, so it is
            // appended. With an empty list this gives -1 then 0.
            if (index < 0)
                index = insertBefore 
                    ? 0 
                    : Stackup.ImpedanceProfiles.Count - 1;

            // Inserting after the reference means one slot further on. For example, with three
            // profiles and the reference at index 1, insertBefore=false gives index 2 and
            // insertBefore=true keeps 1.
            if (!insertBefore)
                index++;

            var impedanceProfile = new ImpedanceProfile(id ?? Guid.NewGuid());
            Document.ApiToModelMapper.Map(impedanceProfileData, impedanceProfile);

            // The profile must be in the collection before the loop below, because each new
            // transmission line is built from it.
            StackupImpl.ImpedanceProfiles.Insert(index, impedanceProfile);

            // Every existing stack and layer gets a default line for the new profile, so the
            // per-(profile, layer, stack) lookups used elsewhere in this class find an entry.
            foreach (var stack in StackupImpl.Stacks)
            {
                foreach (var layer in stack.Layers)
                    InsertDefaultTransmissionLine(impedanceProfile, stack.Id, layer.Id);
            }

            return impedanceProfile;
        }

        public void UpdateImpedanceProfile(Guid impedanceProfileId, IImpedanceProfileData impedanceProfileData)
        {
            // Goes through the private overload so the profile-type check and the calculation-mode
            // reset below also run after a full data map.
            UpdateImpedanceProfile(impedanceProfileId, impedanceProfile =>
            {
                Document.ApiToModelMapper.Map(impedanceProfileData, impedanceProfile);
            });
        }

        public void UpdateImpedanceProfileAutoName(Guid impedanceProfileId, string autoName)
        {
            UpdateImpedanceProfile(impedanceProfileId, impedanceProfile =>
            {
                impedanceProfile.AutoName = autoName;
            });
        }

        public void UpdateImpedanceProfileCustomName(Guid impedanceProfileId, string customName)
        {
            UpdateImpedanceProfile(impedanceProfileId, impedanceProfile =>
            {
                impedanceProfile.CustomName = customName;
            });
        }

        public void UpdateImpedanceProfileTolerance(Guid impedanceProfileId, RelativePercentValue tolerancePercentValue)
        {
            UpdateImpedanceProfile(impedanceProfileId, impedanceProfile =>
            {
                impedanceProfile.Tolerance = tolerancePercentValue;
            });
        }

        public void UpdateImpedanceProfileImpedance(Guid impedanceProfileId, ElectricResistanceValue impedance)
        {
            UpdateImpedanceProfile(impedanceProfileId, impedanceProfile =>
            {
                impedanceProfile.Impedance = impedance;
            });
        }

        /// <summary>
        /// Common path for all profile edits: resolves the profile or throws, applies the change,
        /// then reacts if the change altered the profile's Type.
        /// </summary>
        private void UpdateImpedanceProfile(Guid impedanceProfileId, Action<ImpedanceProfile> updateAction)
        {
            var impedanceProfile = StackupImpl.ImpedanceProfiles.Dictionary.GetOrDefault(impedanceProfileId);
            if (impedanceProfile == null)
                throw new ArgumentException(string.Format("Impedance profile not found: {0}", impedanceProfileId), nameof(impedanceProfileId));

            // Type is captured before the change so a switch, for example to Simple, can be
            // detected afterwards.
            var oldType = impedanceProfile.Type;

            updateAction(impedanceProfile);

            if (oldType != impedanceProfile.Type)
            {
                var transmissionLines = StackupImpl?.TransmissionLines.Where(x => x.Id.ProfileId == impedanceProfileId).ToArray();

                // Only a change to Simple is handled here; other type changes leave the lines as
                // they are.
                if (impedanceProfile.Type == ImpedanceProfileType.Simple)
                {
                    // If even one line of this profile uses CalculatorValue, every line of the
                    // profile, not only that one, is set to MaterialTable.
                    if (transmissionLines.Any(x => x.CalcMode == TLCalculationMode.CalculatorValue))
                    {
                        foreach (var transmissionLine in transmissionLines)
                        {
                            transmissionLine.CalcMode = TLCalculationMode.MaterialTable;
                        }
                    }
                }
            }
        }

        #region Reworked

        /// <summary>
        /// Returns whatever the collection's Move reports, so the caller can tell whether the order
        /// changed.
        /// </summary>
        public bool MoveImpedanceProfile(Guid impedanceProfileId, Guid refImpedanceProfileId, bool insertBefore)
        {
            return StackupImpl.ImpedanceProfiles.Move(impedanceProfileId, refImpedanceProfileId, insertBefore);
        }

        #endregion

        public void DeleteImpedanceProfile(Guid impedanceProfileId)
        {
            // Unknown ids throw here instead of the removals below silently doing nothing.
            if (StackupImpl.ImpedanceProfiles.Dictionary.GetOrDefault(impedanceProfileId) == null)
                throw new ArgumentException(string.Format("Impedance profile not found: {0}", impedanceProfileId), nameof(impedanceProfileId));

            StackupImpl.ImpedanceProfiles.RemoveByKey(impedanceProfileId);
            // Removes every transmission line whose id carries this profile, keeping the
            // profile-to-line mapping consistent.
            StackupImpl.TransmissionLines.RemoveAll(x => x.Id.ProfileId == impedanceProfileId);
        }

        /// <summary>
        /// Adds one calculator config per transmission line of the profile, named after profile,
        /// stack and layer. It relies on the caller having called Cleanup first and calling
        /// SaveSolution afterwards.
        /// </summary>
        private void AddImpedanceProfileToSimbeorSolution(Guid impedanceProfileId)
        {
            var impedanceProfile = StackupImpl.ImpedanceProfiles.Dictionary.GetOrDefault(impedanceProfileId);
            if (impedanceProfile == null)
                throw new ArgumentException(string.Format("Impedance profile not found: {0}", impedanceProfileId), nameof(impedanceProfileId));

            var advancedCalculator = Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();

            foreach (var tlLayer in StackupImpl.TransmissionLines.Where(x => x.Id.ProfileId == impedanceProfileId))
            {
                // GetByKey is used for both stack and layer, so each line's stack and layer must
                // still exist in the stackup.
                var stack = StackupImpl.Stacks.GetByKey(tlLayer.Id.StackId);
                var layer = stack.Layers.GetByKey(tlLayer.Id.LayerId);

                // The name is AutoName_StackName_LayerName. Splitting on
                // Path.GetInvalidFileNameChars and rejoining with "_" replaces each such
                // character, so "50R/A" becomes "50R_A".
                var fileName = impedanceProfile.AutoName + "_" + stack.Name + "_" + layer.Name;
                fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));

                var config = tlLayer.TLConfig;
                // Lines without a TLConfig produce no config.
                if (config != null)
                {
                    // The clone is taken before any mirroring, and only the clone or its mirrored
                    // result is handed to the calculator.
                    config = config.Clone();

                    // Any orientation other than Upward is flipped with MirrorV, so configs are
                    // added in the upward form.
                    if (config.TraceOrientation != TLConductor.Orientation.Upward)
                        config = config.MirrorV();

                    advancedCalculator.AddConfig(fileName, config);
                }
            }
        }

        public void ExportImpedanceProfileToSimbeor(Guid impedanceProfileId, string solutionFullName)
        {
            var advancedCalculator = Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();

            // Cleanup comes first so configs from an earlier export are not saved into this
            // solution.
            advancedCalculator.Cleanup();

            AddImpedanceProfileToSimbeorSolution(impedanceProfileId);

            advancedCalculator.SaveSolution(solutionFullName);
        }

        public void ExportImpedanceProfilesToSimbeor(string solutionFullName)
        {
            var advancedCalculator = Document.ImpedanceCalculatorComponent?.GetAdvancedCalculator();

            advancedCalculator.Cleanup();

            // Every profile, in collection order, adds its configs to the same solution before the
            // single save.
            foreach (var impedanceProfile in StackupImpl.ImpedanceProfiles)
                AddImpedanceProfileToSimbeorSolution(impedanceProfile.Id);

            advancedCalculator.SaveSolution(solutionFullName);
        }

        //====================================================//
        // Transmission Lines
        //====================================================//

        public void UpdateTransmissionLine(TransmissionLineId transmissionLineId, ITransmissionLineData transmissionLineData)
        {
            // Throws for an unknown line, as the private helper further down does.
            var transmissionLine = StackupImpl.TransmissionLines.Dictionary.GetOrDefault(transmissionLineId);
            if (transmissionLine == null)
                throw new ArgumentException(string.Format("Transmission line not found: {0}", transmissionLineId), nameof(transmissionLineId));

            // The data is mapped onto the line itself before any symmetric partner is looked at.
            Document.ApiToModelMapper.Map(transmissionLineData, transmissionLine);

            var stack = StackupImpl.Stacks.GetByKey(transmissionLineId.StackId);
            // In a symmetric stack the same data is also written to the line on the mirrored
            // layer, under the same profile and stack.
            if (stack.IsSymmetric)
            {
                var symmetricLayer = stack.LayerStackInfo.GetSymmetricLayer(transmissionLineId.LayerId, false);
                var symmetricTransmissionLine = StackupImpl.TransmissionLines.GetByKey(new TransmissionLineId(transmissionLineId.ProfileId, symmetricLayer.Id, transmissionLineId.StackId));
                // This map also copies the original's reference layer ids, and the steps below
                // then overwrite them with the mirrored references.
                Document.ApiToModelMapper.Map(transmissionLineData, symmetricTransmissionLine);
                // A reference layer on one side maps to its mirror on the other side. The false
                // argument is passed to both lookups.
                var topSymmetricRefLayer = stack.LayerStackInfo.GetSymmetricLayer(transmissionLineData.TopRefLayerId, false);
                var bottomSymmetricRefLayer = stack.LayerStackInfo.GetSymmetricLayer(transmissionLineData.BottomRefLayerId, false);
                //Switch bottom and top ref layers if necessary
                var topRefLayerMasterIndex = stack.LayerStackInfo.GetMasterLayerIndex(symmetricTransmissionLine.Id.LayerId);
                // topRefLayerMasterIndex is the mirrored line's own layer position, and
                // widthRefLayerMasterIndex is the position of the mirrored top reference.
                var widthRefLayerMasterIndex = stack.LayerStackInfo.GetMasterLayerIndex(topSymmetricRefLayer?.Id);
                var botRefLayerMasterIndex = stack.LayerStackInfo.GetMasterLayerIndex(bottomSymmetricRefLayer?.Id);
                // Mirroring turns top into bottom. For example, in ten master layers a line on
                // layer 2 with references 1 and 3 mirrors to layer 7 with references 8 and 6.
                // Since 7 < 8, the two are swapped so top becomes 6 and bottom 8. A null index
                // makes the lifted comparisons false, so no swap happens.
                if (topRefLayerMasterIndex < widthRefLayerMasterIndex
                    || topRefLayerMasterIndex > botRefLayerMasterIndex)
                {
                    symmetricTransmissionLine.TopRefLayerId = bottomSymmetricRefLayer?.Id;
                    symmetricTransmissionLine.BottomRefLayerId = topSymmetricRefLayer?.Id;
                }
                else
                {
                    symmetricTransmissionLine.TopRefLayerId = topSymmetricRefLayer?.Id;
                    symmetricTransmissionLine.BottomRefLayerId = bottomSymmetricRefLayer?.Id;
                }
            }
        }
        #region Reworked

        /// <summary>
        /// These single-field setters change only the addressed line; unlike the full update above,
        /// they do not write to a symmetric partner.
        /// </summary>
        public void UpdateTransmissionLineHasPlating(TransmissionLineId transmissionLineId, bool hasPlating)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.HasPlating = hasPlating;
            });
        }

        public void UpdateTransmissionLineUseSolderMask(TransmissionLineId transmissionLineId, bool useSolderMask)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.UseSolderMask = useSolderMask;
            });
        }

        public void UpdateTransmissionLineIsEnabled(TransmissionLineId transmissionLineId, bool isEnabled)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.IsEnabled = isEnabled;
            });
        }

        public void UpdateTransmissionLineCalculationMode(TransmissionLineId transmissionLineId, TLCalculationMode calculationMode)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.CalcMode = calculationMode;
            });
        }

        public void UpdateTransmissionLineTopRefLayerId(TransmissionLineId transmissionLineId, Guid? topRefLayerId)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.TopRefLayerId = topRefLayerId;
            });
        }

        public void UpdateTransmissionLineBottomRefLayerId(TransmissionLineId transmissionLineId, Guid? bottomRefLayerId)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.BottomRefLayerId = bottomRefLayerId;
            });
        }

        public void UpdateTransmissionLineConfiguration(TransmissionLineId transmissionLineId, TLConfig tlconfig)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.TLConfig = tlconfig;
            });
        }

        public void UpdateTransmissionLineTlTypeName(TransmissionLineId transmissionLineId, string tltypeName)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.TLTypeName = tltypeName;
            });
        }

        public void UpdateTransmissionLineTraceWidth(TransmissionLineId transmissionLineId, LengthValue? traceWidth)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.TraceWidth = traceWidth;
            });
        }

        public void UpdateTransmissionLineTraceGap(TransmissionLineId transmissionLineId, LengthValue? traceGap)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.TraceGap = traceGap;
            });
        }

        public void UpdateTransmissionLineCoatedLayerId(TransmissionLineId transmissionLineId, Guid? coatedLayerId)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                // Choosing a coated layer syncs both coated heights to that layer's Thickness, but
                // only when the layer exists in this line's stack and CoatedHeight1 differs from
                // it. A null id clears the link and keeps the heights.
                if (coatedLayerId != null)
                {
                    var coatedLayer = StackupImpl.GetLayer(new LayerId(coatedLayerId.Value, transmissionLine.Id.StackId));
                    if (coatedLayer != null && (transmissionLine.CoatedHeight1 != coatedLayer.Thickness))
                    {
                        transmissionLine.CoatedHeight1 = coatedLayer.Thickness;
                        transmissionLine.CoatedHeight2 = coatedLayer.Thickness;
                    }
                }

                transmissionLine.CoatedLayerId = coatedLayerId;
            });
        }

        public void UpdateTransmissionLineCoatedHeight1(TransmissionLineId transmissionLineId, LengthValue? coatedHeight)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.CoatedHeight1 = coatedHeight;
            });
        }

        public void UpdateTransmissionLineCoatedHeight2(TransmissionLineId transmissionLineId, LengthValue? coatedHeight)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.CoatedHeight2 = coatedHeight;
            });
        }

        public void UpdateTransmissionLineClearanceToPlane(TransmissionLineId transmissionLineId, LengthValue? clearanceToPlane)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.ClearanceToPlane = clearanceToPlane;
            });
        }

        public void UpdateTransmissionLineRefMetrics(TransmissionLineId transmissionLineId, 
            int? electricLayersToTopRef, int? electricLayersToBottomRef)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                // Both counts are set together, and null is stored as given for either one.
                transmissionLine.ElectricLayersToTopRef = electricLayersToTopRef;
                transmissionLine.ElectricLayersToBottomRef = electricLayersToBottomRef;
            });
        }

        #endregion

        public void UpdateTransmissionLineElectricParameters(TransmissionLineId transmissionLineId, 
            TLElectricParameters electricParameters)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.ElectricParameters = electricParameters;
            });
        }
        #region Reworked
        public void UpdateTransmissionLineImpedanceError(TransmissionLineId transmissionLineId, RelativeValue? impedanceError)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                // The relative value is stored through an explicit conversion to the percent value
                // type, and null stays null.
                transmissionLine.ImpedanceError = (RelativePercentValue?)impedanceError;
            });
        }

        public void UpdateTransmissionLineCalculationError(TransmissionLineId transmissionLineId, string calculationError)
        {
            UpdateTransmissionLine(transmissionLineId, transmissionLine =>
            {
                transmissionLine.CalculationError = calculationError;
            });
        }
        #endregion
        /// <summary>
        /// Shared lookup for the per-field setters: throws ArgumentException for an unknown id,
        /// otherwise runs the change on the stored line.
        /// </summary>
        private void UpdateTransmissionLine(TransmissionLineId transmissionLineId, Action<TransmissionLine> updateAction)
        {
            var transmissionLine = StackupImpl.TransmissionLines.Dictionary.GetOrDefault(transmissionLineId);
            if (transmissionLine == null)
                throw new ArgumentException(string.Format("Transmission line not found: {0}", transmissionLineId), nameof(transmissionLineId));

            updateAction(transmissionLine);
        }

        private void InsertDefaultTransmissionLine(ImpedanceProfile impedanceProfile, Guid stackId, Guid layerId)
        {
            // The id is built with the profile first, then the layer, then the stack, the same
            // argument order used in the symmetric lookup above.
            var transmissionLine = new TransmissionLine(impedanceProfile, new TransmissionLineId(impedanceProfile.Id, layerId, stackId));
            // The line is added before defaults are requested, so the service is asked about an id
            // that already exists in the collection.
            StackupImpl.TransmissionLines.Add(transmissionLine);

            var transmissionLineData = StackupInfoService.GetDefaultTransmissionLineData(transmissionLine.Id);
            // With no default data, the line keeps whatever its constructor set.
            if (transmissionLineData != null)
                Document.ApiToModelMapper.Map(transmissionLineData, transmissionLine);            
        }

        //====================================================//
        // LayerStacks
        //====================================================//

        private void MakeLayerStackSymmetric(LayerStack stack)
        {
            // Layer properties and the stack info are refreshed first, because the symmetry check
            // reads LayerStackInfo.
            RebuildAllLayerProperties(stack);
            UpdateLayerStackInfo(stack);

            var stackInfo = stack.LayerStackInfo;
            // A stack whose symmetry is already valid is left unchanged; otherwise the user
            // chooses one of four mirroring strategies.
            if (!stackInfo.IsValidLayerSymmetry)
            {
                var detailsTable = StackupNonSymmetryDetailsCreator.Create(Document, stackInfo);
                var choiceScope = new ChoiceScope(Resources.Choice_MakeStackSymmetric_DisplayName, detailsTable, Resources.Choice_MakeStackSymmetric_Description);
                choiceScope.HelpTopic = new HelpTopic("LayerStackManager", "NonSymmetricDetails");
                choiceScope.Options.Add(new ChoiceOption(MakeStackupSymmetricOptions.MirrorTopHalfDown, Resources.Choice_MakeStackSymmetric_MirrorTopHalfDown));
                choiceScope.Options.Add(new ChoiceOption(MakeStackupSymmetricOptions.MirrorBottomHalfUp, Resources.Choice_MakeStackSymmetric_MirrorBottomHalfUp));
                choiceScope.Options.Add(new ChoiceOption(MakeStackupSymmetricOptions.MirrorAllDown, Resources.Choice_MakeStackSymmetric_MirrorAllDown));
                choiceScope.Options.Add(new ChoiceOption(MakeStackupSymmetricOptions.MirrorAllUp, Resources.Choice_MakeStackSymmetric_MirrorAllUp));
                // MirrorTopHalfDown is the option marked for automatic selection.
                choiceScope.DefaultAutomaticOptionId = MakeStackupSymmetricOptions.MirrorTopHalfDown;

                // Run hands the choice to the interactive process, and the selected option is read
                // back from choiceScope afterwards.
                var interactiveProcess = Document.InteractiveProcessFactory.CreateFor<ChoiceContext>(new ChoiceContext(choiceScope));
                interactiveProcess.Run();

                var selectedOptionId = choiceScope.SelectedOptionId;
                // Any result that is not a MakeStackupSymmetricOptions value, such as null when
                // nothing was chosen, is treated as a cancel and throws
                // OperationCanceledByUserException.
                if (!(selectedOptionId is MakeStackupSymmetricOptions))
                    throw new OperationCanceledByUserException();

                switch ((MakeStackupSymmetricOptions)selectedOptionId)
                {
                    case MakeStackupSymmetricOptions.MirrorTopHalfDown:
                        MakeStackSymmetricByMirrorTopHalfDown(stack);
                        break;

                    case MakeStackupSymmetricOptions.MirrorBottomHalfUp:
                        MakeStackSymmetricByMirrorBottomHalfUp(stack);
                        break;

                    case MakeStackupSymmetricOptions.MirrorAllDown:
                        MakeStackSymmetricByMirrorAllDown(stack);
                        break;

                    case MakeStackupSymmetricOptions.MirrorAllUp:
                        MakeStackSymmetricByMirrorAllUp(stack);
                        break;
                }
            }
        }

        /// <summary>
        /// Drops the master layers above the first main layer, replaces the first main layer with a
        /// copy, then builds a mirrored copy of the remaining layers above them.
        /// </summary>
        private void MakeStackSymmetricByMirrorAllUp(LayerStack stack)
        {
            var stackInfo = stack.LayerStackInfo;

            // The index just above the first main layer; if the index lookup yields null, the
            // result is -1 and nothing is deleted. For example, a first main layer at master index
            // 2 gives 1, so the first two master layers are removed.
            var lastAccessibleIndex = stackInfo.GetMasterLayerIndex(stackInfo.FirstMainLayer) - 1 ?? -1;
            var layerIdsToDelete = stackInfo.MasterLayers.Take(lastAccessibleIndex + 1).Select(l => l.Id).ToList();
            foreach (var layerId in layerIdsToDelete)
                DeleteLayerImpl(stack, layerId);

            ReplaceFirstMainLayer(stack, stackInfo);

            // Snapshot taken before layers are inserted, so the loop visits only the layers that
            // existed before mirroring.
            var layers = stack.Layers.ToList();

            var prevFirstLayer = stack.Layers.FirstOrDefault();
            var layerCount = layers.Count();
            // Walking top to bottom and inserting each copy at position 0 builds a reversed block
            // above the originals: [A, B, C] becomes [C', B', A', A, B, C].
            foreach (var layer in layers)
            {
                // Instead of a fresh clone, the last main layer gets stackInfo.FirstMainLayer
                // inserted at the top, with properties taken from the last main layer.
                if (layer == stackInfo.LastMainLayer)
                {
                    var offsetLayer = stackInfo.FirstMainLayer as Layer;
                    stack.Layers.Insert(0, offsetLayer);
                    CloneProperties(layer, offsetLayer);
                }
                else
                {
                    var newLayerId = Guid.NewGuid();
                    CloneLayer(0, layer.Id, newLayerId, stack);

                    stack.Layers.GetByKey(newLayerId);
                }
            }

            // After the loop the block of copies occupies indices 0 to layerCount-1, so this is
            // the copy sitting just above prevFirstLayer, the old top.
            var lastLayer = layerCount > 0 ? stack.Layers[layerCount - 1] : null;
            // When that copy and the old top layer are both electric, an isolation core layer is
            // inserted at layerCount, between the mirrored block and the original layers.
            if (lastLayer?.IsElectric() == true && prevFirstLayer != null && prevFirstLayer.IsElectric())
            {
                InsertIsolationCoreLayer(stack.Id, layerCount);
            }
        }

        /// <summary>
        /// Puts a new-id copy of the first main layer in its place and removes the original by key.
        /// </summary>
        private void ReplaceFirstMainLayer(LayerStack stack, ILayerStackInfo stackInfo)
        {
            var copyId = Guid.NewGuid();
            var firstMainLayer = stackInfo.FirstMainLayer;
            // CloneLayer is asked for position 0.
            CloneLayer(0, firstMainLayer.Id, copyId, stack);
            var copy = stack.Layers.GetByKey(copyId);

            // A copy placed for bottom components is switched to top placement and its Name is
            // cleared.
            if (copy.Properties.ContainsKey("ComponentPlacement")
                && Equals(copy.Properties.GetOrDefault("ComponentPlacement"), ComponentPlacement.Bottom))
            {
                copy.Name = null;
                copy.Properties["ComponentPlacement"] = ComponentPlacement.Top;
            }

            // The original is removed only after the copy exists, so the stack never loses its
            // first main layer in between.
            stack.Layers.RemoveByKey(firstMainLayer.Id);
        }
    }
}
