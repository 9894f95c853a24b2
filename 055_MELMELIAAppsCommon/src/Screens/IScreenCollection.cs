using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// Screens by id in navigation order, plus orphaned and separated windows.
    /// </summary>
    public interface IScreenCollection
    {
        ScreenInfo this[ScreenId id] { get; }
        IEnumerable<ScreenInfo> OrderedScreens { get; }
        /// <summary>
        /// Moves through OrderedScreens.
        /// </summary>
        ScreenInfo GetNext(ScreenInfo curScreen);
        ScreenInfo GetPrevious(ScreenInfo curScreen);

        /// <summary>
        /// Drops the stored orphaned form for the id; GetOrphanedScreen then returns null.
        /// </summary>
        void ClearOrphanedScreen(ScreenId screenId);

        /// <summary>
        /// Gets all the orphaned screens
        /// </summary>
        /// <returns>The orphaned screens</returns>
        IEnumerable<XJForm> GetAllOrphanedScreens();

        /// <summary>
        /// Gets the orphaned screen corresponding to the specified screen id
        /// </summary>
        /// <param name="screenId">The screen id of the orphaned screen you are interested in</param>
        /// <returns>The orphaned screen.  Returns null if no screen with the specified screen id is found</returns>
        XJForm GetOrphanedScreen(ScreenId screenId);

        /// <summary>
        /// Keeps a separated form whose owner was orphaned, so it can be found again by id.
        /// </summary>
        void StoreOrphanedScreen(ScreenId screenId, XJForm screen);

        SeparableScreenStyle GetSeparableScreenState(ScreenId screenId);

        /// <summary>
        /// Call when a separated window closes so its stored state stays accurate.
        /// </summary>
        void SeparableScreenClosed(ScreenId screenId);

        void SetSeparableScreenState(ScreenId screenId, SeparableScreenStyle state);

        /// <summary>
        /// Switches between Docked and Separated and returns the new state.
        /// </summary>
        SeparableScreenStyle ToggleSeparableScreenState(ScreenId screenId);
    }
}
