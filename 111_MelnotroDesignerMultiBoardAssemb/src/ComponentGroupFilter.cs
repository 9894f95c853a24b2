namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    /// <summary>
    /// Picks which board side a component group covers.
    /// </summary>
    public enum ComponentGroupFilter
        {
        TopSide, 
        BottomSide,
        }
    }
