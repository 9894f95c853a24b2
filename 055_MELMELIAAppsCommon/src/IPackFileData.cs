/*
 * Opens a pack file, optionally for a variant, returning a bool and exposing its project state,
 * version, signature, modify permission and open errors.
 */
using System.Collections.Generic;
using MELMELIA.Errors;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon
{
    public interface IPackFileData
    {
        bool Opened { get; }

        IProjectState ProjectState { get; }

        bool CanModify { get; }

        string PackFileVersion { get; }

        bool IsSigned { get; }

        IEnumerable<Error> OpenErrors { get; }

        bool Open(string packFilePath, OpenVariantParameters variant = null);
    }
}
