/*
 * Contract for a material library: set its sources, read its entity library, show its dialog.
 */
namespace Melnotro.MaterialLibrary
{
    using System.Collections.Generic;
    using ExtensibleLibraries;

    public interface IMaterialLibrary
    {
        void SetSources(IEnumerable<ISourceDefinition> sources);
        IEntityLibrary Library { get; }
        bool ShowDialog();
    }
}
