/*
 * Writes imported values into one LayerData while skipping property ids listed as ignored. Every
 * effective write records in HasChanged whether a value actually differed. HasChanged is only ever
 * raised by these setters, never cleared, so it accumulates across calls.
 */
using Melnotro.LayerStackManager;
using System;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    class PcbStackupImporterLayerPropertyEditor
    {
        private readonly LayerData layerData;
        private HashSet<string> ignoredProperties;

        public PcbStackupImporterLayerPropertyEditor(LayerData layerData, HashSet<string> ignoredProperties)
        {
            this.layerData = layerData;
            this.ignoredProperties = ignoredProperties;
        }

        public bool HasChanged { get; set; }


        /// <summary>
        /// The difference is measured before the write, and the value is stored even when it is
        /// equal.
        /// </summary>
        public void SetLayerProperty<T>(string propertyId, T value) where T: IComparable
        {
            if (this.ignoredProperties.Contains(propertyId))
            {
                return;
            }
            HasChanged |= !IsPropertySameValue(propertyId, value);
            this.layerData.Properties[propertyId] = value;
        }

        public void SetLayerName(string name)
        {
            if (!this.ignoredProperties.Contains(nameof(LayerData.Name)) &&  layerData.Name != name)
            {
                layerData.Name = name;
                HasChanged = true;
            }
        }

        public void SetLayerHasPrimitives(bool hasPrimitives)
        {
            // Controlled by the Name entry of the ignore set, the same one that guards
            // SetLayerName.
            if (!this.ignoredProperties.Contains(nameof(LayerData.Name)) && layerData.HasPrimitives != hasPrimitives)
            {
                layerData.HasPrimitives = hasPrimitives;
                HasChanged = true;
            }
        }

        /// <summary>
        /// Returns false when the property is absent or the new value is null; otherwise it relies
        /// on the value's CompareTo against the stored object.
        /// </summary>
        public bool IsPropertySameValue<T>(string propertyId, T value) where T: IComparable
        {
            object comparable = null;
            if (!layerData.Properties.ContainsKey(propertyId))
            {
                return false;
            }

            comparable = layerData.Properties[propertyId];
            if (value == null)
            {
                return false;
            }
            return value.CompareTo(comparable) == 0;
        }
    }
}
