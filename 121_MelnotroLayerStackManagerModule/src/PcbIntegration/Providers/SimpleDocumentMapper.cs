using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Presentation.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    public class SimpleDocumentMapper
    {
        /// <summary>
        /// Merges PCB stackup document data with layerstack document data.
        /// </summary>
        /// <param name="pcbDocumentData">Pcb document data.</param>
        /// <param name="lsmDocumentData">Layerstack document data.</param>
        public void Merge(StackupDocumentData pcbDocumentData, StackupDocumentData lsmDocumentData)
        {
            foreach (var pcbStack in pcbDocumentData.Stackup.Stacks)
            {
                LayerStackData lsmStack;
                // PCB stacks with no saved counterpart keep their board values unchanged.
                if (lsmDocumentData.Stackup.Stacks.TryGetByKey(pcbStack.Id, out lsmStack))
                {
                    MergeLayers(pcbStack, lsmStack);
                }
            }
        }

        /// <summary>
        /// Merges PCB and layerstack stackup data with layerstack document data.
        /// </summary>
        /// <param name="leftStack">Pcb stackup document data.</param>
        /// <param name="rightStack">Layerstack document data.</param>
        private void MergeLayers(LayerStackData leftStack, LayerStackData rightStack)
        {
            // Paste layers are collected and removed only after the loop, because the collection
            // being enumerated must not change during enumeration.
            var paste = new List<LayerData>();
            var additionalLayers = new List<Tuple<LayerData, LayerData, bool>>();
            foreach (var leftLayer in leftStack.Layers)
            {
                if (leftLayer.TypeId == BaseLayerSchemaTypes.PasteMaskTypeId)
                {
                    // remove paste for old layerstack data
                    paste.Add(leftLayer);
                    continue;
                }

                LayerData rightLayer;
                // Layers present only on the board are left as they are.
                if (rightStack.Layers.TryGetByKey(leftLayer.Id, out rightLayer))
                {
                    // target (lsm) and source (pcb) layer should have the same type ID
                    if (rightLayer.TypeId != leftLayer.TypeId)
                    {
                        // A type mismatch means the saved layer no longer describes this board
                        // layer, so its settings are not applied.
                        continue;
                    }

                    foreach (var property in rightLayer.Properties)
                    {
                        // copy all the layer properties from LSM to PCB;
                        // any (unknown to LSM as yet) ipc properties retrieved from pcb are preserved 
                        if (!leftLayer.Properties.ContainsKey(property.Key))
                        {
                            leftLayer.Properties.Add(property.Key, property.Value);
                        }
                        else if (!Equals(leftLayer.Properties[property.Key], property.Value))
                        {
                            // Workaround. Needed to correct mapping enum to object type
                            if (leftLayer.Properties[property.Key]?.GetType() == typeof(CopperOrientation) && property.Value is int)
                            {
                                // Saved data can hold the orientation as an int; it is cast back
                                // to the enum so later type checks still match.
                                leftLayer.Properties[property.Key] = (CopperOrientation)(int)property.Value;
                            }
                            else
                            {
                                leftLayer.Properties[property.Key] = property.Value;
                            }
                        }
                    }

                    // In the case when the layer is enabled/disabled through "Plating Information" dialog, 
                    // the value of "Enabled" property will be overwritten with pcb "Enabled" value
                    if (leftLayer.IsCopperPlating() && rightLayer.IsCopperPlating())
                    {
                        leftLayer.IsEnabled = rightLayer.IsEnabled;
                    }

                    // Plating layers that exist only in the saved stack are reinserted next to the
                    // copper layer they were attached to in the saved stack.
                    var additionalLayerAbove = GetLayerAbove(rightLayer, rightStack, false);
                    if (additionalLayerAbove != null && additionalLayerAbove.IsCopperPlating() && !leftStack.Layers.ContainsKey(additionalLayerAbove.Id))
                    {
                        additionalLayers.Add(new Tuple<LayerData, LayerData, bool>(leftLayer, additionalLayerAbove, true));
                    }

                    var additionalLayerBelow = GetLayerBelow(rightLayer, rightStack, false);
                    if (additionalLayerBelow != null && additionalLayerBelow.IsCopperPlating() && !leftStack.Layers.ContainsKey(additionalLayerBelow.Id))
                    {
                        additionalLayers.Add(new Tuple<LayerData, LayerData, bool>(leftLayer, additionalLayerBelow, false));
                    }
                }
            }

            // Insertion waits until after the loop for the same enumeration reason; the check
            // again guards against the same plating layer being queued twice.
            foreach (var layer in additionalLayers)
            {
                if (!leftStack.Layers.ContainsKey(layer.Item2.Id))
                {
                    if (layer.Item3)
                    {
                        // Index of the anchor layer, so inserting there places the plating layer
                        // directly above it.
                        var index = leftStack.Layers.IndexOf(layer.Item1);
                        leftStack.Layers.Insert(index, layer.Item2);
                    }
                    else
                    {
                        var index = leftStack.Layers.IndexOf(layer.Item1) + 1;
                        leftStack.Layers.Insert(index, layer.Item2);
                    }
                }
            }
            // remove paste
            foreach (var layer in paste)
            {
                leftStack.Layers.Remove(layer);
            }
        }

        private LayerData GetLayerAbove(LayerData refLayer, LayerStackData stack, bool skipDisabled)
        {
            // Reverses the order so that the first layer after the reference is the one above it;
            // null if the reference is the topmost layer or is not found.
            return stack.Layers.Where(x => x.IsEnabled || !skipDisabled).Reverse().SkipWhile(l => l.Id != refLayer.Id).Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Returns a layer below the one specified by unique id.
        /// </summary>
        /// <param name="refLayer">Reference layer.</param>
        /// <param name="stack">Stack.</param>
        /// <param name="skipDisabled">Skip disabled.</param>
        private LayerData GetLayerBelow(LayerData refLayer, LayerStackData stack, bool skipDisabled)
        {
            return stack.Layers.Where(x => x.IsEnabled || !skipDisabled).SkipWhile(l => l.Id != refLayer.Id).Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Used only when no saved settings exist: paste layers are dropped and every electrical
        /// layer is given a copper orientation, overwriting any value it already has.
        /// </summary>
        public void SetupDefaults(StackupDocumentData pcbDocumentData)
        {
            // Assign default copper orcentation to signal layers for old projects for which it is empty
            foreach (var stack in pcbDocumentData.Stackup.Stacks)
            {
                var paste = new List<LayerData>();
                foreach (var layer in stack.Layers)
                {
                    if (layer.TypeId == BaseLayerSchemaTypes.PasteMaskTypeId)
                    {
                        // remove paste for old pcb data
                        paste.Add((LayerData)layer);
                        continue;
                    }

                    if (LayerStackManager.LayerSchema.Extensions.IsElectricalLayerTypeId(layer.TypeId))
                    {
                        // Lower side by default; higher side when the layer directly above is a
                        // core. Example: core, then signal, gives that signal layer HigherSide.
                        CopperOrientation orientation = CopperOrientation.LowerSide;
                        var layerAbove = GetLayerAbove(layer, stack, false);

                        if (layerAbove != null && IsIsolationCore(layerAbove))
                        {
                            orientation = CopperOrientation.HigherSide;
                        }

                        if (layer.Properties.ContainsKey("CopperOrientation"))
                        {
                            ((Dictionary<string, object>)layer.Properties)["CopperOrientation"] = orientation;
                        }
                        else
                        {
                            ((Dictionary<string, object>)layer.Properties).Add("CopperOrientation", orientation);
                        }
                    }
                }
                // remove paste
                foreach (var layer in paste)
                {
                    stack.Layers.Remove(layer);
                }
            }
        }

        /// <summary>
        /// Determines where layer is core.
        /// </summary>
        /// <param name="layerAboveRefLayer">The reference layer data.</param>
        private bool IsIsolationCore(LayerData layerAboveRefLayer)
        {
            // Null-safe, so a missing layer counts as not a core.
            return (layerAboveRefLayer?.TypeId == StandardLayerSchemaTypes.CoreLayerTypeId ||
                layerAboveRefLayer?.TypeId == PELayerSchemaTypes.PECoreLayerTypeId) ? true : false;
        }
    }
}
