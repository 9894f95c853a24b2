/*
 * Provides stack info and naming rules for PE stackups. Stack info objects are PELayerStackInfo,
 * and the default isolation and core types are PE prepreg and PE core. Layer auto-names come from
 * an ordered series of checks in which the first match wins: overlay, coverlay and solder mask
 * first, then electric boundary layers, surface finishes and surface layers, and finally PE,
 * dielectric and fallback names.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PEStackupInfoService : DefaultStackupInfoService
    {
        /// <summary>
        /// Shared pattern for conductive and fallback layers; the number is filled in either from
        /// the layer's own number or by CreateDefaultLayerName.
        /// </summary>
        private const string PeLayerPattern = "Layer {0}";

        #region Constructors

        public PEStackupInfoService(IStackupDocumentInternal document) : base(document)
        {

        }

        #endregion

        #region Protected Members

        public override ILayerStackInfo CreateLayerStackInfo(IStackup stackup, Guid stackId)
        {
            return new PELayerStackInfo(Document.LayerSchema, stackup, stackId);
        }


        public override Guid GetDefaultIsolationLayerTypeId()
        {
            return PELayerSchemaTypes.PEPrepregLayerTypeId;
        }

        public override Guid GetDefaultIsolationCoreLayerTypeId()
        {
            return PELayerSchemaTypes.PECoreLayerTypeId;
        }

        /// <summary>
        /// Throws ArgumentException when the layer is not in the stackup. Stack info comes from the
        /// stack named in layerId. The stackId argument reaches only the overlay and coverlay
        /// checks; the solder mask check always gets null.
        /// </summary>
        public override string GetLayerAutoName(LayerId layerId, Guid? stackId = null, bool positionBase = false)
        {
            var layer = Stackup.GetLayer(layerId);
            if (layer == null)
            {
                throw new ArgumentException($"Layer not found: {layerId}", "layerId");
            }
            var info = Stackup.Stacks.GetByKey(layerId.StackId).LayerStackInfo;
            string name = string.Empty;

            if (TryGetOuterLayerName(layer, stackId, l => l.IsOverlay(), "Overlay", out name))
            {
                return name;
            }

            if (TryGetOuterLayerName(layer, stackId, l => l.IsBikiniCoverlay(), "Coverlay", out name))
            {
                return name;
            }

            if (TryGetOuterLayerName(layer, null, l => l.IsSolderMask(), "Solder", out name))
            {
                return name;
            }

            // Top and bottom electric layers use the same pattern, so their names differ only by
            // number.
            if (layer == info.TopElectricLayer)
            {
                return positionBase ? GetLayerName(layer, PeLayerPattern) : CreateDefaultLayerName(info, PeLayerPattern, 1);
            }

            if (layer == info.BotElectricLayer)
            {
                return positionBase ? GetLayerName(layer, PeLayerPattern) : CreateDefaultLayerName(info, PeLayerPattern, 1);
            }

            // A surface finish directly above the top electric layer, or directly below the bottom
            // one, gets a fixed name; other surface finishes fall through to the numbered pattern
            // further down.
            if (layer.IsSurfaceFinish() && layer.GetLayerBelow() == info.TopElectricLayer)
            {
                return "Top Surface Finish";
            }
            if (layer.IsSurfaceFinish() && layer.GetLayerAbove() == info.BotElectricLayer)
            {
                return "Bottom Surface Finish";
            }

            if (layer == info.TopSurfaceLayer)
            {
                return "Top Surface 1";
            }

            if (layer == info.BotSurfaceLayer)
            {
                return "Bottom Surface 1";
            }

            // The outermost surface layer already took the fixed name ending in 1 above, so the
            // remaining outer layers are named with 2 as the argument to CreateDefaultLayerName.
            if (info.TopOuterLayers.Contains(layer))
            {
                return CreateDefaultLayerName(info, "Top Surface {0}", 2);
            }

            if (info.BotOuterLayers.Contains(layer))
            {
                return CreateDefaultLayerName(info, "Bottom Surface {0}", 2);
            }

            if (layer.IsSurfaceFinish())
            {
                return CreateDefaultLayerName(info, "Surface Finish {0}", 1);
            }

            if (layer.IsPELayer())
            {
                return positionBase ? GetLayerName(layer, PeLayerPattern) : CreateDefaultLayerName(info, PeLayerPattern, 1);
            }

            if (layer.IsIsolation())
            {
				return CreateDefaultLayerName(info, "Dielectric {0}", 1);
			}

            // Fallback for layers that matched no earlier check; they are named like PE layers.
            return positionBase ? GetLayerName(layer, PeLayerPattern) : CreateDefaultLayerName(info, PeLayerPattern, 1);
        }

        private string GetLayerName(ILayer layer, string pattern)
        {
            // For example, LayerNumber 4 gives "Layer 4"; with no number, the layer's existing
            // Name is returned unchanged.
            return layer.LayerNumber.HasValue ? string.Format(pattern, layer.LayerNumber) : layer.Name;
        }

        #endregion
    }
}
