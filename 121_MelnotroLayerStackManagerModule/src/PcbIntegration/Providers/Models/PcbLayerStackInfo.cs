using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Presentation.Mapping;
using LayerStackManager.Abstractions.Models;
using Rt_LayerStackManager.Interfaces;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers.Models
{
    // The host's layer stack interfaces (this namespace's own ILayerStack* types would otherwise be taken).
    using ILayerInfo = Rt_LayerStackManager.Interfaces.ILayerInfo;
    using ILayerStackInfo = Rt_LayerStackManager.Interfaces.ILayerStackInfo;

    /// <summary>
    /// <see cref="PcbLayerStackInfo"/> realises the <see cref="Rt_LayerStackManager.Interfaces.ILayerStackInfo"/> interface in order to implement layer stack-like entities for pcb documents.
    /// </summary>
    public class PcbLayerStackInfo : ILayerStackInfo
    {
        private readonly LayerStackData layerStackData;
        private readonly List<ILayerInfo> layers = new List<ILayerInfo>();
        private readonly List<string> properties = new List<string>();
        private static readonly Basic.TV7_Layer NoLayer = PCB.V7_Layer.NoLayer().Data;

        /// <summary>
        /// Initializes a new instance of the <see cref="PcbLayerStackInfo"/> class.
        /// </summary>
        /// <param name="layerStackData">Layerstack.</param>
        /// <param name="mapping">Mapping.</param>
        /// <param name="defaultStack">Default stack.</param>
        internal PcbLayerStackInfo(LayerStackData layerStackData, PcbToLsmStackupMapping mapping, PcbLayerStackInfo defaultStack = null)
        {
            // Mutates the shared layer data: missing properties are copied in from the default
            // stack's layer with the same Id, never overwriting existing values.
            this.layerStackData = layerStackData;

            // Copper numbering starts at 1 and counts electrical layers from the top. Example:
            // signal, core, plane gives numbers 1, empty, 2.
            int copperPositionCounter = 1;
            foreach (var layerData in layerStackData.Layers)
            {
                var defaultLayerData = defaultStack?.GetLayerData(layerData.Id);

                if (defaultLayerData != null)
                {
                    foreach (var property in defaultLayerData.Properties)
                    {
                        if (!layerData.Properties.ContainsKey(property.Key))
                        {
                            layerData.Properties.Add(property.Key, property.Value);
                        }
                    }
                }

                var lsmLayer = new PcbLayerInfo(layerData);
                // Layers with no board mapping get NoLayer rather than being left at the default
                // value.
                lsmLayer.SetPcbLayerId(mapping.LayerMapping.FirstOrDefault(x => x.LsmDefaultLayer?.Id == layerData.Id)?.PcbLayerId ?? NoLayer);
                //Save it to the storage
                layers.Add(lsmLayer);


                if (layerData.TypeId.IsElectricalLayerTypeId())
                {
                    lsmLayer.SetLayerNumber(copperPositionCounter);
                    copperPositionCounter++;
                }

                // gather global properties available at least for one layer 
                // the collection is constructed based on information from 
                // different sources, so it would be incomplete in case we will
                // look only in the total stacup properties collection 
                var propertyNames = layerData.Properties?.Keys;
                // Collects the union of property names in order of first appearance, since layers
                // can come from different sources with different key sets.
                foreach (var propertyName in propertyNames ?? Enumerable.Empty<string>())
                {
                    if (!properties.Contains(propertyName))
                    {
                        properties.Add(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Gets layer data by id.
        /// </summary>
        /// <param name="layerId">Layer id.</param>
        private LayerData GetLayerData(Guid layerId)
        {
            if (!layerStackData.Layers.ContainsKey(layerId))
            {
                return null;
            }
            return layerStackData.Layers.GetByKey(layerId);
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::GetState_Name method.
        /// </summary>
        /// <returns>User-defined layerstack name.</returns>
        public string GetState_Name()
        {
            return layerStackData.Name;
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::GetLayersCount method.
        /// </summary>
        /// <returns>Layers count contained by layerstack.</returns>
        public int GetLayersCount()
        {
            return layers.Count;
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::GetState_TotalThickness method.
        /// </summary>
        /// <returns>Layerstack total thickness in pcb internal coords.</returns>
        public int GetState_TotalThickness()
        {
            // Sums thickness only over enabled layers; on overflow it reports int.MaxValue instead
            // of throwing.
            try
            {
                var enabledElements = layers.Where(x => x.GetState_Enabled());
                return enabledElements.Sum(x => x.GetState_Thickness());
            }
            catch (OverflowException)
            {
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::GetLayerInfo method.
        /// </summary>
        /// <param name="position">Layer index (read about indexing rule in layerstack).</param>
        /// <returns><see cref="Rt_LayerStackManager.Interfaces.ILayerInfo"/> that correspond to layer specified by selected index or null, if the layer with the specified index does not exist.</returns>
        public ILayerInfo GetLayerInfo(int position)
        {
            if ((position < 0) || (position >= layers.Count))
            {
                return default(ILayerInfo);
            }

            return layers[position];
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::IsLayerInLayerStack method.  
        /// </summary>
        /// <param name="layerInfo">Layer interface to be checked.</param>
        /// <returns>True, in case layer belongs to that layerstack, otherwise - false.</returns>
        public bool IsLayerInLayerStack(ILayerInfo layerInfo)
        {
            // Disabled layers count as outside the stack even when their GUID matches.
            return layers.Any(x => x.GetState_GUID() == layerInfo.GetState_GUID() && x.GetState_Enabled());
        }

        /// <summary>
        /// Implementation of ILayerStackInfo::GetLayerPropertiesCount method.
        /// </summary>
        /// <returns>Count of layer properties available.</returns>
        public int GetLayerPropertiesCount()
        {
            return properties.Count;
        }
        
        /// <summary>
        /// Implementation of ILayerStackInfo::GetLayerProperty method.
        /// </summary>
        /// <param name="position">Layer property index.</param>
        /// <returns>Layer property name (unique for each property).</returns>
        public string GetLayerProperty(int position)
        {
            if (position < 0 || position >= properties.Count)
            {
                return null;
            }
            return properties[position];
        }
    }
}
