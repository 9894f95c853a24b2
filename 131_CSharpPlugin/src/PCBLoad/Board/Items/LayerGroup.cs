/*
 * Kinds of board layer groups, with Other as a catch-all.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public enum LayerGroup
    {
        CopperLayers,
        DielectricLayers,
        SilkScreenLayers,
        SolderMaskLayers,
        PasteLayers,
        Other
    };
}
