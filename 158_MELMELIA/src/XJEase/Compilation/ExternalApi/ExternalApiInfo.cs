using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    /// <summary>
    /// Information about assembly needed in build process.
    /// This is a subset of the information obtained from the static analysis step.
    /// </summary>
    [Serializable]
    class ExternalApiInfo
    {
        /// <summary>
        /// Deliberately small so that it can be serialised back from the reflection AppDomain.
        /// </summary>
        public ExternalApiInfo([NotNull] RuntimeInterface runtimeInterface,
            [NotNull] IReadOnlyList<Dependency> dependencies)
        {
            RuntimeInterface = runtimeInterface;
            Dependencies = dependencies;
        }

        [NotNull]
        public RuntimeInterface RuntimeInterface { get; }

        [NotNull]
        public IReadOnlyList<Dependency> Dependencies { get; }
    }
}
