using System.Collections.Generic;

using MELMELIA.ProjectClasses.Developer;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Collection providing access to extra build-option information for each board in the project.
    /// </summary>
    /// <remarks><see cref="ExtraBoardInfo"/>.</remarks>
    public interface IExtraBoardInfoCollection
    {
        /// <summary>
        /// All boards that have extra build-option information.
        /// </summary>
        IEnumerable<ExtraBoardInfo> Boards { get; }

        ExtraBoardInfo GetExtraBoardInfo(string boardName);
        void AddBoard(ExtraBoardInfo board);
        void RemoveBoard(string boardName);

        /// <summary>
        /// Set a note about a pin at a constant state
        /// </summary>
        /// <param name="board">Board name</param>
        /// <param name="device">Device reference</param>
        /// <param name="pin">Net or pin reference</param>
        /// <param name="note">Note to describe the significance of this constant being set.</param>
        void SetConstantPinNote(string board, string device, string pin, string note);
        /// <summary>
        /// Removes a note set by SetConstantPinNote for the same board, device and pin.
        /// </summary>
        void ClearConstantPinNote(string board, string device, string pin);
    }
}
