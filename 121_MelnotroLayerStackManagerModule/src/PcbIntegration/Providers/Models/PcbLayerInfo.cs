using LayerStackManager.Abstractions.Models;
using Rt_LayerStackManager.Interfaces;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers.Models
{
    // The host's layer stack interfaces (this namespace's own ILayerStack* types would otherwise be taken).
    using ILayerInfo = Rt_LayerStackManager.Interfaces.ILayerInfo;

    /// <summary>
    /// <see cref="PcbLayerInfo"/> realises the <see cref="Rt_LayerStackManager.Interfaces.ILayerInfo"/> interface in order to support layer-like entities from pcb document.
    /// </summary>
    public class PcbLayerInfo : ILayerInfo
    {
        /// <summary>
        /// Reads values live from the shared LayerData, so merges made by the stack info are
        /// visible here.
        /// </summary>
        private readonly LayerData layer;
        private int? number;
        private Basic.TV7_Layer pcbLayerId;

        /// <summary>
        /// Initializes a new instance of the <see cref="PcbLayerInfo"/> class.
        /// </summary>
        /// <param name="layer">Layer Data</param>
        public PcbLayerInfo(LayerData layer)
        {
            this.layer = layer;
        }

        internal void SetLayerNumber(int layerNum)
        {
            number = layerNum;
        }

        internal void SetPcbLayerId(Basic.TV7_Layer layerId)
        {
            pcbLayerId = layerId;
        }

        /// <summary>
        /// Returns unique GUID of a layer. The method is used for checking whether a given layer belongs to pcb layerstack.
        /// </summary>
        /// <returns>Unique GUID of layer.</returns>
        public string GetState_GUID()
        {
            // Layer Id formatted for the board; stack membership checks compare these strings.
            return Helper.ToPCBString(layer.Id);
        }

        /// <summary>
        /// Returns unique Id of a layer in a pcb document.
        /// </summary>
        /// <returns>Layer Id.</returns>
        public Basic.TV7_Layer GetState_Id()
        {
            // Stays the default value until SetPcbLayerId is called, which the stack info always
            // does, falling back to NoLayer.
            return pcbLayerId;
        }

        /// <summary>
        /// Returns position of a copper layer within layerstack. Only copper layers have positions within layerstack, other layers (dielectric, mechanical, silkscreen, etc.) get an empty string.
        /// </summary>
        /// <returns>Copper layer position within layerstack or an empty string for other layers. </returns>
        public string GetState_Number()
        {
            // Only electrical layers get a number, so any other layer shows an empty string.
            if (number == null)
                return string.Empty;

            return number.ToString();
        }

        /// <summary>
        /// Returns user-defined layer name.
        /// </summary>
        /// <returns>User-defined layer name.</returns>
        public string GetState_Name()
        {
            return layer.Name;
        }

        /// <summary>
        /// Determines whether probed layer enabled in layerstack or not.
        /// </summary>
        /// <returns>True, if layer is enabled within layerstack, otherwise - false.</returns>
        public bool GetState_Enabled()
        {
            return layer.IsEnabled;
        }

        /// <summary>
        /// Returns layer material.
        /// </summary>
        /// <returns>Layer material.</returns>
        public string GetState_Material()
        {
            if (layer.Properties.ContainsKey("Material"))
            {
                // A property stored with a null value returns null instead of an empty string.
                return ((Dictionary<string, object>)layer.Properties)["Material"]?.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns layer thickness.
        /// </summary>
        /// <returns>Layer thickness.</returns>
        public int GetState_Thickness()
        {
            // Missing or unparsable thickness counts as 0, so such layers add nothing to the
            // stack's total thickness.
            if (layer.Properties.ContainsKey("Thickness"))
            {
                Data.Dimensional.LengthValue thickness;
                // A null stored value is parsed as an empty string, so it counts as 0.
                if (!Data.Dimensional.LengthValue.TryParse(((Dictionary<string, object>)layer.Properties)["Thickness"]?.ToString() ?? string.Empty,
                    out thickness))
                {
                    return 0;
                }

                return Helper.ToPCBCoords(thickness);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns layer dielectric constant.
        /// </summary>
        /// <returns>Dielectric constant.</returns>
        public string GetState_DielectricConstant()
        {
            if (layer.Properties.ContainsKey("DielectricConstant"))
            {
                return ((Dictionary<string, object>)layer.Properties)["DielectricConstant"]?.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns custom parameter of a layer.
        /// </summary>
        /// <param name="propertyName">Parameter name.</param>
        /// <returns>Parameter value.</returns>
        public string GetState_CustomProperty(string propertyName)
        {
            // Also covers a null property dictionary.
            if (layer.Properties?.ContainsKey(propertyName) != true)
            {
                return string.Empty;
            }

            return ((Dictionary<string, object>)layer.Properties)[propertyName]?.ToString();
        }
    }
}
