namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    /// <summary>
    /// Selects which family of stack layers a layer group covers.
    /// </summary>
    public enum LayerGroupFilter
        {
        CopperLayers,
        DielectricLayers,
        SilkScreenLayers,
        SolderMaskLayers,
        }
    }
