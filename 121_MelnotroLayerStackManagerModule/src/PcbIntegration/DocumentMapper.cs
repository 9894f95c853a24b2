/*
 * Merges a second stackup document (right) into an existing one (left) inside a single editor
 * scope on left, and can also apply defaults to one document on its own. Merge first copies custom
 * layer-schema properties, then turns on allowed features, then reconciles impedance profiles and
 * transmission lines, then walks stacks matched by Id and merges their layers, plating layers, via
 * spans and drill spans, and finally aligns symmetry and roughness. Stacks, layers, impedance
 * profiles and transmission lines are merged only when both documents hold one with the same Id.
 * Plating layers, via spans, drill spans, features and custom schema properties can be added from
 * right. Values flow from right into left, and left is returned as the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public class DocumentMapper
    {
        /// <summary>
        /// Ids of the only features Merge may switch on from right; features with any other Id in
        /// right's feature set are ignored.
        /// </summary>
        private Guid[] availableFeatureForMerge = new Guid[]
        {
            FeatureDescriptors.ImpedanceCalculatorFeature.Id, FeatureDescriptors.RigidFlexFeature.Id, FeatureDescriptors.DrillSpanFeatureId
        };

        /// <summary>
        /// Returns the same left instance it was given, now carrying right's data, rather than a
        /// new document.
        /// </summary>
        public IStackupDocumentData Merge(IStackupDocument left, IStackupDocument right)
        {
            // A left document that doesn't implement IStackupDocumentInternal makes this cast
            // throw InvalidCastException before any edit begins.
            var internalDocument = (IStackupDocumentInternal) left;

            // Every edit below goes through this scope's StackupDataModel. Complete is reached
            // only after the last step, so an exception in any merge step leaves the scope without
            // completion.
            using (var editScope = internalDocument.BeginEditorScope())
            {
                var dataModel = editScope.StackupDataModel;

                // Runs first, in its own transaction, so custom properties from right's schema are
                // added to left's before MergeStacks copies layer property values.
                MergeMetadata(left, right);
                MergeFeatures(dataModel, right);
                MergeImpedanceProfiles(dataModel, right);
                MergeStacks(dataModel, right);

                // Symmetry is switched on only when right is symmetric and left's default stack
                // allows it. It is never switched off here, so a symmetric left stays symmetric
                // even if right is not.
                if (dataModel.Stackup.DefaultStack.LayerStackInfo.IsValidLayerSymmetry && right.Stackup.IsSymmetric)
                {
                    dataModel.SetSymmetric(true, true);
                }

                // Each roughness setting is taken from right. The setter is called only when the
                // values differ, so equal values cause no update call.
                if (dataModel.Stackup.RoughnessModelType != right.Stackup.RoughnessModelType)
                {
                    dataModel.SetStackupRoughnessType(right.Stackup.RoughnessModelType);
                }

                if (dataModel.Stackup.RoughnessFactorModelSR != right.Stackup.RoughnessFactorModelSR)
                {
                    dataModel.SetRoughnessFactorSR(right.Stackup.RoughnessFactorModelSR);
                }

                if (dataModel.Stackup.RoughnessFactorModelRF != right.Stackup.RoughnessFactorModelRF)
                {
                    dataModel.SetRoughnessFactorRF(right.Stackup.RoughnessFactorModelRF);
                }

                // Runs after the transmission lines were merged, so it can fill type names that
                // are still empty after MergeTransmissionLine copied right's names.
                SetAdditionalData(internalDocument, dataModel);

                editScope.Complete();
            }

            return left;
        }

        /// <summary>
        /// Fills in a type name for each enabled transmission line whose name is null or empty,
        /// asking TransmissionLineCalculator with the document and the line Id. Disabled lines and
        /// lines that already have a name are skipped. With no stackup or no line collection it
        /// does nothing.
        /// </summary>
        private void SetAdditionalData(IStackupDocumentInternal internalDocument, StackupDataModel dataModel)
        {
            if (internalDocument.Stackup?.TransmissionLines == null)
            {
                return;
            }

            foreach (var line in internalDocument.Stackup.TransmissionLines.Where(x => x.IsEnabled && string.IsNullOrEmpty(x.TLTypeName)))
            {
                // The result is written as returned, whether or not the lookup produced a name.
                string typeName = TransmissionLineCalculator.TryGetTypeName(internalDocument, line.Id);

                dataModel.UpdateTransmissionLineTlTypeName(line.Id, typeName);
            }
        }

        /// <summary>
        /// For each feature in right whose Id is in availableFeatureForMerge, toggles it in left's
        /// feature-set manager unless left already lists it among its active components. Features
        /// active only in left are not touched.
        /// </summary>
        private void MergeFeatures(StackupDataModel left, IStackupDocument right)
        {
            foreach (var rightFeature in right.FeatureSet)
            {
                if (availableFeatureForMerge.Contains(rightFeature.Id))
                {
                    // The == true comparison treats a missing component map as not active, so
                    // ToggleFeature is still attempted. If the manager itself is null, the
                    // null-conditional call does nothing.
                    if (!(left?.Document.FeatureSetManager?.GetActiveFeatureSetComponents()?.ContainsKey(rightFeature.Id) == true))
                    {
                        left?.Document.FeatureSetManager?.ToggleFeature(rightFeature.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a single document with no second source. It marks the document symmetric when
        /// its default stack allows it, toggles the drill span feature when drill spans exist, and
        /// sets the default copper orientation. All of this happens in one editor scope, and the
        /// same document is returned.
        /// </summary>
        public IStackupDocumentData SetupDefaults(IStackupDocument left)
        {
            var internalDocument = (IStackupDocumentInternal)left;

            using (var editScope = internalDocument.BeginEditorScope())
            {
                var dataModel = editScope.StackupDataModel;

                // Unlike Merge, only the document's own default stack decides symmetry here.
                if (dataModel.Stackup.DefaultStack.LayerStackInfo.IsValidLayerSymmetry)
                {
                    dataModel.SetSymmetric(true, true);
                }

                // The drill span feature is toggled only when some stack has drill spans and the
                // feature exists, is available and is not already active.
                if (dataModel.Stackup.Stacks.Any(x => x?.DrillSpans?.Count > 0) &&
                    dataModel.Document.FeatureSetManager?.GetActiveFeatureSetComponents()?.ContainsKey(FeatureDescriptors.DrillSpanFeatureId) != true &&
                    dataModel.Document.FeatureSetManager?.Features?.ContainsKey(FeatureDescriptors.DrillSpanFeatureId) == true &&
                    dataModel.Document.FeatureSetManager?.Features[FeatureDescriptors.DrillSpanFeatureId]?.IsAvailable == true)
                {
                    dataModel.Document.FeatureSetManager?.ToggleFeature(FeatureDescriptors.DrillSpanFeatureId);
                }

                dataModel.SetDefaultCopperOrientation();

                editScope.Complete();
            }

            return left;
        }

        /// <summary>
        /// Marked Conditional, so calls to it compile away unless DEBUG_STACKUP is defined. When
        /// compiled in, it writes left and right as XML stackup files into a fixed debug folder,
        /// creating the folder if needed. Any exception, for example denied access, is caught and
        /// discarded, so a failed dump does not propagate.
        /// </summary>
        [Conditional("DEBUG_STACKUP")]
        private void DumpDebugInformation(IStackupDocument left, IStackupDocument right)
        {
            try
            {
                // The tick count stamps each pair of files, and the _left and _right suffixes tell
                // the two documents apart.
                string dumpFileName = $"DocumentMerge{DateTime.Now.Ticks}";
                var serializer = left.LayerStackManager.GetDocumentDataSerializer();

                string dumpDirectory = Path.Combine(@"C:\Temp\LsmDebugDump\", "DocumentMapper");

                if (!Directory.Exists(dumpDirectory))
                {
                    Directory.CreateDirectory(dumpDirectory);
                }

                serializer.Serialize(Path.Combine(dumpDirectory, dumpFileName + $"_left.stackup"), left, StackupDocumentFormats.XmlDefault);
                serializer.Serialize(Path.Combine(dumpDirectory, dumpFileName + $"_right.stackup"), right, StackupDocumentFormats.XmlDefault);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only stacks present in both documents under the same Id are merged. Stacks found only in
        /// right are not added, and stacks found only in left stay unchanged.
        /// </summary>
        private void MergeStacks(StackupDataModel left, IStackupDocument right)
        {
            foreach (ILayerStack leftStack in left.Stackup.Stacks)
            {
                ILayerStack rightStack;
                if (right.Stackup.Stacks.TryGetByKey(leftStack.Id, out rightStack))
                {
                    MergeStack(left, right, leftStack, rightStack);
                }
            }
        }

        /// <summary>
        /// A symmetric right stack makes the left stack symmetric, but a non-symmetric right stack
        /// does not clear it. Layers are merged before via and drill spans, so plating layers
        /// inserted by MergeLayers already exist when the spans are reconciled.
        /// </summary>
        private void MergeStack(StackupDataModel left, IStackupDocument right, ILayerStack leftStack, ILayerStack rightStack)
        {
            if (rightStack.IsSymmetric)
            {
                leftStack.IsSymmetric = true;
            }

            MergeLayers(left, right, leftStack, rightStack);
            MergeViaSpans(left, leftStack, rightStack);
            MergeDrillSpans(left, leftStack, rightStack);
        }

        /// <summary>
        /// For each left layer that has a same-Id layer in right of the same type, copies right's
        /// property values into left inside one update scope. Keys left lacks are added, values
        /// that differ are overwritten, and keys only left has are kept. Layers whose type differs
        /// between the two documents are skipped entirely, including their enabled state.
        /// </summary>
        private void MergeLayers(StackupDataModel left, IStackupDocument right, ILayerStack leftStack, ILayerStack rightStack)
        {
            foreach (ILayer leftLayer in leftStack.Layers)
            {
                ILayer rightLayer;
                if (rightStack.Layers.TryGetByKey(leftLayer.Id, out rightLayer))
                {
                    if (rightLayer.TypeId != leftLayer.TypeId)
                    {
                        continue;
                    }

                    using (var updateLayerScope = left.NewUpdateLayerScope())
                    {
                        // Despite its name, leftProperty iterates rightLayer's properties and is
                        // the source of each value written to leftLayer.
                        foreach (var leftProperty in rightLayer.Properties)
                        {
                            if (!leftLayer.Properties.ContainsKey(leftProperty.Key))
                            {
                                left.UpdateLayerProperty(updateLayerScope, leftLayer.LayerId, leftProperty.Key, leftProperty.Value, false);
                            }
                            else if (!Equals(leftLayer.Properties[leftProperty.Key], leftProperty.Value))
                            {
                                // When left holds a CopperOrientation and right stores the same
                                // setting as an int, the two never compare equal, because Equals
                                // on a boxed enum and a boxed int is false even for the same
                                // number. The int is unboxed to CopperOrientation so the stored
                                // value keeps the enum type. For example, right's 1 is written as
                                // (CopperOrientation)1 rather than as an int.
                                if (leftLayer.Properties[leftProperty.Key]?.GetType() == typeof(CopperOrientation) && leftProperty.Value is int)
                                {
                                    left.UpdateLayerProperty(updateLayerScope, leftLayer.LayerId, leftProperty.Key, (CopperOrientation)leftProperty.Value, false);
                                }
                                else
                                {
                                    left.UpdateLayerProperty(updateLayerScope, leftLayer.LayerId, leftProperty.Key, leftProperty.Value, false);
                                }
                            }
                        }

                        // The enabled flag is copied only when both sides are copper plating
                        // layers; for every other layer pair it stays as it is in left.
                        if (leftLayer.IsCopperPlating() && rightLayer.IsCopperPlating())
                        {
                            left.UpdateLayerIsEnabled(updateLayerScope, leftLayer.LayerId, rightLayer.IsEnabled);
                        }
                    }
                }
            }

            // Runs after the existing layers are updated, to add plating layers that right has
            // next to electric layers but left's stack lacks.
            MergeCooperPlatingLayers(left, right, leftStack);
        }

        /// <summary>
        /// For each electric layer in left's stack, looks in right's whole stackup, not the
        /// matching right stack, for the layers directly above and below the same layer Id. A
        /// neighbour that is copper plating and whose Id isn't yet in left's stack is inserted next
        /// to leftLayer with right's Id and type, then filled from right's layer through
        /// DocumentMapperLayerData. Neighbours that aren't plating, or are already present, are
        /// skipped.
        /// </summary>
        private void MergeCooperPlatingLayers(StackupDataModel left, IStackupDocument right, ILayerStack leftStack)
        {
            foreach (ILayer leftLayer in leftStack.LayerStackInfo.ElectricLayers)
            {
                ILayer layerAbove = right.Stackup.GetLayerAbove(leftLayer.LayerId);
                if ((layerAbove != null) && layerAbove.IsCopperPlating() &&
                    !leftStack.Layers.ContainsKey(layerAbove.Id))
                {
                    var newCoppperPlating = left.InsertLayer(leftStack.Id, layerAbove.Id, layerAbove.TypeId, leftLayer.Id, true);
                    using (var updateLayerScope = left.NewUpdateLayerScope())
                    {
                        left.UpdateLayer(updateLayerScope, newCoppperPlating.LayerId, new DocumentMapperLayerData(layerAbove), false);
                    }
                }

                ILayer layerBelow = right.Stackup.GetLayerBelow(leftLayer.LayerId);
                if ((layerBelow != null) && layerBelow.IsCopperPlating() &&
                    !leftStack.Layers.ContainsKey(layerBelow.Id))
                {
                    var newCoppperPlating = left.InsertLayer(leftStack.Id, layerBelow.Id, layerBelow.TypeId, leftLayer.Id);
                    using (var updateLayerScope = left.NewUpdateLayerScope())
                    {
                        left.UpdateLayer(updateLayerScope, newCoppperPlating.LayerId, new DocumentMapperLayerData(layerBelow), false);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles impedance profiles matched by Id, then transmission lines matched by Id;
        /// entries found in only one document are neither added nor removed. For Single and
        /// Differential profiles, right's whole profile is applied to left. For every matched
        /// profile, a tolerance or impedance that is zero or negative in left is replaced by
        /// right's value if that is positive, otherwise by a default.
        /// </summary>
        private void MergeImpedanceProfiles(StackupDataModel left, IStackupDocument right)
        {
            foreach (IImpedanceProfile leftProfile in left.Stackup.ImpedanceProfiles)
            {
                IImpedanceProfile rightProfile;
                if (right.Stackup.ImpedanceProfiles.TryGetByKey(leftProfile.Id, out rightProfile))
                {
                    if (rightProfile.Type == ImpedanceProfileType.Single ||
                        rightProfile.Type == ImpedanceProfileType.Differential)
                    {
                        left.UpdateImpedanceProfile(leftProfile.Id, rightProfile);
                    }

                    // Example: left 0 % and right 5 % gives 5 %; left 0 % and right 0 % gives the
                    // 10 % default; any positive left tolerance is kept.
                    if (leftProfile.Tolerance <= RelativePercentValue.Zero)
                    {
                        if (rightProfile.Tolerance <= RelativePercentValue.Zero)
                        {
                            left.UpdateImpedanceProfileTolerance(leftProfile.Id, 10.0*Relative.Percent);
                        }
                        else
                        {
                            left.UpdateImpedanceProfileTolerance(leftProfile.Id, rightProfile.Tolerance);
                        }
                    }

                    // Same fallback for impedance, with 50 Ω as the default: left 0 Ω and right 0
                    // Ω yields 50 Ω, while left 0 Ω and right 90 Ω yields 90 Ω.
                    if (leftProfile.Impedance <= ElectricResistanceValue.Zero)
                    {
                        if (rightProfile.Impedance <= ElectricResistanceValue.Zero)
                        {
                            left.UpdateImpedanceProfileImpedance(leftProfile.Id, 50.0 * ElectricResistance.Ohm);
                        }
                        else
                        {
                            left.UpdateImpedanceProfileImpedance(leftProfile.Id, rightProfile.Impedance);
                        }
                    }
                }
            }

            foreach (ITransmissionLine leftTransmissionLine in left.Stackup.TransmissionLines)
            {
                ITransmissionLine rightTransmissionLine;
                if (right.Stackup.TransmissionLines.TryGetByKey(leftTransmissionLine.Id, out rightTransmissionLine))
                {
                    MergeTransmissionLine(left, right, leftTransmissionLine, rightTransmissionLine);
                }
            }
        }

        /// <summary>
        /// Copies right's calculation mode, plating, solder mask, type name, both coated heights
        /// and clearance to plane onto left unconditionally, including empty or default values.
        /// Electric parameters are merged instead: left's are cloned, gaps are filled from right,
        /// and the result is written back, so parameter values left already holds are kept.
        /// </summary>
        private void MergeTransmissionLine(StackupDataModel left, IStackupDocument right, ITransmissionLine leftTransmissionLine, ITransmissionLine righTransmissionLine)
        {
            left.UpdateTransmissionLineCalculationMode(leftTransmissionLine.Id, righTransmissionLine.CalcMode);
            left.UpdateTransmissionLineHasPlating(leftTransmissionLine.Id, righTransmissionLine.HasPlating);
            left.UpdateTransmissionLineUseSolderMask(leftTransmissionLine.Id, righTransmissionLine.UseSolderMask);
            left.UpdateTransmissionLineTlTypeName(leftTransmissionLine.Id, righTransmissionLine.TLTypeName);
            left.UpdateTransmissionLineCoatedHeight1(leftTransmissionLine.Id, righTransmissionLine.CoatedHeight1);
            left.UpdateTransmissionLineCoatedHeight2(leftTransmissionLine.Id, righTransmissionLine.CoatedHeight2);
            left.UpdateTransmissionLineClearanceToPlane(leftTransmissionLine.Id, righTransmissionLine.ClearanceToPlane);

            var resultTlParameters = leftTransmissionLine.ElectricParameters.Clone();

            MergeTransmissionLineElectricParameters(resultTlParameters, righTransmissionLine.ElectricParameters);

            left.UpdateTransmissionLineElectricParameters(leftTransmissionLine.Id, resultTlParameters);
        }

        /// <summary>
        /// Mutates left in place and only fills gaps: each of C, L and Ze is taken from right only
        /// when left has no value and right has one. Example: left C empty and L 2, right C 5 and L
        /// 3, gives C 5 and L 2.
        /// </summary>
        private void MergeTransmissionLineElectricParameters(ImpedanceCalculator.TLElectricParameters left, ImpedanceCalculator.TLElectricParameters right)
        {
            if (right.C.HasValue)
            {
                if (!left.C.HasValue)
                {
                    left.C = right.C;
                }
            }

            if (right.L.HasValue)
            {
                if (!left.L.HasValue)
                {
                    left.L = right.L;
                }
            }

            if (right.Ze.HasValue)
            {
                if (!left.Ze.HasValue)
                {
                    left.Ze = right.Ze;
                }
            }
        }

        /// <summary>
        /// Pairs each left drill span with a right span of the same type that joins the same two
        /// end layers, in either order. Paired spans take right's symmetry and start and stop
        /// layers, which can reverse the span's direction. Unpaired left spans are deleted, and
        /// right spans that nothing paired with are inserted into the left stack under their own
        /// Id. Deletions and insertions happen after the scan, not while leftStack.DrillSpans is
        /// being enumerated.
        /// </summary>
        private void MergeDrillSpans(StackupDataModel left, ILayerStack leftStack, ILayerStack rightStack)
        {
            var removeCollection = new List<IDrillSpan>();
            // Starts as all of right's spans, and each pairing removes its match, so what remains
            // are right's spans with no left counterpart. If two left spans pair with the same
            // right span, both are updated and the second Remove finds nothing.
            var addCollection = rightStack.DrillSpans.ToList();

            foreach (var drillSpan in leftStack.DrillSpans)
            {
                IDrillSpan foundSpan;
                if (!TryFindDrillSpanLayersGuid(rightStack.DrillSpans, drillSpan, out foundSpan))
                {
                    removeCollection.Add(drillSpan);
                }
                else
                {
                    addCollection.Remove(foundSpan);
                    left.UpdateDrillSpanIsSymmetric(drillSpan.DrillSpanId, foundSpan.IsSymmetric);
                    left.UpdateDrillSpanStartLayerId(drillSpan.DrillSpanId, foundSpan.StartLayerId);
                    left.UpdateDrillSpanStopLayerId(drillSpan.DrillSpanId, foundSpan.StopLayerId);
                }
            }

            foreach (var viaSpan in removeCollection)
            {
                left.DeleteDrillSpan(viaSpan.DrillSpanId);
            }

            foreach (var viaSpan in addCollection)
            {
                left.InsertDrillSpan(leftStack.Id, viaSpan.Id, viaSpan, null);
            }
        }

        /// <summary>
        /// Returns the first span of the same type joining the same two layers regardless of order;
        /// for example, a template from A to B matches a span from B to A. With no match, drillSpan
        /// is null and the result is false.
        /// </summary>
        private bool TryFindDrillSpanLayersGuid(IEnumerable<IDrillSpan> searchCollection, IDrillSpan template, out IDrillSpan drillSpan)
        {
            drillSpan = searchCollection.FirstOrDefault(d => 
                    d.Type == template.Type &&
                    (
                        (d.StopLayerId == template.StopLayerId &&
                        d.StartLayerId == template.StartLayerId) ||
                        (d.StopLayerId == template.StartLayerId &&
                        d.StartLayerId == template.StopLayerId)
                    ));
            return drillSpan != null;
        }

        /// <summary>
        /// Same matching rule as TryFindDrillSpanLayersGuid, applied to via spans.
        /// </summary>
        private bool TryFindViaSpanLayersGuid(IEnumerable<IViaSpan> searchCollection, IViaSpan template, out IViaSpan viaSpan)
        {
            viaSpan = searchCollection.FirstOrDefault(d => 
                    d.Type == template.Type &&
                    (
                        (d.StopLayerId == template.StopLayerId &&
                        d.StartLayerId == template.StartLayerId) ||
                        (d.StopLayerId == template.StartLayerId &&
                        d.StartLayerId == template.StopLayerId)
                    ));
            return viaSpan != null;
        }

        /// <summary>
        /// Reconciles via spans the same way MergeDrillSpans handles drill spans, with one
        /// difference. In the default stack the first via span on each side is left out, so left's
        /// first via span is never updated or deleted and right's first is never inserted. In other
        /// stacks every via span takes part.
        /// </summary>
        private void MergeViaSpans(StackupDataModel left, ILayerStack leftStack, ILayerStack rightStack)
        {
            var removeCollection = new List<IViaSpan>();
            var addCollection = left?.Stackup?.DefaultStack.Id == leftStack.Id ? rightStack.ViaSpans.Skip(1).ToList() : rightStack.ViaSpans.ToList();

            foreach (var viaSpan in (left?.Stackup?.DefaultStack.Id == leftStack.Id ? leftStack.ViaSpans.Skip(1) : leftStack.ViaSpans))
            {
                IViaSpan foundSpan;
                // The search runs over all of right's via spans, including the first one left out
                // of addCollection, so a left span can still pair with right's first via span.
                if (!TryFindViaSpanLayersGuid(rightStack.ViaSpans, viaSpan, out foundSpan))
                {
                    removeCollection.Add(viaSpan);
                }
                else
                {
                    addCollection.Remove(foundSpan);
                    left.UpdateViaSpanIsSymmectric(viaSpan.ViaSpanId, foundSpan.IsSymmetric);
                    left.UpdateViaSpanStartLayerId(viaSpan.ViaSpanId, foundSpan.StartLayerId);
                    left.UpdateViaSpanStopLayerId(viaSpan.ViaSpanId, foundSpan.StopLayerId);
                }
            }

            foreach (var viaSpan in removeCollection)
            {
                left.DeleteViaSpan(viaSpan.ViaSpanId);
            }

            foreach (var viaSpan in addCollection)
            {
                left.InsertViaSpan(leftStack.Id, viaSpan.Id, viaSpan, null);
            }
        }

        /// <summary>
        /// Copies right's custom layer properties into left's schema. Each property of right's
        /// abstract layer type whose name starts with "Custom_" and whose Id is missing from left's
        /// abstract type is added through left's layer-schema data source, then the sources are
        /// committed. It runs in its own RequiresNew transaction, separate from any ambient one.
        /// Any exception is caught and discarded, so Merge carries on without the new properties.
        /// </summary>
        private void MergeMetadata(IStackupDocument left, IStackupDocument right)
        {
            try
            {
                using (var transactionScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew))
                {
                    var lds = ((IStackupDocumentInternal)left).LayerSchemaDataSource;
                    // The names are crossed: leftAbstractMt is read from right's schema and
                    // rightAbstractMt from left's. The loop takes properties from the first and
                    // adds them to the second.
                    var leftAbstractMt = right.LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.AbstractLayerTypeId);
                    var rightAbstractMt = left.LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.AbstractLayerTypeId);

                    foreach (var rProperty in leftAbstractMt.Properties.Where(prop => prop.PropertyName.StartsWith("Custom_")))
                    {
                        if (!rightAbstractMt.Properties.ContainsKey(rProperty.Id))
                        {
                            lds.AddTypeProperty(rightAbstractMt.Id, rProperty, rProperty.Source);
                        }
                    }

                    // Sources are committed before the transaction scope is completed; if the
                    // commit throws, Complete is skipped and the catch discards the error.
                    lds.CommitChangesToSources();
                    transactionScope.Complete();
                }                
            }
            catch (Exception)
            {
            }
        }
    }
}
