using System.Collections.Generic;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Target;

using static MELMELIA.XJEase.Symbols.BuiltinSymbol;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// Public interface to inspect the circuit
    /// </summary>
    /// <remarks>
    /// Note that this does not 'own' the circuit and will not generally update following a change to the circuit
    /// </remarks>
    public interface ISymbolTableQuery : ITestFunctions
    {
        /// <summary>
        /// Suggests file names to the editor, either for any file or for a given device file.
        /// </summary>
        IEnumerable<string> GetSuggestedFiles();

        IEnumerable<string> GetSuggestedFilesForDevice(string deviceFileName);

        /// <summary>
        /// DeviceFileGlobals contains only the globals from device files, while AllGlobals contains
        /// every global.
        /// </summary>
        IEnumerable<DeviceVariableSymbol> DeviceFileGlobals { get; }
        IEnumerable<DeviceVariableSymbol> AllGlobals { get; }
    }
}
