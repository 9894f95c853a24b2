using System;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// Controls the Pin mapping screen's behaviour
    /// </summary>
    public interface IPinMappingScreenController
    {
        /// <summary>
        /// Event to notify when the pin map changes
        /// </summary>
        event EventHandler<PinMapChangedEventArgs> PinMapChanged;

        /// <summary>
        /// Parses pinmap file
        /// </summary>
        /// <param name="filename">Pin Map file name</param>
        PinMapping ParsePinMapFile(string filename);

        /// <summary>
        /// Called when trying to change pin mapping
        /// </summary>
        /// <param name="newPinMapping">New Pin mapping definitions</param>
        /// <param name="previousFileName">Previous Pin Map file name</param>
        /// <param name="currentFileName">Currently selected Pin Map file name</param>
        /// <param name="overWriteFile">Whether to overwrite the current pin map file with the model data</param>
        /// <param name="suppressConfirmation"> Overwrite the current pin map file with the model data without confirmation</param>
        void ChangeMapping(string projectPath, PinMapping newPinMapping, string previousFileName,
            string currentFileName, Func<bool> overWriteFile, bool suppressConfirmation = false);
    }
    
}
