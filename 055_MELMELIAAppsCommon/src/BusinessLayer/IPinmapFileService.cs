using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Loads and writes pin-map files.
    /// </summary>
    public interface IPinmapFileService
    {
        /// <summary>
        ///     Display a dialog asking for a filename to load
        /// </summary>
        string GetLoadFilename();
        /// <summary>
        ///     Display a dialog asking for a filename to save to
        /// </summary>
        string GetSaveFilename();
        /// <summary>
        ///     Load a full pinmap to a data structure
        /// </summary>
        PinMapping ParsePinMapFile(string filename);
        /// <summary>
        ///     Load a pinmap file into the tool's internal pinmap structures
        /// </summary>
        bool LoadPinMapFile(string filename, LoadPinMapFileFlags flags, out PinMapping pinmap);

        /// <summary>
        ///     Write a pinmap file
        /// </summary>
        void WritePinMapFile(string filename, PinMapping pinmap);
    }
}
