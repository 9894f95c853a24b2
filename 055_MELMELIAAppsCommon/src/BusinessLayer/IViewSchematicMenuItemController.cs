namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Access to actions from the View Schematic menu items
    /// </summary>
    public interface IViewSchematicMenuItemController
    {
        /// <summary>
        /// The items should be disabled when false.
        /// </summary>
        bool EnableItems { get; }

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Schematic Viewer using the Device
        /// designator
        /// </summary>
        void SelectDevice();

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Schematic Viewer using the Net
        /// name
        /// </summary>
        void SelectNet();

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Schematic Viewer using the Pin
        /// designator
        /// </summary>
        void SelectPin();
    }
}
