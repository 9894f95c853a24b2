namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Access to actions from the View Layout menu items
    /// </summary>
    public interface IViewLayoutMenuItemController
    {
        /// <summary>
        /// The items should be disabled when false.
        /// </summary>
        bool EnableItems { get; }

        /// <summary>
        /// Shows linked nets in the layout viewer.
        /// </summary>
        bool AlwaysShowLinkedNets { get; set; }

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Layout Viewer using the Device
        /// designator
        /// </summary>
        void SelectDevice();

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Layout Viewer using the Pin
        /// designator
        /// </summary>
        void SelectPin();

        /// <summary>
        /// Activate the currently focused element and find the corresponding element in the Layout Viewer using the Net
        /// name
        /// </summary>
        void SelectNet();

        /// <summary>
        /// Toggle whether devices should be added to the selection when they are selected in the Layout Viewer
        /// </summary>
        void AddDevice();

        /// <summary>
        /// Toggle whether pins should be added to the selection when they are selected in the Layout Viewer
        /// </summary>
        void AddPin();

        /// <summary>
        /// Toggle whether nets should be added to the selection when they are selected in the Layout Viewer
        /// </summary>
        void AddNet();
    }
}
