/*
 * Picks the WPF resource key of the grid brush for a layer by testing its category predicates in a
 * fixed order and falling back to a default key. The method is virtual, so subclasses can change
 * the mapping.
 */
using System.Windows;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.UI.Controls;

namespace Melnotro.LayerStackManager.UI.Services
{
    public class DefaultLayerBrushResourceKeyProvider : ILayerBrushResourceKeyProvider
    {
        public virtual ComponentResourceKey GetBrushResourceKey(ILayer layer)
        {
            // The first matching test wins, so a layer that satisfies several predicates gets the
            // earliest key in this list.
            if (layer.IsOverlay()) return LayerGridResourceKeys.OverlayLayerBrush;
            if (layer.IsSolderMask()) return LayerGridResourceKeys.SolderMaskLayerBrush;
            if (layer.IsSurfaceFinish()) return LayerGridResourceKeys.SurfaceFinishLayerBrush;
            if (layer.IsElectric()) return LayerGridResourceKeys.ElectricLayerBrush;
            // The core and prepreg checks come before the general isolation check, so a core layer
            // gets CoreLayerBrush rather than IsolationLayerBrush.
            if (layer.IsIsolationCore()) return LayerGridResourceKeys.CoreLayerBrush;
            if (layer.IsIsolationPrepreg()) return LayerGridResourceKeys.PrepregLayerBrush;
            if (layer.IsIsolation()) return LayerGridResourceKeys.IsolationLayerBrush;
            if (layer.IsAdhesive()) return LayerGridResourceKeys.AdhesiveLayerBrush;
            if (layer.IsPlating()) return LayerGridResourceKeys.PlatingLayerBrush;
            if (layer.IsStiffener()) return LayerGridResourceKeys.StiffenerLayerBrush;
            if (layer.IsMisc()) return LayerGridResourceKeys.MiscLayerBrush;
            if (layer.IsMarking()) return LayerGridResourceKeys.MarkingLayerBrush;
            // Layers that match none of the tests get the default brush key.
            return LayerGridResourceKeys.DefaultLayerBrush;
        }
    }
}
