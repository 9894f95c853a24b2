using System;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// Contract for all screens that can be separated from the main application window
    /// </summary>
    public interface ISeparableScreen
    {
        /// <summary>
        /// Event fired when a separated icon is closed
        /// </summary>
        event Action<ScreenId> SeparatedScreenClosed;

        /// <summary>
        /// Event fired when a separated screen is activated.
        /// </summary>
        event Action<ScreenId> SeparatedScreenActivated;

        /// <summary>
        /// Event fired when the application merges its menus with the separated screen
        /// </summary>
        event EventHandler<MergeMenuEventArgs> MergeMenus;

        /// <summary>
        /// Notification that the separated screen has been orphaned
        /// </summary>
        void OrphanSeparatedScreen();

        /// <summary>
        /// Flag to indicate if separated screen is changing from Docked to Separated state or vice versa.
        /// </summary>
        bool TogglingScreenState { get; set; }

        /// <summary>
        /// The separated screen (if any).
        /// </summary>
        XJForm SeparatedForm { get; }

        /// <summary>
        /// Raise the MergeMenus event.
        /// </summary>
        /// <param name="args">Event arguments</param>
        void OnMergeMenus(MergeMenuEventArgs args);
    }
}
