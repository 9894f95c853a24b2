using System;
using System.Collections.Generic;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    /// <summary>
    /// The XJEase library the application works with, and the libraries it can choose from.
    /// </summary>
    public interface IXJEaseLibraryController
    {
        IXJEaseLibrary Current { get; }

        IEnumerable<XJEaseLibraryMetadata> LibraryMetadata { get; }

        event EventHandler LibraryChanged;
    }
}
