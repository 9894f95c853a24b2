namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary>
    /// Common hierarchical levels for Z positions of Explorer shapes.
    /// </summary>
    public enum ExplorerShapeZLevel
    {
        /// <summary>
        /// Order matters: Component &lt; Net &lt; Pin for Z positions.
        /// </summary>
        Component,
        Net,
        Pin
    }
}
