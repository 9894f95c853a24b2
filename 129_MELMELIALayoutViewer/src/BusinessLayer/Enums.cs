namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>What a click on the board picks.</summary>
    public enum SelectionType
    {
        Any,
        Components,
        Pins,
        ComponentsOrPins,
        Nets,
        NetsOrPads,
        Points,
    }

    /// <summary>What the mouse does on the board.</summary>
    public enum MouseMode
    {
        Select,
        Pan,
        Zoom,
        Measure,
        Tracking,
    }

    /// <summary>Where the top of the board points on screen.</summary>
    public enum Direction
    {
        North,
        East,
        South,
        West,
    }

    /// <summary>The units measurements are shown in.</summary>
    public enum Units
    {
        Millimetres,
        Inches,
    }
}
