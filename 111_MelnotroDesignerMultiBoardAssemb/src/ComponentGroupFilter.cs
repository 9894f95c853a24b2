namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    /// <summary>
    /// Picks which board side a component group covers.
    /// </summary>
    public enum ComponentGroupFilter
        {
        TopSide, 
        BottomSide,
        // Names the panel uses for the same sides.
        Top = TopSide,
        Bottom = BottomSide,
        }
    }
