namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps
{
    /// <summary>
    /// Semantic meaning attached to a snap point, independent of its geometric shape.
    /// </summary>
    public enum DrawingSnapDesignation
    {
        None,
        ComponentBounds,
        LineCenter,
        CircleCenter,
    }

    public enum DrawingSnapType
    {
        Point,
        Rectangle,
        Line,
        Arc
    }
}
