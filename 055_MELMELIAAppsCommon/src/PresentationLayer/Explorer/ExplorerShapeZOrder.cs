namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary>
    /// The order of the members sets the drawing order, so reordering them changes what is drawn on
    /// top.
    /// </summary>
    public enum ExplorerShapeZOrder
    {
        Component,  // drawn lowest
        Core,
        Net,
        Pin         // drawn highest
    }
}
