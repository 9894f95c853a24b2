/*
 * Layer groups that a filter can select, with alias names that share the same underlying values.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public enum LayerGroupFilter
        {
        /// <summary>
        /// Values run from 0 to 3 in declaration order, and each alias equals one of them, so
        /// either spelling compares equal.
        /// </summary>
        CopperLayers,
        DielectricLayers,
        SilkScreenLayers,
        SolderMaskLayers,
        // Names the panel uses for the same groups.
        Copper = CopperLayers,
        ElectricalLayers = CopperLayers,
        Dielectric = DielectricLayers,
        SilkScreen = SilkScreenLayers,
        OverlayLayers = SilkScreenLayers,
        SolderMask = SolderMaskLayers,
        }
    }
