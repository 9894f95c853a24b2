using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.MaterialLibrary;

namespace Lsm.Tests
{
    /// <summary>The material library a host gives the stack-up documents: a library data source over library files.</summary>
    internal sealed class HostMaterialLibrary : IMaterialLibrary
    {
        private readonly ExtensibleLibraryDataSource library;

        public HostMaterialLibrary(ExtensibleLibraryDataSource library)
        {
            this.library = library;
        }

        public IEntityLibrary Library => library;

        public void SetSources(IEnumerable<ISourceDefinition> sources) => library.SetSources(sources);

        public bool ShowDialog() => false;
    }
}
