using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;

namespace MELMELIA.Melnotro.NullClasses
{
    /// <summary>
    /// The extension works without an XJEase library: the current library is the empty one, there are no
    /// library choices, and the library never changes.
    /// </summary>
    [Lifetime(Lifetime.SingleInstance)]
    class NullXJEaseLibraryController : IXJEaseLibraryController
    {
        public IXJEaseLibrary Current { get; } = new NullXJEaseLibrary();

        public IEnumerable<XJEaseLibraryMetadata> LibraryMetadata => Enumerable.Empty<XJEaseLibraryMetadata>();

        public event EventHandler LibraryChanged
        {
            add { }
            remove { }
        }
    }
}
